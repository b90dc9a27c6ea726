/*
 * Checks whether a generate pass would leave a correlated group bound to a table that has no CSV,
 * or bound to a frozen table that this pass would move out from under it, and returns the first
 * such problem as a message, or null. Each group with at least one table in this pass is resolved
 * to a binding plan. SplitGap then walks every binding's chain and closing-edge ancestors. Only
 * when that finds nothing, the plan has foreign-key pins and its anchor is being generated,
 * PinnedParentGap compares pinned parents against the generation order. Tables are matched by name
 * without regard to case.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;


namespace Snowflake.SnowConvert.Testbed.Generation;


internal static class CorrelatedGroupSplitter
{
    public static string? FindCouplingGap(
        TestbedState state,
        IReadOnlySet<string> tablesToGenerate,
        IReadOnlySet<string> frozenTables,
        int seed)
    {
        // A table counts as available when it will have a CSV after this pass, either by being
        // generated now or by staying frozen.
        bool available(string name) =>
            tablesToGenerate.Contains(name) || frozenTables.Contains(name);

        var tablesByName = TablesByName(state);
        Dictionary<string, int>? positions = null;
        foreach (var group in state.CorrelatedGroups)
        {
            // Groups with no table in this pass are skipped, so a group made only of frozen tables
            // is never checked.
            if (!group.Tables.Any(table => tablesToGenerate.Contains(table.Table)))
            {
                continue;
            }

            var resolution = CorrelatedGroupPathResolver.Resolve(group, tablesByName, seed);
            if (resolution.Plan is not GroupBindingPlan plan)
            {
                // Groups the resolver cannot turn into a binding plan are skipped rather than
                // reported.
                continue;
            }

            var gap = SplitGap(plan, tablesToGenerate, frozenTables, available);
            if (gap is null && plan.HasForeignKeyPins && tablesToGenerate.Contains(plan.AnchorTable))
            {
                // The generation order is built at most once per call, and only when some group
                // reaches the pinned-parent check.
                positions ??= GenerationPositions(state, tablesByName);
                gap = PinnedParentGap(plan, tablesByName, positions, available);
            }

            if (gap is not null)
            {
                return gap;
            }
        }

        return null;
    }

    private static string? SplitGap(
        GroupBindingPlan plan,
        IReadOnlySet<string> tablesToGenerate,
        IReadOnlySet<string> frozenTables,
        System.Func<string, bool> available)
    {
        // Maps each bound table to its parent on the chain first, then its closing-edge parents,
        // with nulls dropped. ToDictionary throws if two bindings name the same table in any
        // casing.
        var parentsOf = plan.Tables.ToDictionary(
            binding => binding.Table,
            binding => binding.ClosingEdges
                .Select(edge => edge.Parent)
                .Prepend(binding.ParentOnChain)
                .OfType<string>(),
            System.StringComparer.OrdinalIgnoreCase);

        foreach (var binding in plan.Tables)
        {
            bool fresh = tablesToGenerate.Contains(binding.Table);
            // Ancestors are transitive. For a chain A to B to C, generating C with B frozen and A
            // absent checks B, which passes, then A, which fails and names A.
            foreach (var ancestor in Ancestors(binding.Table, parentsOf))
            {
                if (fresh && !available(ancestor))
                {
                    return
                        $"Correlated group '{plan.GroupId}' binds '{binding.Table}' through its foreign-key " +
                        $"ancestor '{ancestor}', which has no CSV; generate '{ancestor}' first.";
                }

                // Tables that are neither generated nor frozen are checked by neither rule.
                if (!fresh && frozenTables.Contains(binding.Table) && tablesToGenerate.Contains(ancestor))
                {
                    return
                        $"Correlated group '{plan.GroupId}' binds frozen '{binding.Table}' through '{ancestor}', " +
                        "which this generate would produce; the frozen CSV cannot be re-pinned to match it. " +
                        $"Regenerate '{binding.Table}' in the same pass, or keep '{ancestor}' frozen.";
                }
            }
        }

        return null;
    }

    private static string? PinnedParentGap(
        GroupBindingPlan plan,
        System.Collections.Generic.IReadOnlyDictionary<string, TestbedTableState> tablesByName,
        System.Collections.Generic.IReadOnlyDictionary<string, int> position,
        System.Func<string, bool> available)
    {
        // An anchor missing from the order gets -1, so no parent can sort before it and this check
        // reports nothing.
        var anchorPosition = position.GetValueOrDefault(plan.AnchorTable, -1);
        foreach (var binding in plan.Tables)
        {
            if (!tablesByName.TryGetValue(binding.Table, out var table))
            {
                continue;
            }

            foreach (var pin in binding.Pins.Where(pin => pin.IsForeignKey))
            {
                foreach (var parent in PinnedParents(table, pin.Column))
                {
                    // A parent is reported only when it is in the order, comes before the anchor
                    // and will have no CSV. Parents missing from the order are ignored.
                    if (position.TryGetValue(parent, out var parentPosition) &&
                        parentPosition < anchorPosition &&
                        !available(parent))
                    {
                        return
                            $"Correlated group '{plan.GroupId}' pins '{binding.Table}.{pin.Column}' to keys of " +
                            $"'{parent}', which generates before its anchor '{plan.AnchorTable}' but has no CSV; " +
                            $"generate '{parent}' first.";
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Yields the parents of single-column foreign keys on the column plus those of composite keys
    /// that include it. The same parent can appear twice, which does no harm because the first
    /// failure returns.
    /// </summary>
    private static IEnumerable<string> PinnedParents(TestbedTableState table, string column)
        => table.ForeignKeys
               .Where(fk => string.Equals(fk.Column, column, System.StringComparison.OrdinalIgnoreCase))
               .Select(fk => fk.ParentTable)
               .Concat(table.ForeignKeyGroups
                   .Where(group => group.ChildColumns.Contains(column, System.StringComparer.OrdinalIgnoreCase))
                   .Select(group => group.ParentTable));

    private static Dictionary<string, int> GenerationPositions(
        TestbedState state,
        System.Collections.Generic.IReadOnlyDictionary<string, TestbedTableState> tablesByName)
    {
        var order = new TableOrderBuilder(tablesByName, state.GetEtlLookupEdges()).Build().Order;
        var positions = new Dictionary<string, int>(order.Count, System.StringComparer.OrdinalIgnoreCase);
        for (int index = 0; index < order.Count; index++)
        {
            // TryAdd keeps the first index when a name repeats in another casing.
            positions.TryAdd(order[index], index);
        }

        return positions;
    }

    private static IEnumerable<string> Ancestors(
        string table,
        System.Collections.Generic.IReadOnlyDictionary<string, IEnumerable<string>> parentsOf)
    {
        // Breadth-first, so nearer ancestors are yielded first. Seeding seen with the table itself
        // keeps cycles from looping and stops the table from counting as its own ancestor. A table
        // with no entry has no parents.
        var seen = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase) { table };
        var queue = new Queue<string>([table]);
        while (queue.TryDequeue(out var current))
        {
            foreach (var parent in parentsOf.GetValueOrDefault(current) ?? [])
            {
                if (seen.Add(parent))
                {
                    yield return parent;
                    queue.Enqueue(parent);
                }
            }
        }
    }

    /// <summary>
    /// Only objects typed TABLE are kept, and for a name that appears twice in any casing the first
    /// entry wins.
    /// </summary>
    private static Dictionary<string, TestbedTableState> TablesByName(TestbedState state)
        => state.Tables
            .Where(table => string.Equals(table.ObjectType, "TABLE", System.StringComparison.OrdinalIgnoreCase))
            .GroupBy(table => table.Object, System.StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                group => group.Key,
                group => group.First(),
                System.StringComparer.OrdinalIgnoreCase);
}
