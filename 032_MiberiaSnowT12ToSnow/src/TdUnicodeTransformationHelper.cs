/*
 * Adapts Teradata U&'...' Unicode literals for the shared transformation utilities.
 * GetNewUnicodeText strips any leading U and & characters and the single quotes, then rewrites the
 * escapes using the given specifier; HasUnsupportedUnicode delegates the escape check.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;
[Export(typeof(ITdUnicodeTransformationHelper))]
public class TdUnicodeTransformationHelper : ITdUnicodeTransformationHelper
{
    public string GetNewUnicodeText(string specifierText, string unicodeText)
    {
        //Cleaning unicode text for compatibility with the helper method.
        unicodeText = unicodeText.TrimStart("U&".ToCharArray()).Trim('\'');
        return TdToSnowTransformationUtilities.ReplaceUescapeChar(specifierText, unicodeText);
    }

    public bool HasUnsupportedUnicode(string unicodeText)
    {
        return TdToSnowTransformationUtilities.UnicodeTextHasBMPEscape(unicodeText);
    }
}
