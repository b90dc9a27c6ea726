using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Union of <see cref="RowBranchProvenance"/> entries keyed by Row.
///
/// Single responsibilities:
///   - Stitch entries by target Row; ids are unioned per row, predicates joined with
///     <see cref="PredicateSeparator"/>.
///   - Deduplicate ids, predicates and arms at the stitched row, preserving insertion order.
/// </summary>
internal sealed class RowBranchProvenanceMerge
{
    internal const string PredicateSeparator = " ; ";

    public IReadOnlyList<RowBranchProvenance> Merge(
        IReadOnlyList<RowBranchProvenance> existing,
        IReadOnlyList<RowBranchProvenance> additional)
    {
        // With nothing to add, the existing list is returned as is, so duplicate ids or unsorted
        // rows in it are not normalised.
        if (additional.Count == 0)
            return existing;

        // Keyed by Row so entries for the same row from either list merge into one; the result
        // comes out in ascending Row order whatever the input order.
        var byRow = new SortedDictionary<int, RowCredits>();
        // Existing entries are absorbed first, so their ids, predicates and arms keep their places
        // ahead of the additional ones.
        foreach (var entry in existing)
            AbsorbInto(byRow, entry);
        foreach (var entry in additional)
            AbsorbInto(byRow, entry);

        // SortedDictionary's enumeration order is by Row ascending.
        return [.. byRow.Select(kv => ToProvenance(kv.Key, kv.Value))];
    }

    private static void AbsorbInto(
        SortedDictionary<int, RowCredits> byRow,
        RowBranchProvenance entry)
    {
        if (!byRow.TryGetValue(entry.Row, out var credits))
        {
            credits = new RowCredits();
            byRow[entry.Row] = credits;
        }

        foreach (var id in entry.BranchIds)
            if (!credits.Ids.Contains(id))
                credits.Ids.Add(id);

        // Null or empty predicates are skipped, so a row with none joins to an empty string rather
        // than a stray separator.
        if (!string.IsNullOrEmpty(entry.Predicate) && !credits.Predicates.Contains(entry.Predicate))
            credits.Predicates.Add(entry.Predicate);

        // A null BranchArms contributes nothing; arms are compared with record equality.
        foreach (var arm in entry.BranchArms ?? Array.Empty<RowBranchArm>())
            if (!credits.Arms.Contains(arm))
                credits.Arms.Add(arm);
    }

    /// <summary>
    /// Two predicates "a &gt; 1" and "b = 2" for one row become "a &gt; 1 ; b = 2".
    /// </summary>
    private static RowBranchProvenance ToProvenance(int row, RowCredits credits) =>
        new(
            BranchArms: credits.Arms.Count == 0 ? null : credits.Arms,
            BranchIds: credits.Ids,
            Predicate: string.Join(PredicateSeparator, credits.Predicates),
            Row: row);

    private sealed record RowCredits(
        List<string> Ids,
        List<string> Predicates,
        List<RowBranchArm> Arms)
    {
        internal RowCredits() : this(new List<string>(), new List<string>(), new List<RowBranchArm>()) { }
    }
}
