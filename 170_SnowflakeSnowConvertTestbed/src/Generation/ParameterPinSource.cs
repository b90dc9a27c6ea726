namespace Snowflake.SnowConvert.Testbed.Generation;

using System;
using System.Collections.Generic;
using System.Linq;
using State;

/// <summary>
/// Turns every authored <see cref="ParameterPinState"/> of a table into a branch column the
/// generic pass prices like any other — constant or own-value pair shape with its satisfying
/// and refusing trues — but <b>trues only</b>: the false arm of a comparison is a slot the
/// walk backfills with the same boundary, and filling one from an authored constraint would
/// be vacuous. A pin whose column the table lacks, or whose constant its own column's domain
/// excludes, is dropped as an obligation rather than approximated.
/// </summary>
internal sealed class ParameterPinSource
{
    /// <summary>Resolves the qualifier that binds a pin cell back to its pair.</summary>
    private readonly LikeSyntax _likeSyntax;

    public ParameterPinSource(LikeSyntax likeSyntax)
    {
        _likeSyntax = likeSyntax;
    }

    /// <summary>
    /// Prices the table's authored parameter constraints as branch columns of
    /// <c>table#param</c>, the synthetic piece the evidence table, the chart and the
    /// product look back to. A refused pin is recorded against the table's branch piece so
    /// the ledger holds every chart constraint it did not build.
    /// </summary>
    public (IReadOnlyList<BranchColumnPlan> Plans, IReadOnlyList<ObligationDrop> PinDrops) ForTable(
        TestbedTableState table,
        int rowCount,
        int baseSeed)
    {
        if (table.ParameterPins.Count == 0)
        {
            return (Array.Empty<BranchColumnPlan>(), Array.Empty<ObligationDrop>());
        }

        // Every pin column is keyed under one synthetic piece so the chart and ledger can find
        // parameter constraints apart from the table's own branches.
        var virtualTable = table.Object + "#param";
        var key = new ObligationKey(table.Object, virtualTable, BranchArm.Satisfying);
        // With no rows nothing can be supplied, so every pin is recorded as dropped instead of
        // silently vanishing.
        if (rowCount <= 0)
        {
            return (
                Array.Empty<BranchColumnPlan>(),
                [.. table.ParameterPins.Select(pin => new ObligationDrop(
                    key,
                    ObligationDropReason.EmptyTable,
                    $"{table.Object}.{pin.Column}: {pin.Predicate}"))]);
        }

        var indexes = table.ColumnIndexByName();
        // Demand is sized to the false-arm row count the branch binder uses, so pin columns are
        // priced like any other branch column.
        var falseRows = BranchAtomBinder.FalseArmRowCount(rowCount);
        var columns = new List<BranchColumnPlan>();
        var drops = new List<ObligationDrop>();
        foreach (var pin in table.ParameterPins)
        {
            if (!indexes.TryGetValue(pin.Column, out var columnIndex))
            {
                drops.Add(new ObligationDrop(
                    key,
                    ObligationDropReason.ColumnNotOnTable,
                    $"{table.Object}.{pin.Column}: {pin.Predicate}"));
                continue;
            }

            var column = table.Columns[columnIndex];
            // The seed is salted with the same #param suffix so a pin's data stays reproducible
            // yet differs from the column's own branch seed.
            var seed = Seeding.SeedFor(baseSeed, table.Object, column.Name + "#param");
            var narrowed = BranchAtomBinder.NarrowDemand(
                ColumnDemandBuilder.Build(table, column, falseRows, seed),
                pin.Operator,
                new[] { pin.Value },
                Array.Empty<string>(),
                _likeSyntax);
            // A null narrowing means the pin's constant lies outside the column's domain, and the
            // pin is dropped rather than approximated.
            if (narrowed == null)
            {
                drops.Add(new ObligationDrop(
                    key,
                    ObligationDropReason.DomainUnsatisfiable,
                    $"{table.Object}.{column.Name}: {pin.Predicate}"));
                continue;
            }

            // Boundaries stay empty and only the satisfying arm is credited, because the false arm
            // is backfilled by the walk.
            columns.Add(new BranchColumnPlan(
                ColumnIndex: columnIndex,
                BranchId: virtualTable,
                Predicate: pin.Predicate,
                BoundaryValues: [],
                FractionDemand: narrowed,
                Arm: BranchArm.Satisfying,
                Mechanism: CreditMechanism.ParameterPin,
                OwnPredicate: BranchColumnPlan.OwnAtom(column.Name, pin.Operator, new[] { pin.Value })));
        }

        return (columns, drops);
    }
}
