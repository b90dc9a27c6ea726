namespace Miberia.Snow.OraToSnow;

public static class OraCursorForLoopIdentifierUtils
{
    /// <summary>
    /// Returns true when <paramref name="name"/> is non-empty and consists only of letters, digits
    /// and underscores.
    /// </summary>
    /// <param name="name">Identifier to test.</param>
    /// <returns>True iff <paramref name="name"/> is non-empty and matches the regular-identifier shape.</returns>
    public static bool IsRegularIdentifier(string? name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // Letters here include any Unicode letter that char.IsLetterOrDigit accepts, not only
        // ASCII.
        return name.All(character => char.IsLetterOrDigit(character) || character == '_');
    }
}
