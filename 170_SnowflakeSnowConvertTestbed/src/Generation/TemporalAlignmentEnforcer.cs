using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Runs after every cell of a table has been drawn and before the INSERTs are written, and orders the two columns of every
/// <see cref="TemporalAlignmentState"/>.
///
/// <para>
/// The author declares these pairs on purpose: <c>fechaInicio &lt;= fechaFin</c> between two table columns. It is not a rule we inferred
/// from DML; the person who designed the schema could not write it down any other way, because a CHECK on a column can only talk about
/// that column. So it is not nice-to-have polish on the data. It is part of what the table is.
/// </para>
///
/// <para>
/// <b>It is stronger than the range declarations.</b> Each side of an alignment already gets a declared range; that narrows what a value
/// can be, but it cannot say "no earlier than the OTHER column this row".
/// </para>
///
/// <para>
/// It orders the two cells of every row where both columns were ordinarily drawn, swapping them only while the swap keeps each value
/// inside the range its own column declared. A row that cannot be ordered without pushing a value off its declared range is left in
/// whatever order it was drawn, and counted in a warning: that is the constraint losing to the range, not the constraint being
/// dropped silently.
/// </para>
/// </summary>
internal static class TemporalAlignmentEnforcer
{
    /// <summary>
    /// True when this row's cell in the given column is the later-drawn side of a same-kind aligned
    /// pair whose end is strictly before its start; only the first matching alignment is needed, so
    /// it returns on the first inversion found.
    /// </summary>
    internal static bool HasInvertedPair(
        TestbedTableState table,
        IReadOnlyDictionary<string, int> indexByName,
        object[][] cells,
        int column,
        int row)
    {
        // A non-temporal column can never be part of an orderable pair, so classifying it once
        // lets every alignment be skipped cheaply.
        var kind = ColumnDemandBuilder.Classify(table.Columns[column]);
        if (!IsTemporal(kind) || table.TemporalAlignments.Count == 0)
        {
            return false;
        }

        foreach (var alignment in table.TemporalAlignments)
        {
            // Pairs naming an unknown column, or the same column on both sides, are ignored here
            // exactly as TryResolvePair ignores them, so this check never reports a pair that
            // enforcement would not touch.
            if (!indexByName.TryGetValue(alignment.ColumnDeb, out var deb)
                || !indexByName.TryGetValue(alignment.ColumnFin, out var fin)
                || deb == fin)
            {
                continue;
            }

            if (deb != column && fin != column)
            {
                continue;
            }

            var other = deb == column ? fin : deb;
            // A mixed Date/DateTime pair is never ordered, so it cannot count as inverted.
            if (ColumnDemandBuilder.Classify(table.Columns[other]) != kind)
            {
                continue;
            }

            // A null or non-comparable cell on either side means the row has nothing to order.
            if (cells[deb][row] is not IComparable start || cells[fin][row] is not IComparable end)
            {
                continue;
            }

            // Equal values already satisfy start <= end; CompareTo across different runtime types
            // could throw, so those rows are skipped before comparing.
            if (start.GetType() != end.GetType() || end.CompareTo(start) >= 0)
            {
                continue;
            }

            return true;
        }

        return false;
    }

    /// <param name="cells">cells[column][row]; mutated in place for the pairs that could be ordered.</param>
    /// <param name="warnings">
    /// Collected with the other deterministic warnings rather than thrown: one row that cannot satisfy its constraint must not throw
    /// away the rest of a perfectly good scenario.
    /// </param>
    public static void Enforce(
        TestbedTableState table,
        object[][] cells,
        bool[][] fkBound,
        bool[][] branchBound,
        int rowCount,
        ICollection<string> warnings)
    {
        var alignments = table.TemporalAlignments;
        if (alignments.Count == 0)
        {
            return;
        }

        // The name-to-index map is built once and shared by every alignment of the table.
        var indexByName = table.ColumnIndexByName();
        var grid = new RowGrid(cells, fkBound, branchBound, rowCount);
        foreach (var alignment in alignments)
        {
            EnforceOne(alignment, table, indexByName, grid, warnings);
        }
    }

