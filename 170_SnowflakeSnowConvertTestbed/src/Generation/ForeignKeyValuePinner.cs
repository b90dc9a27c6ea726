using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Pins every predicate fill that targets a foreign-key column's value space. The column's value is
/// copied from the parent's matching key, so the referential constraint holds by construction.
///
/// <para>A fill is reported and left unplaced when:</para>
/// <list type="bullet">
/// <item>the column has no binding that can be re-pointed on its own;</item>
/// <item>the parent holds no key for the boundary value;</item>
/// <item>no row of the column is left free for the pinned key.</item>
/// </list>
///
/// <para>Each placed pin marks its cell as branch-bound and credits the satisfying arm on that row.
/// The placed fills that were pinned carry the parent's value.</para>
/// </summary>
internal static class ForeignKeyValuePinner
{
    /// <summary>
    /// The reason given when a foreign-key column's key cannot be re-pointed on its own.
    /// </summary>
    internal const string NotRePointableAlone = "part of a multi-column, partial-match, or implied-key foreign key, or a key of its own table";

    /// <summary>
    /// The reason given when no row of the column is free for a pinned key.
    /// </summary>
    internal const string NoRowLeft = "every row of the column already holds another pinned value; raise the table's row_count to make room for it";

    /// <summary>
    /// Pins each fill's satisfying boundaries into the column buffers. A fill that fails for any
    /// boundary is dropped from the returned fills as a whole, even if other boundaries of it were
    /// placed.
    /// </summary>
    public static Outcome Pin(TablePlan plan, ParentKeyLookup parentKeys, GenerationBuffers buffers, List<string> warnings)
    {
        if (plan.ForeignKeyPins.Count == 0)
        {
            // With no pins the planned fills pass through unchanged.
            return new Outcome([], [], plan.PlacedFills);
        }

        TestbedTableState table = plan.Table;
        List<BoundaryPin> pins = [];
        List<RowBranchProvenance> provenance = [];
        HashSet<(string BranchId, int ColumnIndex)> unplacedFills = [];
        Dictionary<(string BranchId, int ColumnIndex), object> placedValues = [];
        // Per column, the lowest row index that may still be free. This lets later pins on the
        // same column skip rows already scanned instead of rescanning from row zero.
        Dictionary<int, int> nextRowByColumn = [];

        foreach (BranchColumnPlan pin in plan.ForeignKeyPins)
        {
            ColumnState column = table.Columns[pin.ColumnIndex];
            // Used only in warnings. The required literal wins; otherwise the first boundary's
            // rendering is used, and an empty string when that is null.
            string rendered = pin.RequiredValue?.Literal ?? ValueStringifier.Stringify(pin.BoundaryValues[0].Value) ?? string.Empty;
            FkBinding? binding = parentKeys.PinnableBinding(column);
            if (binding is null)
            {
                // Fills from a must-include source get that source's wording; others get the
                // fill-specific wording.
                warnings.Add(pin.RequiredValue is not null
                    ? MustIncludeSource.ForeignKeyBoundWarning(table.Object, column, rendered)
                    : CompositeFillWarning(table.Object, column, pin));
                // The fill stays unplaced and none of its boundaries are tried.
                unplacedFills.Add((pin.BranchId, pin.ColumnIndex));
                continue;
            }

            // Every satisfying boundary of the fill is pinned to the parent's matching key.
            foreach (BranchBoundaryValue boundary in pin.BoundaryValues.Where(b => b.Satisfies))
            {
                string text = ValueStringifier.Stringify(boundary.Value) ?? string.Empty;
                // The boundary is looked up in the parent by its rendered text, and the pin stores
                // the parent's own value. This keeps the child cell identical to the parent key.
                if (!parentKeys.TryParentValue(binding, text, out object? parentValue))
                {
                    warnings.Add(pin.RequiredValue is not null
                        ? MustIncludeSource.ParentLacksKeyWarning(table.Object, column, rendered, binding.Target.ParentTable)
                        : ParentLacksFillKeyWarning(table.Object, column, pin, text, binding.Target.ParentTable));
                    unplacedFills.Add((pin.BranchId, pin.ColumnIndex));
                    // Only this boundary is skipped; later boundaries of the same fill are still
                    // tried, though the fill is already marked unplaced.
                    continue;
                }

                // The text and parent value let TakeRow reuse a row that already carries this key,
                // so duplicate boundaries share one row.
                int? row = TakeRow(buffers, pin.ColumnIndex, text, parentValue, nextRowByColumn);
                if (row is null)
                {
                    warnings.Add(pin.RequiredValue is not null
                        ? MustIncludeSource.NoRowLeftWarning(table.Object, column, rendered)
                        : NoRowLeftFillWarning(table.Object, column, pin, text));
                    unplacedFills.Add((pin.BranchId, pin.ColumnIndex));
                    continue;
                }

                buffers.Cells[pin.ColumnIndex][row.Value] = parentValue;
                // Marking the cell branch-bound stops later pins from claiming the row and makes
                // TakeRow match it by value.
                buffers.BranchBound[pin.ColumnIndex][row.Value] = true;
                BranchCredit credit = new(BranchArm.Satisfying, pin.BranchId, pin.Predicate, pin.FillVerified, pin.Mechanism);
                pins.Add(new BoundaryPin(pin.ColumnIndex, row.Value, parentValue, credit));
                // Row numbers in provenance are 1-based; row index 0 is recorded as row 1.
                provenance.Add(RowBranchProvenanceFactory.Build([credit], oneBasedRow: row.Value + 1));
                // Only the first placed boundary's value per fill is kept as its pinned value.
                placedValues.TryAdd((pin.BranchId, pin.ColumnIndex), parentValue);
            }
        }

        // Fills with any failed boundary are removed; the rest carry the parent value when one was
        // pinned.
        IReadOnlyList<PlacedFill> fills = [.. plan.PlacedFills
            .Where(fill => !unplacedFills.Contains((fill.Fill.BranchId, fill.ColumnIndex)))
            .Select(fill => placedValues.TryGetValue((fill.Fill.BranchId, fill.ColumnIndex), out object? value)
                ? fill with { PinnedValue = value }
                : fill)];

        return new Outcome(pins, provenance, fills);
    }

