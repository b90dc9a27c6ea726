/*
 * Supplies the PostgreSQL to_number format tables: PL becomes S, L becomes $, TH and PR are
 * unsupported, and there are no ambiguity regexes; lookups ignore case.
 */
using Miberia.Snow.Common.Utils.FormatTransformer;
using System.Text.RegularExpressions;

namespace Miberia.Snow.PgToSnow
{
    public class PgToNumberFormatInformationProvider : IFormatTransformationsInformationProvider
    {
        public RegexOptions DefaultCaseOption { get => RegexOptions.IgnoreCase; }
        public Dictionary<string, string> DirectFormatMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            { "PL", "S" },
            { "L", "$" }
        };
        public Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; } = new();
        public HashSet<string> UnsupportedFormatElements { get; } = new(StringComparer.OrdinalIgnoreCase) { "TH", "PR" };
    }
}