    private static void EnforceOne(
        TemporalAlignmentState alignment,
        TestbedTableState table,
        Dictionary<string, int> indexByName,
        RowGrid grid,
        ICollection<string> warnings)
    {
        // A null pair has either been skipped silently or already reported through warnings, so
        // nothing more is added here.
        var pair = TryResolvePair(alignment, table, indexByName, warnings);
        if (pair is null)
        {
            return;
        }

        var unordered = OrderRows(
            new PairColumns(
                grid.Cells[pair.Deb],
                grid.Cells[pair.Fin],
                grid.FkBound[pair.Deb],
                grid.BranchBound[pair.Deb],
                grid.FkBound[pair.Fin],
                grid.BranchBound[pair.Fin]),
            grid.RowCount,
            pair.DebBounds,
            pair.FinBounds);

        // One warning per alignment carries the count, for example "3/50 row(s)", rather than one
        // warning per row.
        if (unordered > 0)
        {
            warnings.Add(
                $"Temporal alignment '{alignment.ColumnDeb}' <= '{alignment.ColumnFin}' on '{table.Object}': {unordered}/" +
                $"{grid.RowCount} row(s) drew the end value before the start value and could not be " +
                "reordered without pushing a value outside its column's declared range; left as drawn.");
        }
    }

    /// <summary>
    /// Resolves and interprets a pair, and returns <c>null</c> when there is nothing enforceable to order.
    ///
    /// <para>
    /// A pair whose columns cannot be bound, or are not both temporal, is skipped without a warning. A pair that mixes kinds or declares
    /// a bound that is not valid for its kind is reported as a warning.
    /// </para>
    /// </summary>
    private static TemporalPair? TryResolvePair(
        TemporalAlignmentState alignment,
        TestbedTableState table,
        Dictionary<string, int> indexByName,
        ICollection<string> warnings)
    {
        var columns = table.Columns;
        // Unknown names or a pair naming the same column twice are silently skipped.
        if (!indexByName.TryGetValue(alignment.ColumnDeb, out var deb)
            || !indexByName.TryGetValue(alignment.ColumnFin, out var fin)
            || deb == fin)
        {
            return null;
        }

        var debKind = ColumnDemandBuilder.Classify(columns[deb]);
        var finKind = ColumnDemandBuilder.Classify(columns[fin]);
        if (!IsTemporal(debKind) || !IsTemporal(finKind))
        {
            return null;
        }

        // Date and DateTime cells are different runtime types and cannot be compared with each
        // other.
        if (debKind != finKind)
        {
            warnings.Add(MixedKindWarning(alignment, table.Object, debKind, finKind));
            return null;
        }

        // Both sides' bounds are resolved before any row is touched, so a bad bound on either
        // column leaves the whole pair as drawn.
        if (!TryTemporalBounds(columns[deb], debKind, out var debBounds, out var unparsed))
        {
            warnings.Add(UnparseableBoundWarning(alignment, table.Object, columns[deb].Name, unparsed));
            return null;
        }

        if (!TryTemporalBounds(columns[fin], finKind, out var finBounds, out unparsed))
        {
            warnings.Add(UnparseableBoundWarning(alignment, table.Object, columns[fin].Name, unparsed));
            return null;
        }

        return new TemporalPair(deb, fin, debBounds, finBounds);
    }

    private static bool IsTemporal(ValueKind kind) => kind is ValueKind.Date or ValueKind.DateTime;

    private static string MixedKindWarning(
        TemporalAlignmentState alignment,
        string tableObject,
        ValueKind debKind,
        ValueKind finKind) =>
        $"Temporal alignment '{alignment.ColumnDeb}' <= '{alignment.ColumnFin}' on '{tableObject}': the pair mixes " +
        $"a {debKind} and a {finKind} column, so its cells are different types and cannot be ordered; left as drawn.";

    private static string UnparseableBoundWarning(
        TemporalAlignmentState alignment,
        string tableObject,
        string columnName,
        string? unparsed) =>
        $"Temporal alignment '{alignment.ColumnDeb}' <= '{alignment.ColumnFin}' on '{tableObject}': column " +
        $"'{columnName}' declares a temporal bound that is not valid for its kind ('{unparsed}'), so the pair " +
        "was left unordered.";

