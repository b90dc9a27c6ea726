/*
 * Supplies default RegexOptions, two string-to-string dictionaries and a set of unsupported format
 * elements, all exposed as mutable collections through getters.
 */
namespace Miberia.Snow.Common.Utils.FormatTransformer;

public interface IFormatTransformationsInformationProvider
{
    System.Text.RegularExpressions.RegexOptions DefaultCaseOption { get; }
    System.Collections.Generic.Dictionary<string, string> DirectFormatMappings { get; }
    System.Collections.Generic.Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; }
    System.Collections.Generic.HashSet<string> UnsupportedFormatElements { get; }
}
