/*
 * Declares a check from a string to a bool and a method that builds new text from two strings.
 */
namespace Miberia.Snow.T12ToSnow
{
    public interface ITdUnicodeTransformationHelper
    {
        string GetNewUnicodeText(string specifierText, string unicodeText);
        bool HasUnsupportedUnicode(string unicodeText);
    }
}
