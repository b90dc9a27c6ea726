using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Gathers rows the whole <c>WHERE</c> clause admits into one <c>GROUP BY</c> group. It either finds admitted rows
/// that already agree on every grouping column, or writes an anchor row's values over other admitted rows. A computed
/// grouping column is handled through the columns it reads.
/// </summary>
/// <remarks>
/// This needs the column index and the filter recheck, which is why it holds the table state and a <see cref="RowPredicateEvaluator"/>
/// rather than being a function of the cells alone.
/// </remarks>
internal sealed class GroupCountWitness
{
    private readonly TestbedTableState _table;
    private readonly ColumnDomain _domain;
    private readonly RowPredicateEvaluator _evaluator;
    private readonly int _rowCount;
    private readonly Func<string, bool> _isDrawnFrom;

    public GroupCountWitness(TestbedTableState table, ColumnDomain domain, RowPredicateEvaluator evaluator, int rowCount, Func<string, bool> isDrawnFrom)
    {
        _table = table;
        _domain = domain;
        _evaluator = evaluator;
        _rowCount = rowCount;
        _isDrawnFrom = isDrawnFrom;
    }

    /// <summary>
    /// Resolves every grouping key to table columns, or to nothing with the reason. The column indexes whose values
    /// define the key, not the grouping expression's own — a computed key agrees exactly when its inputs do.
    /// </summary>
    public IReadOnlyList<int>? KeyColumns(IReadOnlyList<string> groupBy, out string? obstacle)
    {
        obstacle = null;
        var indexes = new List<int>();
        foreach (var key in groupBy)
        {
            var inputs = Inputs(key);
            if (inputs is null)
            {
                obstacle = $"grouping column '{key}' is neither a column of the table nor computed from its columns";
                return null;
            }

            // The grouping name itself is checked too, because a computed key can be drawn from
            // even when its inputs are not.
            if (_isDrawnFrom(key))
            {
                obstacle = $"other tables draw their keys from '{key}', so its rows cannot share a value";
                return null;
            }

            // An input that two keys share is checked and added only once, so the list holds each
            // column index at most once.
            foreach (var input in inputs.Where(i => !indexes.Contains(i)))
            {
                if (_domain.IsProtected(input))
                {
                    obstacle = $"'{_domain.Columns[input].Name}' is a key or foreign key column, so its rows cannot share a value";
                    return null;
                }

                if (_isDrawnFrom(_domain.Columns[input].Name))
                {
                    obstacle = $"other tables draw their keys from '{_domain.Columns[input].Name}', so its rows cannot share a value";
                    return null;
                }

                indexes.Add(input);
            }
        }

        return indexes;
    }

    /// <summary>
    /// How many admitted rows share one group, up to <paramref name="need"/>: <paramref name="need"/> rows already
    /// agreeing on every grouping column are reported straight away, and only short of that does it write an anchor
    /// row's key values over other matching rows, keeping only those the filter still admits. Rows with a pinned key
    /// cell are left alone.
    /// </summary>
    public int Share(ExprState filter, IReadOnlyList<int> keyColumns, object[][] cells, Func<int, int, bool> isPinned, int need)
    {
        // Rows that already agree are reported without writing any cell, so the planting below
        // runs only when no group of size need exists yet.
        if (Witness(filter, keyColumns, cells, need) is not null)
        {
            return need;
        }

        var matching = MatchingRows(filter, cells);
        if (matching.Count == 0)
        {
            return 0;
        }

        // Prefer an anchor whose key cells are all non-null, so that the planted values are real
        // values; when every matching row has a null key, the first matching row is used.
        var anchor = matching.FirstOrDefault(row => keyColumns.All(column => cells[column][row] is not null), matching[0]);
        // The anchor itself counts as the first member of the group.
        var count = 1;
        foreach (var row in matching.Where(row => row != anchor))
        {
            if (count >= need)
            {
                break;
            }

            if (keyColumns.Any(column => isPinned(column, row)))
            {
                continue;
            }

            // The key values are saved before planting so that a row the filter rejects afterwards
            // can be put back unchanged.
            var original = keyColumns.Select(column => cells[column][row]).ToArray();
            foreach (var column in keyColumns)
            {
                cells[column][row] = cells[column][anchor];
            }

            // Planting can change what the filter sees, because the key columns may be read by the
            // WHERE clause, so the row is checked again after the write.
            if (Matches(filter, cells, row))
            {
                count++;
            }
            else
            {
                // The row is restored so that no rejected row keeps a half-planted group value.
                for (var i = 0; i < keyColumns.Count; i++)
                {
                    cells[keyColumns[i]][row] = original[i];
                }
            }
        }

        return count;
    }

