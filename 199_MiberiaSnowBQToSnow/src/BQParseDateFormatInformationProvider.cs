/*
 * Supplies format-element tables for BigQuery strftime-style formats. It starts from the strftime
 * mappings and unsupported set shared with BQToCharDateFormatInformationProvider, adds explicit
 * fractional-second mappings and marks %X unsupported. It supplies no ambiguous-element patterns
 * and no case-sensitive elements.
 */
using System.Text.RegularExpressions;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.BQToSnow;

public class BQParseDateFormatInformationProvider : AnsiToCharFormatTransformationInformationProvider
{
    public override RegexOptions DefaultCaseOption => RegexOptions.None;
    public override Dictionary<string, string> DirectFormatMappings { get; } = BuildDirectFormatMappings();
    public override Dictionary<string, string> AmbiguousFormatElementsMatchingRegex
        => new(StringComparer.Ordinal);
    public override HashSet<string> UnsupportedFormatElements
        => BuildUnsupportedFormatElements();
    public override HashSet<string> CaseSensitiveFormatElements
        => [];

    private static Dictionary<string, string> BuildDirectFormatMappings()
    {
        // Copies the shared table with ordinal comparison, so keys stay case-sensitive and %m and
        // %M differ. It then adds %E*S as plain SS.FF and each fixed precision %E1S to %E9S as
        // SS.FF followed by the same digit.
        return new Dictionary<string, string>(BQToCharDateFormatInformationProvider.CommonStrftimeDirectFormatMappings, StringComparer.Ordinal)
        {
            { "%E*S", "SS.FF" },
            { "%E1S", "SS.FF1" },
            { "%E2S", "SS.FF2" },
            { "%E3S", "SS.FF3" },
            { "%E4S", "SS.FF4" },
            { "%E5S", "SS.FF5" },
            { "%E6S", "SS.FF6" },
            { "%E7S", "SS.FF7" },
            { "%E8S", "SS.FF8" },
            { "%E9S", "SS.FF9" }
        };
    }

    private static HashSet<string> BuildUnsupportedFormatElements()
    {
        // Expression-bodied, so every read of UnsupportedFormatElements builds a fresh copy of the
        // shared set plus %X.
        return new HashSet<string>(BQToCharDateFormatInformationProvider.CommonStrftimeUnsupportedElements, StringComparer.Ordinal)
        {
            "%X"
        };
    }
}
