/*
 * Supplies the tables a TO_CHAR format translation consults: which format elements become
 * Snowflake functions or UDFs, and which are renamed, inlined, padded, case-sensitive or
 * unsupported. FormatElementsToFunctionMappingsRegex joins every key of
 * FormatElementsToFunctionMappings into one alternation. Where
 * AmbiguousFormatElementsMatchingRegex has a lookaround pattern for a key, that pattern is used
 * instead of the key. The regex is cached on first read. Members are virtual so a subclass can
 * replace tables, but any change must be in place before that first read, since the cached regex
 * is never rebuilt.
 */
using System.Text;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Utils.FormatTransformer;

public class AnsiToCharFormatTransformationInformationProvider
    : IToCharFormatTransformationsInformationProvider
{
    public const string UppercaseResultCase = "uppercase";
    public const string FirstOnlyResultCase = "firstOnly";
    public const string LowercaseResultCase = "lowercase";

    // Snowflake functions
    protected const string Century = "CENTURY_UDF";
    protected const string DaynameLong = "DAYNAME_LONG_UDF";
    protected const string FullMonthName = "FULL_MONTH_NAME_UDF";
    protected const string IsoYearPart = "ISO_YEAR_PART_UDF";
    protected const string IsoDayOfYear = "DAY_OF_YEAR_ISO_UDF";
    protected const string JulianDay = "JULIAN_DAY_UDF";
    protected const string MonthShort = "MONTH_SHORT_UDF";
    protected const string RomanNumeralsMonth = "ROMAN_NUMERALS_MONTH_UDF";
    protected const string SecondsPastMidnight = "SECONDS_PAST_MIDNIGHT_UDF";
    protected const string Weekofmonth = "WEEK_OF_MONTH_UDF";
    protected const string YearPart = "YEAR_PART_UDF";
    protected const string YearWithComma = "YEAR_WITH_COMMA_UDF";

    /// <summary>
    /// Null until FormatElementsToFunctionMappingsRegex is first read, then holds the built regex
    /// for every later read.
    /// </summary>
    private Regex? formatElementsToFunctionMappingsRegex;

    public virtual IFormatTransformationsInformationProvider FormatPhraseInformationProvider { get; }
    /// <summary>
    /// Combined with RegexOptions.Compiled when the regex is built, so by default "yyyy" and "YYYY"
    /// match alike.
    /// </summary>
    public virtual RegexOptions DefaultCaseOption => RegexOptions.IgnoreCase;
    public Regex FormatElementsToFunctionMappingsRegex =>
        formatElementsToFunctionMappingsRegex ??= BuildFormatElementsToFunctionMappingsRegex();


    /// <summary>
    /// Picks output casing from the first two letters: "MONTH" gives uppercase, "Month" firstOnly,
    /// "month" or "mONTH" lowercase. A single uppercase letter would index past the end of the
    /// string; the case-sensitive elements listed below all have three or more letters.
    /// </summary>
    public virtual string GetCaseSensitiveFormatElementResultCase(string formatElement)
    {
        if(char.IsUpper(formatElement[0]) &&
           char.IsUpper(formatElement[1]))
        {
            return UppercaseResultCase;
        }
        else if(!char.IsUpper(formatElement[0]))
        {
            return LowercaseResultCase;
        }

        return FirstOnlyResultCase;
    }

    private Regex BuildFormatElementsToFunctionMappingsRegex()
    {
        var resultingRegex = new StringBuilder();
        foreach(var formatElement in FormatElementsToFunctionMappings.Keys)
        {
            // An element without an entry in the ambiguity table is used verbatim as its own
            // pattern.
            var replacement = AmbiguousFormatElementsMatchingRegex.GetValueOrDefault(formatElement, formatElement);
            if(resultingRegex.Length == 0)
            {
                resultingRegex.Append(replacement);
            }
            else
            {
                resultingRegex.Append('|').Append(replacement);
            }
        }

        // Alternation takes the first alternative that matches at a position, not the longest, so
        // the lookarounds do the disambiguation: in "DDD" the D pattern fails at the first D
        // because another D follows, letting DDD match.
        return new Regex(resultingRegex.ToString(), RegexOptions.Compiled | DefaultCaseOption);
    }

    public virtual Dictionary<string, string> DirectFormatMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "HH", "HH12" },
    };

    public virtual Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; } = new(
        StringComparer.OrdinalIgnoreCase)
    {
        { "D", "(?<!D)D(?![DAY])" },
        { "HH", "HH(?![12])" },
        { "I", "(?<!M)I(?![Y])" },
        { "IY", "IY(?!Y)" },
        { "IYY", "IYY(?!Y)" },
        { "MON", "MON(?!T)" },
        { "W", "(?<![W])W(?!W)" },
        { "Y", "(?<![IY])Y(?![Y,])" },
        { "YYY", "(?<![Y,])YYY(?!Y)" }
    };

    public virtual HashSet<string> UnsupportedFormatElements { get; } =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    public virtual HashSet<string> CaseSensitiveFormatElements { get; } =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "DAY", "MON", "MONTH" };

    /// <summary>
    /// Results of these two UDFs have no fixed width; each backs several keys in the function
    /// mappings below.
    /// </summary>
    public virtual HashSet<string> VariableLengthResultUDFs { get; } =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                IsoYearPart,
                YearPart
            };

    public virtual Dictionary<string, int> SpecificFormatVariableLengthResultUDFs { get; } = new();

    public virtual Dictionary<string, FormatElementPadding> FormatElementResultPadding { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    public virtual Dictionary<string, Func<SqlExpr, SqlExpr>> FormatElementsToInlineMappings { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    public virtual Dictionary<string, Func<SqlExpr, string, SqlExpr>> CaseSensitiveFormatElementsToInlineMappings { get; }
        = new(StringComparer.OrdinalIgnoreCase);

    public virtual Dictionary<string, string> FormatElementsToFunctionMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "CC", Century },
        { "D", "DAYOFWEEK" },
        { "DAY", DaynameLong },
        { "DDD", "DAYOFYEAR" },
        { "IW", "WEEKISO" },
        { "I", IsoYearPart },
        { "IY", IsoYearPart },
        { "IYY", IsoYearPart },
        { "IYYY", "YEAROFWEEKISO" },
        { "J", JulianDay },
        { "MONTH", FullMonthName },
        { "MON", MonthShort },
        { "Q", "QUARTER" },
        { "RM", RomanNumeralsMonth },
        { "SSSSS", SecondsPastMidnight },
        { "W", Weekofmonth },
        { "WW", "WEEK" },
        { "Y", YearPart },
        { "YYY", YearPart},
        { "Y,YYY", YearWithComma }
    };

    /// <summary>
    /// Alternative table in which D yields the ISO day-of-year UDF instead of DAYOFWEEK.
    /// </summary>
    public virtual Dictionary<string, string> SPLFormatElementsToFunctionMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "D", IsoDayOfYear }
    };
}
