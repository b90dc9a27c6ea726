namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Attributes MERGE <c>WHEN NOT MATCHED BY SOURCE</c> arms to generated target-table
/// rows. For every MERGE target with a BY SOURCE arm, it records the key tuple of
/// every generated target row (<see cref="RecordTargetRows"/>) and every key tuple a
/// satisfying draw matched (<see cref="RecordMatched"/>); <see cref="Build"/> then
/// credits the BY SOURCE arm to each target row whose key tuple was never matched.
/// </summary>
internal sealed class MergeBySourceProvenanceSource
{
    /// <summary>
    /// Keyed by FkTarget equality; the constructor builds FkTarget with a null third argument, so
    /// lookups must pass targets built the same way to be found.
    /// </summary>
    private readonly Dictionary<FkTarget, TargetEntry> _byTarget = new();
    /// <summary>
    /// Table lookups are case-insensitive; a table can hold several entries, one per distinct key
    /// column set.
    /// </summary>
    private readonly Dictionary<string, List<TargetEntry>> _byTable = new(StringComparer.OrdinalIgnoreCase);
    private readonly List<string> _diagnostics = new();

    /// <summary>
    /// Registers one entry per distinct MERGE key correlation of the state's tables
    /// whose target has a captured BY SOURCE arm.
    /// </summary>
    public MergeBySourceProvenanceSource(TestbedState state, MergeArmProvenanceSource armSource)
    {
        foreach (var table in state.Tables)
        {
            foreach (var correlation in table.MergeKeyCorrelations)
            {
                // Only targets whose provenance has at least one BY SOURCE arm are registered; the
                // other arms are not used here.
                if (armSource.ForTarget(correlation.TargetTable, correlation.ParentColumns) is not { BySourceBranchIds.Count: > 0 } arm)
                {
                    continue;
                }

                var target = new FkTarget(correlation.TargetTable, correlation.ParentColumns, null);
                // Several tables can carry the same correlation; the first registration wins.
                if (_byTarget.ContainsKey(target))
                {
                    continue;
                }

                var entry = new TargetEntry(target, arm.BySourceBranchIds, arm.NotMatchedBySourcePredicate);
                _byTarget[target] = entry;
                if (!_byTable.TryGetValue(target.ParentTable, out var entries))
                {
                    entries = [];
                    _byTable[target.ParentTable] = entries;
                }

                entries.Add(entry);
            }
        }
    }

    /// <summary>True iff at least one MERGE target with a BY SOURCE arm is registered.</summary>
    public bool HasTargets => _byTarget.Count > 0;

    public IReadOnlyList<string> Diagnostics => _diagnostics;

    /// <summary>
    /// Records one table-generation's realized rows: each entry resolves its
    /// key columns against the generated cells (canonical catalog order) and
    /// tuples every row. An entry whose key column cannot be located records a
    /// diagnostic and contributes no rows.
    /// </summary>
    public void RecordTargetRows(
        string table,
        IReadOnlyDictionary<string, object[]> columnsByName,
        int rowCount)
    {
        if (!_byTable.TryGetValue(table, out var entries))
        {
            return;
        }

        foreach (var entry in entries)
        {
            // Key columns are read in the target's canonical order, so these tuples line up with
            // the ones RecordMatched reorders into that order.
            var columns = new object[entry.Target.CanonicalColumns.Count][];
            string missing = null;
            for (int c = 0; c < entry.Target.CanonicalColumns.Count; c++)
            {
                if (!columnsByName.TryGetValue(entry.Target.CanonicalColumns[c], out var found))
                {
                    missing = entry.Target.CanonicalColumns[c];
                    break;
                }

                columns[c] = found;
            }

            if (missing != null)
            {
                _diagnostics.Add(
                    $"MERGE target '{entry.Target.ParentTable}' ON-key column '{missing}' absent from generated " +
                    $"cells; no WHEN NOT MATCHED BY SOURCE credit emitted for it.");
                continue;
            }

            // RowsRecorded is set only when every key column was found, so Build skips entries
            // whose rows could not be tupled.
            entry.RowsRecorded = true;
            // Keys keep row order, and a key's position gives the 1-based row number credited in
            // Build.
            for (int r = 0; r < rowCount; r++)
            {
                var tuple = new object[columns.Length];
                for (int c = 0; c < columns.Length; c++)
                {
                    tuple[c] = columns[c][r];
                }
                // Recording the same table more than once appends more keys, which shifts later
                // row numbers.
                entry.OrderedKeys.Add(CanonicalKey(tuple));
            }
        }
    }