    /// <summary>
    /// False only when the column declares a bound that is not a valid value of its own kind, which is what makes the pair unorderable.
    ///
    /// <para>
    /// A missing bound is not an error: that side stays <c>null</c>, and a column without a range yields both bounds <c>null</c>, so
    /// there is nothing to respect.
    /// </para>
    /// </summary>
    private static bool TryTemporalBounds(
        ColumnState column,
        ValueKind kind,
        out (IComparable? Low, IComparable? High) bounds,
        out string? unparsed)
    {
        // Every out parameter must be assigned before any return; default leaves both bounds null,
        // meaning unbounded.
        bounds = default;
        unparsed = null;

        var range = column.Range;
        if (range is null)
        {
            return true;
        }

        // The second TryBound reuses unparsed, so on failure it holds whichever raw bound failed
        // first, low before high.
        if (!TryBound(range.Low, kind, out var low, out unparsed)
            || !TryBound(range.High, kind, out var high, out unparsed))
        {
            return false;
        }

        bounds = (low, high);
        return true;
    }

    private static bool TryBound(string? raw, ValueKind kind, out IComparable? bound, out string? unparsed)
    {
        bound = null;
        unparsed = null;

        // Null or empty raw text means that side has no limit, not that it failed.
        if (string.IsNullOrEmpty(raw))
        {
            return true;
        }

        // A value that parses but is not IComparable is treated as unparseable, because it could
        // not be checked against cells.
        if (kind.TryParse(raw, out var value) && value is IComparable comparable)
        {
            bound = comparable;
            return true;
        }

        unparsed = raw;
        return false;
    }

    /// <summary>
    /// Bounds are inclusive on both ends; a null side places no limit, so a value equal to Low or
    /// High counts as within.
    /// </summary>
    private static bool Within(IComparable value, (IComparable? Low, IComparable? High) bounds) =>
        (bounds.Low is null || value.CompareTo(bounds.Low) >= 0)
        && (bounds.High is null || value.CompareTo(bounds.High) <= 0);

    /// <summary>
    /// Swaps the two cells wherever they are out of order and both sit inside the range their own column declared, and counts the rows
    /// it could not.
    ///
    /// <para>
    /// FK-bound and branch-bound cells are left alone: their value was not drawn for this column on its own.
    /// </para>
    /// </summary>
    private static int OrderRows(
        PairColumns pair,
        int rowCount,
        (IComparable? Low, IComparable? High) debBounds,
        (IComparable? Low, IComparable? High) finBounds)
    {
        var unorderable = 0;
        for (var row = 0; row < rowCount; row++)
        {
            // A bound cell on either side pins the whole row, since swapping would move a value
            // onto the other column.
            if (pair.DebFk[row] || pair.DebBranch[row] || pair.FinFk[row] || pair.FinBranch[row])
            {
                continue;
            }

            if (pair.DebCells[row] is not IComparable start || pair.FinCells[row] is not IComparable end)
            {
                continue;
            }

            // The type check protects CompareTo from comparing unlike values; ties are already
            // ordered.
            if (start.GetType() != end.GetType() || end.CompareTo(start) >= 0)
            {
                continue;
            }

            // After the swap, end lands in the start column and start lands in the end column, so
            // each must fit the column it is moving into. For example, with the start range capped
            // at 2020-12-31, a row holding start 2021-03-01 and end 2020-06-01 can be swapped, but
            // an end value of 2021-02-01 could not move into the start column.
            if (Within(end, debBounds) && Within(start, finBounds))
            {
                pair.DebCells[row] = end;
                pair.FinCells[row] = start;
            }
            else
            {
                // The row stays inverted and is counted toward the warning rather than clamped or
                // redrawn.
                unorderable++;
            }
        }

        return unorderable;
    }

    private sealed record RowGrid(
        object[][] Cells,
        bool[][] FkBound,
        bool[][] BranchBound,
        int RowCount);

    private sealed record TemporalPair(
        int Deb,
        int Fin,
        (IComparable? Low, IComparable? High) DebBounds,
        (IComparable? Low, IComparable? High) FinBounds);

    private readonly record struct PairColumns(
        object[] DebCells,
        object[] FinCells,
        bool[] DebFk,
        bool[] DebBranch,
        bool[] FinFk,
        bool[] FinBranch);
}
