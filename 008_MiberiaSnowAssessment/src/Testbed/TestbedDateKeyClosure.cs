using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// The date-key equivalence class — a TESTBED offline read-model DEFINITION.
///
/// <para>Seeds are the date-key columns each committed record reports; the class
/// is then closed over the join-edge column pairs, so every column joined to a
/// date key is a date key too. It is a derived definition, not observed ground
/// truth.</para>
/// </summary>
internal static class TestbedDateKeyClosure
{
    /// <summary>
    /// The column keys of the date_key equivalence class: every reported date_key
    /// column, closed over the edges' column pairs in both directions until a
    /// fixpoint is reached. Keys compare case-insensitively.
    /// </summary>
    public static IReadOnlySet<string> Compute(
        IReadOnlyDictionary<string, MiningObjectRecord> allRecords,
        IReadOnlyList<JoinEdgeRecord> edges)
    {
        // The set is case-insensitive. Names differing only in case in seeds and edges fall into
        // one class.
        var closure = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var reference in allRecords.Values.SelectMany(record => record.DateKeyColumns))
        {
            closure.Add(TestbedIdentity.ColumnKey(reference.Table, reference.Column));
        }

        // The loop repeats until a full pass adds nothing. Chains like A–B–C are then closed
        // whatever order the edges come in. Each pass only grows a finite set, so it ends.
        var changed = true;
        while (changed)
        {
            changed = false;
            foreach (var edge in edges)
            {
                // An edge missing a table on either side cannot be keyed and adds nothing.
                if (edge.LeftTable is null || edge.RightTable is null)
                {
                    continue;
                }

                // Columns pair up by position. Extra columns on the longer side are ignored.
                var pairs = Math.Min(edge.LeftColumns.Count, edge.RightColumns.Count);
                for (var index = 0; index < pairs; index++)
                {
                    var left = TestbedIdentity.ColumnKey(edge.LeftTable, edge.LeftColumns[index]);
                    var right = TestbedIdentity.ColumnKey(edge.RightTable, edge.RightColumns[index]);
                    // Add returns false when the key is already present, so changed is set only on
                    // real growth.
                    if (closure.Contains(left) && closure.Add(right))
                    {
                        changed = true;
                    }

                    // Checked separately so membership spreads both ways along the edge.
                    if (closure.Contains(right) && closure.Add(left))
                    {
                        changed = true;
                    }
                }
            }
        }

        return closure;
    }
}
