using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Writes branch-coverage values into a generated table's rows, recording for
/// each written row the branch arms it was built to exercise.
///
/// Boundary values are written first, row by row from the top of the table.
/// Each plan's drawn fraction then goes onto the rows allotted to it. Cells
/// bound to a foreign key are never overwritten.
/// </summary>
internal sealed partial class BranchCoverageApplier
{
    /// <summary>
    /// Returns three empty lists when the table has no branch plans, so callers never see null.
    /// </summary>
    public (IReadOnlyList<RowBranchProvenance> Provenance, IReadOnlyList<BoundaryPin> BoundaryPins, IReadOnlyList<FractionPin> FractionPins) ApplyBranchCoverage(
        TablePlan plan,
        IReadOnlyList<IReadOnlyList<object?>> block,
        GenerationBuffers buffers)
    {
        var plans = plan.BranchPlans;
        if (plans.Count == 0)
            return ([], [], []);

        var provenance = new List<RowBranchProvenance>();
        var boundaryPins = new List<BoundaryPin>();
        var fractionPins = new List<FractionPin>();

        // Boundary rows go first because the fraction draws start at row boundaryRows and assume
        // the rows above are taken.
        PinBoundaryRows(plans, plan.BoundaryRows, buffers, provenance, boundaryPins);
        // The column count is passed as the offset into block, so the fraction draws read the
        // lists after the first Columns.Count entries.
        PinFractionRows(plans, plan.BoundaryRows, plan.RowCount, block, plan.Table.Columns.Count, buffers, provenance, fractionPins);

        return (provenance, boundaryPins, fractionPins);
    }

    /// <summary>
    /// Row <c>i</c> takes every column's <c>i</c>-th boundary value. The row's
    /// provenance holds the credits of the values that actually landed on it.
    /// Cells bound to a foreign key are skipped in <see cref="PinRow"/>.
    /// </summary>
    static void PinBoundaryRows(
        IReadOnlyList<BranchColumnPlan> plans,
        int boundaryRows,
        GenerationBuffers buffers,
        List<RowBranchProvenance> provenance,
        List<BoundaryPin> boundaryPins)
    {
        var pinsByColumn = CollectPinsByColumn(plans);

        // Provenance row numbers are one-based, so row 0 is recorded as row 1.
        for (var row = 0; row < boundaryRows; row++)
            provenance.Add(RowBranchProvenanceFactory.Build(
                PinRow(pinsByColumn, row, buffers, boundaryPins), row + 1));
    }

    /// <summary>
    /// Every column's boundary values, keyed and ordered by column index, and
    /// in plan order within a column. <see cref="PinRow"/> uses the index into
    /// the list as the row.
    /// </summary>
    static SortedDictionary<int, List<(object? Value, BranchCredit Credit)>> CollectPinsByColumn(
        IReadOnlyList<BranchColumnPlan> plans)
    {
        var pinsByColumn = new SortedDictionary<int, List<(object? Value, BranchCredit Credit)>>();
        foreach (var branchPlan in plans)
        {
            foreach (var boundary in branchPlan.BoundaryValues)
            {
                // A column appears in the map only once one of its plans has a boundary value, so
                // columns without any never reach PinRow.
                if (!pinsByColumn.TryGetValue(branchPlan.ColumnIndex, out var pins))
                {
                    pins = [];
                    pinsByColumn[branchPlan.ColumnIndex] = pins;
                }

                // Several plans on one column append in plan order, so the second plan's values
                // follow the first's rows, as PlansWithoutRows assumes.
                pins.Add((boundary.Value,
                    branchPlan.CreditOn(boundary.Arm)));
            }
        }

        return pinsByColumn;
    }

    static List<BranchCredit> PinRow(
        SortedDictionary<int, List<(object? Value, BranchCredit Credit)>> pinsByColumn,
        int row,
        GenerationBuffers buffers,
        List<BoundaryPin> boundaryPins)
    {
        var landed = new List<BranchCredit>();
        foreach (var (columnIndex, pins) in pinsByColumn)
        {
            // A column with fewer boundary values than this row has no pin here.
            if (row >= pins.Count)
                continue;

            // The pin is read before the foreign-key check, and a skipped cell gives no credit, so
            // the row's provenance may be empty.
            var (value, credit) = pins[row];
            // A cell bound to a foreign key keeps its value.
            if (buffers.FkBound[columnIndex][row])
                continue;

            buffers.Cells[columnIndex][row] = value;
            buffers.BranchBound[columnIndex][row] = true;

            boundaryPins.Add(new BoundaryPin(columnIndex, row, value, credit));
            landed.Add(credit);
        }

        return landed;
    }

    /// <summary>
    /// Writes each fraction draw's values onto its allotted rows
    /// <c>[S, S + n)</c>, S being the draw's start row. Each draw reads the
    /// next list of <paramref name="block"/>, counted from
    /// <paramref name="fractionOffset"/>.
    /// </summary>
    void PinFractionRows(
        IReadOnlyList<BranchColumnPlan> plans,
        int boundaryRows,
        int rowCount,
        IReadOnlyList<IReadOnlyList<object?>> block,
        int fractionOffset,
        GenerationBuffers buffers,
        List<RowBranchProvenance> provenance,
        List<FractionPin> fractionPins)
    {
        var blockIndex = 0;
        // One provenance entry per row, crediting the first plan that writes it.
        var touchedRows = new HashSet<int>();
        foreach (var (branchPlan, fraction, count, start) in FractionDraws(plans, boundaryRows, rowCount))
        {
            // Exactly one block list is used per draw, including sharer draws and draws with a
            // zero count, so the order of FractionDraws must match how block was filled.
            var drawn = block[fractionOffset + blockIndex];
            blockIndex++;
            // A short drawn list leaves the rest of the allotted rows untouched.
            for (var i = 0; i < count && i < drawn.Count; i++)
            {
                // A cell bound to a foreign key keeps its value.
                if (buffers.FkBound[branchPlan.ColumnIndex][start + i])
                    continue;

                buffers.Cells[branchPlan.ColumnIndex][start + i] = drawn[i];
                buffers.BranchBound[branchPlan.ColumnIndex][start + i] = true;

                // Rows already credited by an earlier draw, for example a sharer on the same
                // slice, add no second provenance entry.
                if (touchedRows.Add(start + i))
                    provenance.Add(RowBranchProvenanceFactory.Build(
                        [branchPlan.CreditOn(branchPlan.Arm)], start + i + 1));

                // A fraction pin is recorded only for plans with their own predicate, but the cell
                // is written either way.
                var pin = branchPlan.OwnPredicate;
                if (pin != null)
                    fractionPins.Add(new FractionPin(
                        branchPlan.ColumnIndex, start + i, drawn[i], pin));
            }
        }
    }
}
