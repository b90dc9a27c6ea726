/*
 * Supplies the PostgreSQL numeric to_char format tables directly, without a base class. It holds
 * three direct replacements, three unsupported elements and otherwise empty collections, all
 * compared case-insensitively through OrdinalIgnoreCase.
 */
using System.Text.RegularExpressions;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.PgToSnow
{
    public class PgToCharNumericFormatInformationProvider : IToCharFormatTransformationsInformationProvider, IFormatTransformationsInformationProvider
    {
        public RegexOptions DefaultCaseOption { get => RegexOptions.IgnoreCase; }
        /// <summary>
        /// PL maps to SG, while SG itself maps to S, and both keys are matched case-insensitively.
        /// </summary>
        public Dictionary<string, string> DirectFormatMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
            { "PL", "SG" },
            { "L", "$" },
            { "SG", "S" }
        };
        public Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; } = new();
        public HashSet<string> UnsupportedFormatElements { get; } = new(StringComparer.OrdinalIgnoreCase) { "TH", "PR", "RN" };
        public HashSet<string> CaseSensitiveFormatElements { get; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> VariableLengthResultUDFs { get; } = new(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> FormatElementsToFunctionMappings { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Each read builds a new empty dictionary, so entries added through this property are not
        /// kept.
        /// </summary>
        public Dictionary<string, int> SpecificFormatVariableLengthResultUDFs => new();
        /// <summary>
        /// Neither property has a setter or initializer, so both stay null.
        /// </summary>
        public Regex FormatElementsToFunctionMappingsRegex { get; }
        public IFormatTransformationsInformationProvider FormatPhraseInformationProvider { get; }

        public string GetCaseSensitiveFormatElementResultCase(string formatElement)
        {
            throw new NotSupportedException("Numeric formats have no case-sensitive format elements.");
        }
    }
}