    /// <summary>
    /// Records one satisfying draw's value tuple as a matched key of
    /// <paramref name="target"/>. <paramref name="parentColumnOrder"/> names the
    /// key columns in the order of <paramref name="drawnValues"/>.
    /// </summary>
    public void RecordMatched(FkTarget target, IReadOnlyList<string> parentColumnOrder, IReadOnlyList<object> drawnValues)
    {
        if (!_byTarget.TryGetValue(target, out var entry))
        {
            return;
        }

        // Fail-loud positional bookkeeping: a count drift or a column outside the
        // target's key would otherwise silently drop a matched key tuple.
        if (parentColumnOrder.Count != target.CanonicalColumns.Count
            || drawnValues.Count != parentColumnOrder.Count)
        {
            throw new InvalidOperationException(
                $"MERGE target '{target.ParentTable}' matched-key arity mismatch: {target.CanonicalColumns.Count} ON-key " +
                $"column(s), but got {parentColumnOrder.Count} column name(s) and {drawnValues.Count} value(s).");
        }

        // Reorder the drawn values into the target's canonical column order.
        var tuple = new object[target.CanonicalColumns.Count];
        for (int i = 0; i < parentColumnOrder.Count; i++)
        {
            // A column name outside the key would leave a slot null and record a wrong tuple, so
            // it throws.
            if (!target.CanonicalIndex.TryGetValue(parentColumnOrder[i], out var index))
            {
                throw new InvalidOperationException(
                    $"MERGE target '{target.ParentTable}' matched-key column '{parentColumnOrder[i]}' is not one of its " +
                    "ON-key columns.");
            }

            tuple[index] = drawnValues[i];
        }

        // A set is used, so matching the same tuple again has no effect.
        entry.MatchedKeys.Add(CanonicalKey(tuple));
    }

    /// <summary>
    /// Builds the BY SOURCE provenance rows per table: for every entry with recorded
    /// rows, one row per unmatched key tuple crediting each of the entry's BY SOURCE
    /// branches, folded through <see cref="RowBranchProvenanceMerge"/>. Tables with
    /// no such row are left out.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> Build()
    {
        var merge = new RowBranchProvenanceMerge();
        var result = new Dictionary<string, IReadOnlyList<RowBranchProvenance>>(StringComparer.OrdinalIgnoreCase);
        foreach (var (table, entries) in _byTable)
        {
            IReadOnlyList<RowBranchProvenance> rows = Array.Empty<RowBranchProvenance>();
            foreach (var entry in entries)
            {
                if (!entry.RowsRecorded)
                {
                    continue;
                }

                var unmatched = new List<RowBranchProvenance>();
                for (int i = 0; i < entry.OrderedKeys.Count; i++)
                {
                    // Every target row that shares a matched key is dropped, duplicates included.
                    if (entry.MatchedKeys.Contains(entry.OrderedKeys[i]))
                    {
                        continue;
                    }

                    // Row numbers start at 1: the i-th recorded row gets i + 1.
                    unmatched.Add(RowBranchProvenanceFactory.Build(
                        [.. entry.BranchIds.Select(id => new BranchCredit(
                            BranchArm.Satisfying, id, entry.Predicate, null, CreditMechanism.AntiJoinPair))],
                        i + 1));
                }

                // Credits from several entries of the same table are folded together for each row.
                rows = merge.Merge(rows, unmatched);
            }

            // A table with no unmatched row is left out of the result rather than mapped to an
            // empty list.
            if (rows.Count > 0)
            {
                result[table] = rows;
            }
        }

        return result;
    }

    private static string CanonicalKey(IReadOnlyList<object> tuple)
    {
        // Length-prefixed join: a NULL value (length -1) and the empty string get
        // distinguishable segments.
        var builder = new StringBuilder();
        foreach (var value in tuple)
        {
            var text = ValueStringifier.Stringify(value);
            // Example: the values "ab" and NULL give "2:ab-1:", and an empty string gives "0:".
            // The length prefix also stops "a|b" from running together with its neighbour's
            // segment.
            builder.Append(text?.Length ?? -1).Append(':').Append(text);
        }

        return builder.ToString();
    }

    // Per-target bookkeeping: the target's key, its BY SOURCE arm, and the
    // recorded and matched key tuples.
    private sealed class TargetEntry(
        FkTarget target,
        IReadOnlyList<string> branchIds,
        string predicate)
    {
        public FkTarget Target { get; } = target;

        public IReadOnlyList<string> BranchIds { get; } = branchIds;

        public string Predicate { get; } = predicate;

        public List<string> OrderedKeys { get; } = [];

        public HashSet<string> MatchedKeys { get; } = [];

        public bool RowsRecorded { get; set; }
    }
}