    /// <summary>
    /// The members of one <paramref name="need"/>-row group, when some <paramref name="need"/> admitted rows already
    /// agree on every key — found rather than planted, so no cell is written.
    /// </summary>
    public IReadOnlyList<int>? Witness(ExprState filter, IReadOnlyList<int> keyColumns, object[][] cells, int need)
    {
        var groups = new Dictionary<string, List<int>>(StringComparer.Ordinal);
        foreach (var row in MatchingRows(filter, cells))
        {
            var key = string.Join(
                '\u001F',
                keyColumns.Select(column => ValueStringifier.Stringify(cells[column][row]) ?? "\0"));
            if (!groups.TryGetValue(key, out var rows))
            {
                rows = new List<int>();
                groups[key] = rows;
            }

            rows.Add(row);
            // The first group to reach need is returned, so the rows come in row order and the
            // list can hold no more than need rows.
            if (rows.Count >= need)
            {
                return rows;
            }
        }

        return null;
    }

    /// <summary>
    /// The table column indexes a grouping expression reads: itself when it names one, else — for a computed column —
    /// the columns its body reads. The columns are needed, and not the expression: two rows agree on <c>d.a = q.x</c>
    /// only by agreeing on both <c>a</c> and <c>x</c>.
    /// </summary>
    private IReadOnlyList<int>? Inputs(string column)
    {
        if (_domain.TryIndex(column, out var direct))
        {
            return new[] { direct };
        }

        var bare = IdentifierNormalizer.StripPart(column);
        var computed = _table.ComputedColumns.FirstOrDefault(
            c => string.Equals(IdentifierNormalizer.StripPart(c.Name), bare, StringComparison.OrdinalIgnoreCase));
        // InputsOf is preferred; ComputedInputs is used only when InputsOf yields no names.
        var names = computed is null
            ? Array.Empty<string>()
            : ComputedColumnValues.InputsOf(computed) is { Count: > 0 } inputs
                ? inputs
                : computed.ComputedInputs ?? Array.Empty<string>();

        var indexes = new List<int>(names.Count);
        foreach (var name in names)
        {
            // A computed column that reads any name outside the table makes the whole key
            // unresolvable, not partly resolvable.
            if (!_domain.TryIndex(name, out var index))
            {
                return null;
            }

            indexes.Add(index);
        }

        // A computed column that reads no columns counts as unresolvable.
        return indexes.Count > 0 ? indexes : null;
    }

    /// <summary>The rows the filter admits, in order. Every grouping is computed over these.</summary>
    private List<int> MatchingRows(ExprState filter, object[][] cells) =>
        Enumerable.Range(0, _rowCount).Where(row => Matches(filter, cells, row)).ToList();

    /// <summary>
    /// Whether a row reaches <see cref="PredicateResult.Satisfied"/> — the <c>WHERE</c> clause's keep verdict. No
    /// filter admits every row; anything that is not <c>Satisfied</c> keeps nothing, so this is the gate every member
    /// of a group must clear.
    /// </summary>
    private bool Matches(ExprState filter, object[][] cells, int row) =>
        filter is null || _evaluator.Evaluate(filter, cells, row) == PredicateResult.Satisfied;
}
