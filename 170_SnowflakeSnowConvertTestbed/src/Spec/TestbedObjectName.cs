using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// Compares testbed object identifiers across parsers. The SSC rewrite parser, suppression
/// export, and testbed artifact tables do not always agree on whether an identifier carries
/// a database/schema prefix, but the object name itself is compatible.
/// </summary>
internal static class TestbedObjectName
{
    public static bool Matches(string? left, string? right)
    {
        // Null or empty on either side never matches, so two missing names are not treated as the
        // same object.
        if (string.IsNullOrEmpty(left) || string.IsNullOrEmpty(right)) return false;
        // A "defaultdb" prefix is dropped first, so "defaultdb.s.t" compares as "s.t" before the
        // suffix comparison.
        return IdentifierNormalizer.SameTableBySuffix(
            WithoutPlaceholderDatabase(IdentifierNormalizer.SplitQualifiedName(left)),
            WithoutPlaceholderDatabase(IdentifierNormalizer.SplitQualifiedName(right)));
    }

    public static string Normalize(string identifier)
    {
        // Keeps only the last dotted segment, lowercased; "DB.Sch.Orders" normalizes to "orders".
        var parts = IdentifierNormalizer.StripQualifiedName(identifier).ToLowerInvariant();
        var dot = parts.LastIndexOf('.');
        return dot < 0 ? parts : parts[(dot + 1)..];
    }

    /// <summary>Drop the placeholder database prefix from a three-part name.</summary>
    private static IReadOnlyList<string> WithoutPlaceholderDatabase(IReadOnlyList<string> parts) =>
        parts.Count == 3 &&
        string.Equals(parts[0], "defaultdb", StringComparison.OrdinalIgnoreCase)
            ? new[] { parts[1], parts[2] }
            : parts;
}
