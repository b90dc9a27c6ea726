using System.Text.RegularExpressions;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.BQToSnow;

public class BQCastFormatInformationProvider : IFormatTransformationsInformationProvider
{
    /// <summary>
    /// Shared instance. The collections are mutable, so changes through it affect every user.
    /// </summary>
    public static readonly BQCastFormatInformationProvider Instance = new();

    public RegexOptions DefaultCaseOption => RegexOptions.IgnoreCase;
    public Dictionary<string, string> DirectFormatMappings { get; }
      = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Q and J are matched only when no letter is next to them, so the Q inside other words or
    /// element names is not caught.
    /// </summary>
    public Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; }
        = new(StringComparer.OrdinalIgnoreCase)
        {
            { "Q", @"(?<![A-Za-z])Q(?![A-Za-z])" },
            { "J", @"(?<![A-Za-z])J(?![A-Za-z])" }
        };
    /// <summary>
    /// Comparison ignores case, so "mon" and "Mon" are also rejected.
    /// </summary>
    public HashSet<string> UnsupportedFormatElements { get; }
      = new(StringComparer.OrdinalIgnoreCase)
      {
        // Seconds of the day
        "SSSSS"
        // day of the year
        ,"DDD"
        // Abbreviated month name
        ,"MON"
        // Rounded 2 year format
        ,"RR"
        // YYYY, but round to 4 digits
        ,"RRRR"
        // Century 21st 20xx, 22nd 21xx
        ,"CC"
        // Quarter of year (1, 2, 3, 4; JAN–MAR = 1)
        ,"Q"
        // Week of year (1–53) where week 1 starts on the first day of the year and continues to the seventh day of the year.
        ,"WW"
        // Week of year (1-53) where week 1 starts on the first Monday on or before January 1, and ends on the Sunday following December 31.
        ,"IW"
        // Julian Day; the number of days since January 1, 4712 BC.
        ,"J"
        // Named time zone, European- and Asian-format, full(approximated - could be a single-char)
        ,"TZR"
        ,"MONTH"
        ,"DAY"
      };
}
