/*
 * Tests whether text is a bare identifier: a letter or underscore, followed by letters, digits,
 * underscores or dollar signs.
 */
using System.Text.RegularExpressions;

namespace Miberia.Snow.PgToSnow;

public static class PgBareSnowflakeIdentifier
{
    private static readonly Regex Pattern =
        new("^[A-Za-z_][A-Za-z0-9_$]*$", RegexOptions.Compiled);

    public static bool IsMatch(string text) => Pattern.IsMatch(text);
}
