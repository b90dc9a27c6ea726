using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// The boolean spellings the extractor records as a value set. The two entry points are an eligibility test
/// and a normalising parse, so a caller never restates the accepted vocabulary.
/// </summary>
internal static class BooleanLiteral
{
    /// <summary>
    /// The comparer makes lookups case-insensitive, so "TRUE", "Yes" and "oN" all match; the keys
    /// must stay distinct under that comparer or the initializer throws on the duplicate.
    /// </summary>
    private static readonly Dictionary<string, bool> Values = new(StringComparer.OrdinalIgnoreCase)
    {
        ["true"] = true,
        ["t"] = true,
        ["yes"] = true,
        ["y"] = true,
        ["on"] = true,
        ["1"] = true,
        ["false"] = false,
        ["f"] = false,
        ["no"] = false,
        ["n"] = false,
        ["off"] = false,
        ["0"] = false,
    };

    /// <summary>Whether the text is one of the spellings the extractor records as a value set.</summary>
    internal static bool IsBoolean(string? value)
    {
        // A null never counts as a spelling; the dictionary would throw on a null key.
        return value is not null && Values.ContainsKey(value);
    }

    /// <summary>Parse a boolean spelling, ignoring case.</summary>
    internal static bool TryParse(string? value, out bool parsed)
    {
        if (value is not null && Values.TryGetValue(value, out parsed))
        {
            return true;
        }

        // The out value is reset to false on a miss, so a caller never sees a partial result.
        parsed = false;
        return false;
    }
}
