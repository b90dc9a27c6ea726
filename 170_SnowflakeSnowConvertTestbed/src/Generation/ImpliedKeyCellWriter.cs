using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Writes per-FK values into an implied key's referrer cells: for an anchor row from the values drawn with it, for a
/// missing row from each key's own parent.
/// </summary>
internal sealed class ImpliedKeyCellWriter
{
    private readonly FkBinding _binding;
    private readonly IReadOnlyList<bool> _requiresNonNull;
    private readonly ForeignKeyPlan? _fkPlan;
    private readonly ForeignKeyCells _cells;
    private readonly bool[] _nulled;

    public ImpliedKeyCellWriter(
        FkBinding binding,
        IReadOnlyList<bool> requiresNonNull,
        ForeignKeyPlan? fkPlan,
        ForeignKeyCells cells)
    {
        _binding = binding;
        _requiresNonNull = requiresNonNull;
        _fkPlan = fkPlan;
        _cells = cells;
        _nulled = new bool[binding.ImpliedKeys.Count];
    }

    /// <summary>
    /// Rolls which of this FK's follower columns are nulled for the whole batch, so each column stays coherent across
    /// its anchor rows and its missing rows. A column the module relies on non-null is never nulled.
    /// </summary>
    public void RollNulls(Random rng)
    {
        for (var k = 0; k < _nulled.Length; k++)
        {
            var fk = _binding.ImpliedKeys[k];
            // The roll is made once per batch per follower. A column the module needs to be
            // non-null is never nulled, whatever its NullFraction.
            _nulled[k] = fk.Nullable && rng.NextDouble() < fk.NullFraction && !_requiresNonNull[k];
        }
    }

    /// <summary>
    /// Writes every implied-key follower the drawn anchor row carries the value for — they bind to the parent the
    /// anchor chose, never a draw of their own. A follower without a drawn value is nulled if it may be, else drawn
    /// from its own parent.
    /// </summary>
    public void WriteFromAnchorRow(int row, IReadOnlyList<object?> drawn, Random rng)
    {
        for (var k = 0; k < _nulled.Length; k++)
        {
            // Followers without a cell slot in this table are skipped, and only the first child
            // column is written.
            if (!_cells.IndexByName.TryGetValue(_binding.ImpliedKeys[k].ChildColumns[0], out var column))
            {
                continue;
            }

            if (_nulled[k])
            {
                _cells.Cells[column][row] = null;
                continue;
            }

            // The drawn values hold the anchor columns first and then one value per implied key,
            // in the same order as ImpliedKeys.
            var value = drawn[_binding.AnchorColumnCount + k];
            if (value is not null)
            {
                _cells.Cells[column][row] = value;
                // The cell is marked as FK-bound, so its value is tied to the parent the anchor
                // chose.
                _cells.FkBound[column][row] = true;
                continue;
            }
            if (MayBeNull(k))
            {
                _cells.Cells[column][row] = null;
                continue;
            }

            // The follower here may not be null and has no drawn value, so it falls back to an
            // independent draw from its own parent.
            DrawOneFromOwnParent(k, column, row, rng);
        }
    }

    /// <summary>
    /// Writes every implied-key follower a missing row carries, drawing each from its own parent: the anchor is not among
    /// the missing's parents, so each such follower stays independent of the parent the missing draws.
    /// </summary>
    public void DrawFromOwnParents(int row, Random rng)
    {
        for (var k = 0; k < _nulled.Length; k++)
        {
            if (!_cells.IndexByName.TryGetValue(_binding.ImpliedKeys[k].ChildColumns[0], out var column))
            {
                continue;
            }

            if (_nulled[k])
            {
                _cells.Cells[column][row] = null;
                continue;
            }

            DrawOneFromOwnParent(k, column, row, rng);
        }
    }

    /// <summary>
    /// Writes one follower cell bound to its own parent — or, when the draw yields no value, <c>NULL</c> if the
    /// column may be null.
    /// </summary>
    private void DrawOneFromOwnParent(int k, int column, int row, Random rng)
    {
        // This is reached only from paths where the writer holds follower keys. With a null plan,
        // this dereference throws.
        var draw = _fkPlan!.Draw(_binding.ImpliedKeys[k], rng, null);
        if (draw.Status == FkDrawStatus.Drawn)
        {
            _cells.Cells[column][row] = draw.Values[0];
            _cells.FkBound[column][row] = true;
        }
        else if (MayBeNull(k))
        {
            _cells.Cells[column][row] = null;
        }
    }

    private bool MayBeNull(int k) => _binding.ImpliedKeys[k].Nullable && !_requiresNonNull[k];
}
