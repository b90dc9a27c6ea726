namespace Miberia.Snow.Common.Utils;

using System;
using System.Collections.Generic;

/// <summary>
/// Case-insensitive equality comparer for Snowflake identifiers. Unquoted identifiers are
/// case-insensitive (<c>name</c> resolves to the same column as <c>NAME</c>) while
/// double-quoted identifiers are case-sensitive and stripped to their inner contents
/// (<c>"Name"</c> resolves to the same column as <c>Name</c> but not <c>NAME</c>).
/// </summary>
public sealed class SnowflakeIdentifierComparer : IEqualityComparer<string>
{
    public static SnowflakeIdentifierComparer Instance { get; } = new();

    /// <summary>
    /// Returns the canonical key for an identifier. Inner contents of a double-quoted
    /// identifier are preserved verbatim (case-sensitive). Everything else is upper-cased.
    /// </summary>
    public static string Canonicalize(string? identifier)
    {
        // Null and empty both map to the empty string, so they compare equal to each other.
        if (string.IsNullOrEmpty(identifier))
        {
            return string.Empty;
        }
        if (!IsDoubleQuoted(identifier))
        {
            return identifier.ToUpperInvariant();
        }
        // Slicing drops only the outer quotes; a doubled quote inside, as in "a""b", is kept as
        // written.
        var contents = identifier[1..^1];
        return contents;
    }

    public bool Equals(string? x, string? y) =>
        string.Equals(Canonicalize(x), Canonicalize(y), StringComparison.Ordinal);

    /// <summary>
    /// Hashes the same canonical key that Equals compares, so "Name" and Name fall in the same
    /// bucket while NAME does not.
    /// </summary>
    public int GetHashCode(string? obj) =>
        Canonicalize(obj).GetHashCode(StringComparison.Ordinal);

    /// <summary>
    /// A lone quote character has length 1 and counts as unquoted, so it is upper-cased rather than
    /// sliced.
    /// </summary>
    public static bool IsDoubleQuoted(string identifier) =>
        identifier.Length >= 2 && identifier[0] == '"' && identifier[^1] == '"';
}
