using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Utility class for Transact-SQL identifier name operations.
/// </summary>
public static class TSqlIdentifierName
{
    /// <summary>
    /// Removes Transact-SQL delimiters (brackets and quotes) from an identifier name.
    /// </summary>
    /// <remarks>
    /// Transact-SQL supports:
    /// <list type="bullet">
    /// <item>Square brackets: <c>[My Table]</c></item>
    /// <item>Double quotes (when QUOTED_IDENTIFIER is ON): <c>"My Table"</c></item>
    /// </list>
    /// This method strips these delimiters to get the actual identifier name.
    /// </remarks>
    /// <param name="name">The identifier name that may have delimiters.</param>
    /// <returns>The undelimited identifier name.</returns>
    public static string Undelimit(string name)
    {
        // Null, empty or whitespace-only input gives an empty string.
        if (string.IsNullOrWhiteSpace(name))
        {
            return string.Empty;
        }

        // Remove leading and trailing brackets or quotes
        return name.Trim('[', ']', '"');
    }

    /// <summary>
    /// Removes one delimiter layer from a single <em>part</em> of a (possibly qualified) name,
    /// unescaping any doubled closing delimiter left inside (Transact-SQL escapes a <c>]</c> inside
    /// <c>[]</c> as <c>]]</c>, and a <c>"</c> inside a double-quoted part as <c>""</c>).
    /// </summary>
    /// <remarks>
    /// Per-part (unlike <see cref="Undelimit"/>, which strips delimiters from the whole dotted name):
    /// <c>[schema]</c> becomes <c>schema</c>. A part with no layer passes through unchanged. Only a
    /// delimiter pair on the part's first and last character is removed.
    /// </remarks>
    public static string UndelimitPart(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return string.Empty;
        }

        if (name is ['[', .., ']'])
        {
            // Only one outer pair is removed: [a]]b] becomes a]b, and a doubled ]] inside is
            // unescaped to a single ].
            return name[1..^1].Replace("]]", "]", StringComparison.Ordinal);
        }

        // A part quoted with double quotes is checked only after brackets, so [x] never has quotes
        // stripped.
        if (name is ['"', .., '"'])
        {
            return name[1..^1].Replace("\"\"", "\"", StringComparison.Ordinal);
        }

        // A part that is not wrapped, or that only opens or closes with a delimiter such as [abc,
        // passes through unchanged.
        return name;
    }

    /// <summary>
    /// Compares qualified-name <em>parts</em> by their undelimited, case-insensitive value, so
    /// dotted names can be matched per part instead of by raw string.
    /// </summary>
    public static IEqualityComparer<string> PartComparer { get; } = new PartNameComparer();

    /// <summary>
    /// Equals and GetHashCode must undelimit and fold case alike, so [Dbo] and dbo are equal and
    /// give the same hash.
    /// </summary>
    private sealed class PartNameComparer : IEqualityComparer<string>
    {
        public bool Equals(string? x, string? y)
            => string.Equals(UndelimitPart(x), UndelimitPart(y), StringComparison.OrdinalIgnoreCase);

        public int GetHashCode(string obj)
            => UndelimitPart(obj).GetHashCode(StringComparison.OrdinalIgnoreCase);
    }
}
