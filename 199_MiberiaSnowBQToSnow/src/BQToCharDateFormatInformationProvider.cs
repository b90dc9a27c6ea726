/*
 * Supplies the tables that drive translation of BigQuery strftime-style formats: direct
 * element-to-Snowflake mappings, elements rendered by calling a function, regex patterns for
 * numbered elements, and unsupported elements. The shared mapping and unsupported sets at the
 * bottom are also copied by BQParseDateFormatInformationProvider, so changing them affects both
 * providers.
 */
using System.Text.RegularExpressions;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.BQToSnow;

public class BQToCharDateFormatInformationProvider : AnsiToCharFormatTransformationInformationProvider
{
    public override Dictionary<string, string> DirectFormatMappings { get; } = BuildDirectFormatMappings();

    /// <summary>
    /// Elements here are produced by a Snowflake function or UDF of the given name rather than by a
    /// format string. Both %U and %W map to WEEK.
    /// </summary>
    public override Dictionary<string, string> FormatElementsToFunctionMappings { get; } = new(StringComparer.Ordinal)
    {
        { "%A", "DAYNAME_LONG_UDF" },
        { "%C", "CENTURY_UDF" },
        { "%G", "YEAROFWEEKISO" },
        { "%Q", "QUARTER" },
        { "%U", "WEEK" },
        { "%V", "WEEKISO" },
        { "%W", "WEEK" },
        { "%g", "ISO_YEAR_PART_UDF" },
        { "%J", "DAY_OF_YEAR_ISO_UDF" },
        { "%j", "DAYOFYEAR" },
        { "%u", "DAYOFWEEKISO" },
        { "%w", "DAYOFWEEK" }
    };

    public BQToCharDateFormatInformationProvider() : base() { }

    public override RegexOptions DefaultCaseOption => RegexOptions.None;
    /// <summary>
    /// Each key stands for a family of numbered elements matched by its pattern, so %E3S matches
    /// %E[0-9]+S. The lookahead keeps %E4Y out of %E#Y, because %E4Y has a direct mapping to YYYY.
    /// </summary>
    public override Dictionary<string, string> AmbiguousFormatElementsMatchingRegex
        => new(StringComparer.Ordinal) { { "%#Y", @"%[0-9]+Y" }, { "%E#S", @"%E[0-9]+S" }, { "%E#Y", @"%E(?![4])[0-9]+Y" } };

    public override HashSet<string> UnsupportedFormatElements => BuildUnsupportedFormatElements();
    public override HashSet<string> CaseSensitiveFormatElements => [];
    public override HashSet<string> VariableLengthResultUDFs
        => new(StringComparer.OrdinalIgnoreCase) { "ISO_YEAR_PART_UDF", "YEAR_PART_UDF" };
    /// <summary>
    /// Gives %g the value 2 in this table; %g maps to ISO_YEAR_PART_UDF, which is listed as a
    /// variable-length UDF just above.
    /// </summary>
    public override Dictionary<string, int> SpecificFormatVariableLengthResultUDFs
        => new(StringComparer.Ordinal) { { "%g", 2 } };

    private static Dictionary<string, string> BuildDirectFormatMappings()
    {
        return new Dictionary<string, string>(CommonStrftimeDirectFormatMappings, StringComparer.Ordinal)
        {
            { "%X", "HH24:MI:SS" }
        };
    }

    private static HashSet<string> BuildUnsupportedFormatElements()
    {
        // Adds the numbered-element families and %s to the shared unsupported set. A new set is
        // built on every property read.
        return new HashSet<string>(CommonStrftimeUnsupportedElements, StringComparer.Ordinal)
        {
            @"%#Y",
            @"%s",
            @"%E\*S",
            @"%E#S",
            @"%E#Y"
        };
    }

    /// <summary>
    /// Ordinal comparison keeps case distinct, so %m maps to MM while %M maps to MI. Changing an
    /// entry here changes both providers that copy this table.
    /// </summary>
    internal static readonly IReadOnlyDictionary<string, string> CommonStrftimeDirectFormatMappings
        = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            { "%%", "%" },
            { "%a", "DY" },
            { "%b", "MON" },
            { "%c", "DY MON DD HH24:MI:SS YYYY" },
            { "%B", "MMMM" },
            { "%d", "DD" },
            { "%D", "MM/DD/YY" },
            { "%e", "DD" },
            { "%F", "YYYY-MM-DD" },
            { "%H", "HH24" },
            { "%h", "MON" },
            { "%I", "HH12" },
            { "%k", "HH24" },
            { "%l", "HH12" },
            { "%m", "MM" },
            { "%M", "MI" },
            { "%P", "pm" },
            { "%p", "AM" },
            { "%R", "HH24:MI" },
            { "%S", "SS" },
            { "%T", "HH24:MI:SS" },
            { "%x", "MM/DD/YY" },
            { "%Y", "YYYY" },
            { "%E4Y", "YYYY" },
            { "%y", "YY" }
        };

    internal static readonly IReadOnlySet<string> CommonStrftimeUnsupportedElements
        = new HashSet<string>(StringComparer.Ordinal)
        {
            "%n",
            "%t",
            "%Z",
            "%z",
            "%Ez"
        };
}
