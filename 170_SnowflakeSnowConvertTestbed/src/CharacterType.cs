using System;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// The textual database types, for which the extractor's consumption-derived length contract is
/// the richer source of a string length than the declared type name.
///
/// The prefixes are the textual scalar types of every dialect the conversion tool reads; `VARCHAR`
/// covers `VARCHAR2` and `NVARCHAR2`.
/// </summary>
internal static class CharacterType
{
    private static readonly string[] Prefixes =
    [
        "CHAR",
        "VARCHAR",
        "NCHAR",
        "NVARCHAR",
        "STRING",
        "TEXT",
    ];

    /// <summary>Whether the declared type names a textual scalar.</summary>
    internal static bool Matches(string? type)
    {
        // Leading whitespace is ignored, but matching is by prefix only, so "CHARACTER" and
        // "TEXTUAL" also match; an empty or null type never matches.
        return type is not null
            && type.Length > 0
            && Array.Exists(Prefixes, prefix => type.TrimStart().StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
    }
}
