namespace Miberia.Product.Licensing.Manager.Utils;

public static class StringExtensions
{
    /// <summary>
    /// The text without any white-space character (spaces, tabs, line breaks, ...).
    /// </summary>
    public static string RemoveWhitespace(this string value) =>
        value == null ? null! : string.Concat(value.Where(character => !char.IsWhiteSpace(character)));
}