    /// <summary>
    /// Takes a row for the pinned key: one already holding it, else the next row of the column not
    /// already holding a pinned value. Returns null when every row is taken.
    /// </summary>
    private static int? TakeRow(GenerationBuffers buffers, int columnIndex, string rendered, object parentValue, Dictionary<int, int> nextRowByColumn)
    {
        // A first pass looks for an existing match anywhere in the column before taking a fresh
        // row.
        object?[] cells = buffers.Cells[columnIndex];
        for (int row = 0; row < cells.Length; row++)
        {
            // A pinned cell is matched by value, an unpinned one by its rendering.
            if (buffers.BranchBound[columnIndex][row]
                    ? Equals(cells[row], parentValue)
                    : string.Equals(ValueStringifier.Stringify(cells[row]), rendered, StringComparison.Ordinal))
            {
                return row;
            }
        }

        int next = nextRowByColumn.GetValueOrDefault(columnIndex);
        // Skips rows already branch-bound, whether by this pinner or earlier.
        for (; next < cells.Length && buffers.BranchBound[columnIndex][next]; next++)
        {
        }

        if (next >= cells.Length)
        {
            return null;
        }

        // Advancing the cursor keeps this row from being handed out again before its cell is
        // written.
        nextRowByColumn[columnIndex] = next + 1;
        return next;
    }

    private static string ParentLacksFillKeyWarning(string table, ColumnState column, BranchColumnPlan pin, string value, string parentTable) =>
        $"Predicate fill for branch '{pin.BranchId}' pins foreign-key column {table}.{column.Name} = '{value}', but " +
        $"parent {parentTable} holds no such key, so the value would dangle and was not pinned; add it to the " +
        $"parent key column's must_include. No positive coverage for this gate.";

    private static string NoRowLeftFillWarning(string table, ColumnState column, BranchColumnPlan pin, string value) =>
        $"Predicate fill for branch '{pin.BranchId}' pins foreign-key column {table}.{column.Name} = '{value}', but {NoRowLeft}, so it was not pinned. No positive coverage for this gate.";

    private static string CompositeFillWarning(string table, ColumnState column, BranchColumnPlan pin) =>
        $"Predicate fill for branch '{pin.BranchId}' pins {table}.{column.Name}, which is {NotRePointableAlone}; " +
        $"that cell cannot be re-pointed alone, so it was not pinned. No positive coverage for this gate.";

    internal sealed record Outcome(IReadOnlyList<BoundaryPin> Pins, IReadOnlyList<RowBranchProvenance> Provenance, IReadOnlyList<PlacedFill> Fills);
}
