/*
 * Treats SQL identifiers as equal when they match case-insensitively after canonicalization, so a
 * quoted name such as "Col" equals Col, and hashes the same canonical form so dictionary lookups
 * agree with equality.
 */
namespace Miberia.Snow.T12ToSnow.Utilities;

public sealed class TdIdentifierComparer : IEqualityComparer<string>
{
    public static TdIdentifierComparer Instance { get; } = new();

    public static string Canonicalize(string identifier)
    {
        if (string.IsNullOrEmpty(identifier))
        {
            return string.Empty;
        }

        // SQL quoted identifiers use an escaped double quote; the quotes are
        // removed and doubled quotes are unescaped.
        return identifier.Length >= 2 && identifier[0] == '"' && identifier[^1] == '"'
            ? identifier[1..^1].Replace("\"\"", "\"", StringComparison.Ordinal)
            : identifier;
    }

    /// <summary>
    /// A null argument canonicalizes to an empty string, so null equals an empty identifier.
    /// </summary>
    public bool Equals(string? x, string? y) =>
        string.Equals(
            Canonicalize(x!),
            Canonicalize(y!),
            StringComparison.OrdinalIgnoreCase);

    public int GetHashCode(string obj) =>
        Canonicalize(obj).GetHashCode(StringComparison.OrdinalIgnoreCase);
}
