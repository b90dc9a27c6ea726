using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Carries a predicate fill's <see cref="FillCompanion"/>s to the rows the fill's
/// gate-path rows were written into, so those rows satisfy the fill's whole gate.
/// </summary>
internal sealed class FillCompanionWriter
{
    private readonly TestbedTableState _table;

    /// <summary>
    /// Pins a foreign-key-bound companion column to a parent key the model keeps.
    /// </summary>
    private readonly ParentKeyLookup _parentKeys;

    public FillCompanionWriter(TestbedTableState table, ParentKeyLookup parentKeys)
    {
        _table = table;
        _parentKeys = parentKeys;
    }

    /// <summary>
    /// Writes every placed fill's companions into the cells of the row its pin placed it on,
    /// marking each written cell as branch-bound. A companion whose column is foreign-key
    /// bound is pinned to a parent key, and dropped with a warning when none can be found;
    /// one whose cell is already branch-bound to a different value is dropped with a warning.
    /// </summary>
    public void Write(
        IReadOnlyList<PlacedFill> fills,
        IReadOnlyList<BoundaryPin> boundaryPins,
        GenerationBuffers buffers,
        List<string> warnings)
    {
        // Each placed fill is paired with its boundary pin, whose Row is the row the companions go
        // into.
        foreach (var (fill, boundaryPin) in PlacedFillPins.Pair(fills, boundaryPins))
        {
            foreach (var companion in fill.Companions)
            {
                var column = _table.Columns[companion.ColumnIndex];
                // Null here means a foreign-key-bound column could not be pinned; a companion
                // whose own value is null on a plain column is also treated as unplaceable.
                var stamped = CompanionValue(companion, column, buffers.FkColumn);
                if (stamped is null)
                {
                    warnings.Add(UnplacedCompanionWarning(fill, column, companion));
                    continue;
                }

                var existing = buffers.Cells[companion.ColumnIndex][boundaryPin.Row];
                // Only a cell already branch-bound to a different value is a conflict; an unbound
                // cell is overwritten, and an equal bound value is rewritten harmlessly.
                if (buffers.BranchBound[companion.ColumnIndex][boundaryPin.Row]
                    && !Equals(existing, stamped))
                {
                    warnings.Add(ConflictingCompanionWarning(
                        fill, column, companion, boundaryPin.Row));
                    continue;
                }

                buffers.Cells[companion.ColumnIndex][boundaryPin.Row] = stamped;
                // Marking the cell branch-bound makes a later fill with a different value on this
                // cell get dropped rather than overwrite it.
                buffers.BranchBound[companion.ColumnIndex][boundaryPin.Row] = true;
            }
        }
    }

    /// <summary>
    /// Returns the value to stamp for a companion: the companion's own value for a column
    /// that is not foreign-key bound, otherwise the parent value the lookup pins it to, or
    /// null when it cannot be pinned.
    /// </summary>
    private object? CompanionValue(FillCompanion companion, ColumnState column, bool[] fkColumn)
    {
        if (!fkColumn[companion.ColumnIndex])
        {
            return companion.Value;
        }

        var binding = _parentKeys.PinnableBinding(column);
        if (binding is null || !_parentKeys.TryParentValue(
                binding, ValueStringifier.Stringify(companion.Value) ?? string.Empty, out var value))
        {
            return null;
        }

        return value;
    }

    private string UnplacedCompanionWarning(
        PlacedFill fill, ColumnState column, FillCompanion companion) =>
        $"Predicate fill '{fill.Fill.FillId}' for branch '{fill.Fill.BranchId}': its parameters make " +
        $"{_table.Object}.{column.Name} = '{ValueStringifier.Stringify(companion.Value)}', but that column is " +
        "foreign-key bound and could not be pinned to a parent key, so the fill's row does not satisfy the whole gate.";

    private string ConflictingCompanionWarning(
        PlacedFill fill, ColumnState column, FillCompanion companion, int row) =>
        $"Predicate fill '{fill.Fill.FillId}' for branch '{fill.Fill.BranchId}': its parameters make " +
        $"{_table.Object}.{column.Name} = '{ValueStringifier.Stringify(companion.Value)}', but row {row + 1} " +
        "already pins that cell for another branch, so the fill's row does not satisfy the whole gate.";
}
