using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Identifier predicates shared by the <c>FOR XML</c> matchers: an element name interpolated
/// into generated SQL must be a bare identifier.
/// </summary>
public static class TSqlForXmlIdentifierUtils
{
    public static bool IsBareIdentifier(string name)
    {
        // The first character may not be a digit, so "1col" is rejected while "_col1" passes.
        // char.IsLetter accepts any Unicode letter, not only ASCII.
        return !string.IsNullOrEmpty(name)
            && (char.IsLetter(name[0]) || name[0] == '_')
            && name.All(character => char.IsLetterOrDigit(character) || character == '_');
    }
}
