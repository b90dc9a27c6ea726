using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment.Signatures;

/// <summary>
/// Source-context comparison only. Distinguishes two source signatures while ignoring
/// target naming fields and filtering null/default placeholder entries.
/// </summary>
public static class SourceSignature
{
    /// <summary>
    /// Compares two source signatures by source-facing argument and return names/types only.
    /// Null arguments, returns, and null/default entries are treated as empty.
    /// Duplicate entries are still included in the comparison.
    /// </summary>
    public static bool Matches(Signature left, Signature right)
    {
        return SourceEntriesEqual(
                   left?.Parameters?.Arguments?.Select(entry => (entry.Name, entry.Type)),
                   right?.Parameters?.Arguments?.Select(entry => (entry.Name, entry.Type)))
               && SourceEntriesEqual(
                   left?.Parameters?.Returns?.Select(entry => (entry.Name, entry.Type)),
                   right?.Parameters?.Returns?.Select(entry => (entry.Name, entry.Type)));
    }

    private static bool SourceEntriesEqual(
        IEnumerable<(string Name, string Type)> left,
        IEnumerable<(string Name, string Type)> right)
    {
        // Order matters: the same entries in another order do not match.
        return SourceEntries(left)
            .SequenceEqual(SourceEntries(right), EntryComparer.Instance);
    }

    private static IEnumerable<(string Name, string Type)> SourceEntries(
        IEnumerable<(string Name, string Type)> entries)
    {
        // Entries with both fields empty are placeholders and are skipped, and null is compared as
        // empty, so (null,"INT") equals ("","int").
        return (entries ?? Array.Empty<(string Name, string Type)>())
            .Where(entry => !string.IsNullOrEmpty(entry.Name) || !string.IsNullOrEmpty(entry.Type))
            .Select(entry => (entry.Name ?? string.Empty, entry.Type ?? string.Empty));
    }

    private sealed class EntryComparer : IEqualityComparer<(string Name, string Type)>
    {
        public static readonly EntryComparer Instance = new();

        /// <summary>
        /// Case is ignored because type names are upper-cased on build while names keep their
        /// source casing.
        /// </summary>
        public bool Equals((string Name, string Type) x, (string Name, string Type) y)
        {
            return string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(x.Type, y.Type, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode((string Name, string Type) obj)
        {
            return HashCode.Combine(
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Name),
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Type));
        }
    }
}
