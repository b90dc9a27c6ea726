using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Applies a table's row-scoped joins to its buffered rows: each group's rows get keys drawn from the
/// parent through the foreign-key plan, from a stream seeded per join user and column. When the plan
/// offers a distinct-key draw, a column's values stay distinct across all its groups.
/// </summary>
internal static class RowScopedJoinApplier
{
    /// <summary>The salt prefix of each join slot's RNG stream.</summary>
    private const string RngColumnPrefix = " __join_rows__";

    public static void Apply(
        IReadOnlyList<RowScopedJoinGroup> groups,
        TestbedTableState table,
        ForeignKeyPlan fkPlan,
        int baseSeed,
        GenerationBuffers buffers,
        IReadOnlyDictionary<string, int> indexByName,
        ICollection<string> warnings)
    {
        // The values this call has drawn per column, across its groups.
        var drawnByColumn = new Dictionary<int, HashSet<object>>();
        foreach (var group in groups)
        {
            var fk = group.Join.Binding;
            if (!indexByName.TryGetValue(group.Join.Column, out int column))
            {
                continue;
            }

            // One stream per slot (the user + column name), shared by every row of the slice.
            var random = new Random(Seeding.SeedFor(baseSeed, table.Object, $"{RngColumnPrefix}|{group.Join.User}|{group.Join.Column}"));
            var childTuples = fkPlan.TuplesAllowedByChildChecks(table, fk);
            // A null set means no child CHECK restricts the keys; only an empty, non-null set
            // means every parent key is excluded.
            if (childTuples is not null && childTuples.Count == 0)
            {
                // No parent key passes the column's own CHECK: the rows keep their generated values.
                warnings.Add(table.Object + "." + group.Join.Column + ": join_rows for '" + group.Join.User + "' drew no value from " +
                    fk.Target.ParentTable + "." + fk.ParentColumnOrder[0] + " (the parent holds no key this column's own CHECK allows); " +
                    "its " + group.Rows + " row(s) keep their generated values.");
                continue;
            }

            var distinctDraw = fkPlan.DistinctKeyDrawFor(table, fk, childTuples);
            if (!drawnByColumn.TryGetValue(column, out var drawnOfColumn))
            {
                // Folding case here stops two keys differing only in letter case from both being
                // taken, which a case-insensitive unique column would reject.
                drawnOfColumn = new HashSet<object>(UniquenessRepair.CaseFoldingValueComparer.Instance);
                drawnByColumn[column] = drawnOfColumn;
            }

            bool ranOut = false;
            for (int row = group.FirstRow; row < group.FirstRow + group.Rows; row++)
            {
                // A distinct draw is taken only when its value is new to the column; a draw that is not
                // a drawn value, or is NULL, is taken as it is.
                FkDrawResult result = default;
                bool accepted = false;
                // A draw already used by this column is discarded and drawn again, until the pool
                // reports it has no more to give.
                while (distinctDraw is not null && !accepted && distinctDraw.TryDraw(random, out result))
                {
                    accepted = result.Status != FkDrawStatus.Drawn
                        || result.Values[0] is not { } value
                        || drawnOfColumn.Add(value);
                }

                if (!accepted && distinctDraw is not null)
                {
                    // The distinct pool ran dry: the rest of the slice keeps its generated values.
                    ranOut = true;
                    break;
                }

                if (!accepted)
                {
                    // childTuples is not null-checked here; it is null only when no CHECK applies,
                    // and the plan is handed it as it is.
                    result = fkPlan.Draw(fk, random, childTuples!);
                }

                if (result.Status != FkDrawStatus.Drawn)
                {
                    warnings.Add(table.Object + "." + group.Join.Column + ": join_rows for '" + group.Join.User + "' drew no value from " +
                        fk.Target.ParentTable + "." + fk.ParentColumnOrder[0] + " (" + result.Status + ": the parent produced no rows this run, or is not generated here); " +
                        "its " + group.Rows + " row(s) keep their generated values.");
                    // A failed draw leaves the rest of the slice untouched and warns once, instead
                    // of once per row.
                    break;
                }

                // Marking the cell FK-bound tells later passes the value came from the parent and
                // must not be regenerated.
                buffers.Cells[column][row] = result.Values[0]; buffers.FkBound[column][row] = true;
            }

            if (ranOut)
            {
                warnings.Add(table.Object + "." + group.Join.Column + ": join_rows for '" + group.Join.User + "' needs more distinct keys than " +
                    fk.Target.ParentTable + "." + fk.ParentColumnOrder[0] + " still has free for this unique column; " +
                    "the rest of its rows keep their generated values.");
            }
        }
    }
}
