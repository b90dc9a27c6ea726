using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
///     The pool lookup an observed <c>CORRELATED_GROUPS</c> tuple must still satisfy once the anchor table picks its
///     rows. A tuple whose pinned foreign-key values no longer resolve to a parent key is dropped (recorded in the
///     returned diagnostics) rather than repaired.
/// </summary>
internal sealed class ForeignKeyPinValidator(
    ForeignKeyPlan? fkPlan,
    IReadOnlyList<string>? generationOrder = null
)
{
    /// <summary>
    ///     Checks every sampled tuple of <paramref name="plan" /> and returns the indexes of the valid ones together
    ///     with one diagnostic per dropped tuple.
    /// </summary>
    public TupleSelection Select(GroupBindingPlan plan)
    {
        var valid = new List<int>();
        var diagnostics = new List<string>();
        for (var index = 0; index < plan.SampleTuples.Count; index++)
        {
            // Only the first failing pin is reported per tuple, so a dropped tuple may have
            // further failures.
            var failure = Failure(plan, plan.SampleTuples[index]);
            if (failure is null)
            {
                valid.Add(index);
            }
            else
            {
                // The tuple number is 1-based for reading, while the valid list keeps 0-based
                // indexes.
                diagnostics.Add(
                    $"correlated_groups: group '{plan.GroupId}' tuple #{index + 1} " +
                    $"({string.Join(", ", plan.SampleTuples[index])}) dropped: {failure}."
                );
            }
        }

        return new TupleSelection(valid, diagnostics);
    }

    /// <param name="plan">The group's sampled table bindings, in anchor-first order.</param>
    /// <param name="tuple">
    ///     <c>tuple[i]</c> is the sampled value of the <c>i</c>-th FK-backed pin, enumerated exactly as
    ///     GroupSamples.Tuples documents.
    /// </param>
    /// <returns>
    ///     <c>null</c> when every pinned FK child value still satisfies its pool lookup, otherwise an explanation
    ///     naming the first failing binding.
    /// </returns>
    private string? Failure(GroupBindingPlan plan, IReadOnlyList<string> tuple)
    {
        foreach (var table in plan.Tables)
        {
            foreach (var pin in table.Pins.Where(pin => pin.IsForeignKey))
            {
                // Only bindings with a zero match fraction are considered, and the first one that
                // contains the pinned column is used.
                var target = fkPlan?.BindingsFor(table.Table)
                    .FirstOrDefault(binding =>
                        binding.MatchFraction == 0 &&
                        binding.ChildColumns.Contains(pin.Column, StringComparer.OrdinalIgnoreCase)
                    );
                if (fkPlan is null || target is null)
                {
                    return $"'{table.Table}.{pin.Column}' has no in-workspace parent to check the value against";
                }

                // When the tuple does not pin every child column of a binding with implied keys, the pin is checked
                // against the implied key part that holds its column.
                if (target.ImpliedKeys.Count > 0 &&
                    !target.ChildColumns.All(child => IsPinned(table, child, tuple)))
                {
                    // Falls back to the whole binding when no part holds the column, which then
                    // fails as a partial key below.
                    target = target.PartFor(pin.Column) ?? target;
                }

                var values = new List<string>(target.ChildColumns.Count);
                foreach (var child in target.ChildColumns)
                {
                    // Every child column of the chosen binding must be pinned to a slot inside the
                    // tuple, or the value cannot be checked.
                    if (table.Pins
                            .Where(p => string.Equals(p.Column, child, StringComparison.OrdinalIgnoreCase))
                            .Select(p => (ColumnPin?)p)
                            .FirstOrDefault() is not { } childPin ||
                        childPin.TupleSlot >= tuple.Count)
                    {
                        return $"'{table.Table}.{pin.Column}' is only part of the foreign key ({string.Join(", ", target.ChildColumns)})";
                    }

                    values.Add(tuple[childPin.TupleSlot]);
                }

                var childColumns = $"{table.Table}.{string.Join(", ", target.ChildColumns)}";
                // A parent with no position in the generation order, or generated at or after the
                // anchor, fails; with no order at all every parent passes.
                if (!GeneratesBefore(target.Target.ParentTable, plan.AnchorTable))
                {
                    return
                        $"'{target.Target.ParentTable}' generates after the group's anchor '{plan.AnchorTable}', so " +
                        $"'{childColumns}' cannot be checked when the anchor picks its tuples";
                }

                if (!fkPlan.ParentHasKey(target, values))
                {
                    return
                        $"value '{string.Join(", ", values)}' for '{childColumns}' is not a key of " +
                        $"'{target.Target.ParentTable}'";
                }
            }
        }

        return null;
    }

    private static bool IsPinned(TableBinding table, string column, IReadOnlyList<string> tuple) =>
        table.Pins.Any(pin =>
            string.Equals(pin.Column, column, StringComparison.OrdinalIgnoreCase) &&
            pin.TupleSlot < tuple.Count
        );

    private bool GeneratesBefore(string parent, string anchor) =>
        _position is null ||
        (_position.TryGetValue(parent, out var parentStep) &&
         _position.TryGetValue(anchor, out var anchorStep) &&
         parentStep < anchorStep);

    private readonly Dictionary<string, int>? _position = generationOrder?
        .Select((table, index) => (Table: table, Index: index))
        .DistinctBy(entry => entry.Table, StringComparer.OrdinalIgnoreCase)
        .ToDictionary(
            entry => entry.Table,
            entry => entry.Index,
            StringComparer.OrdinalIgnoreCase
        );

    internal sealed record TupleSelection(
        IReadOnlyList<int> Valid,
        IReadOnlyList<string> Diagnostics
    );
}
