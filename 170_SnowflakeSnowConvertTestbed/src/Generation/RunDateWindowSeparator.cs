using System.Globalization;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Moves drawn rows off the days pinned by run-date boundary branches onto a
/// neighbouring day that the column's demand holds, so the pinned rows stay the
/// only rows on those days.
/// </summary>
/// <remarks>
/// Only run-date branches on non-key columns are handled. A replacement day is
/// accepted only when the row still passes the table CHECKs, keeps its temporal
/// alignments and does not compete with the latest-run witness.
/// </remarks>
internal sealed class RunDateWindowSeparator
{
    private const string IsoDate = "yyyy-MM-dd";

    private LatestRunWitness? _latestRuns;

    private readonly LikeSyntax _likeSyntax;

    public RunDateWindowSeparator(
        LikeSyntax? likeSyntax = null,
        LatestRunWitness? latestRuns = null)
    {
        this._latestRuns = latestRuns;
        _likeSyntax = likeSyntax ?? LikeSyntax.Standard;
    }

    /// <summary>
    /// Rewrites the drawn cells in place. Rows on a pinned day for which no
    /// neighbouring day can be used are left alone, counted and reported as a
    /// warning.
    /// </summary>
    public void Separate(
        TestbedTableState table,
        int rowCount,
        IReadOnlyList<BoundaryPin> pins,
        GenerationBuffers buffers,
        bool[] keyColumn,
        List<string> warnings)
    {
        // Key columns are left to the ordinary emitters.
        IEnumerable<IGrouping<int, BoundaryPin>> columns = pins
            .Where(pin => RunDateCoverageSource.IsRunDateBranch(pin.Credit.BranchId)
                          && !keyColumn[pin.ColumnIndex])
            .GroupBy(pin => pin.ColumnIndex)
            .OrderBy(group => group.Key);

        foreach (IGrouping<int, BoundaryPin> group in columns)
        {
            HashSet<DateOnly> pinnedDays = [];
            foreach (DateOnly day in group
                .Select(pin => buffers.Cells[pin.ColumnIndex][pin.Row])
                .OfType<object>()
                .Select(RunDateCoverageSource.DayOf)
                .OfType<DateOnly>())
            {
                pinnedDays.Add(day);
            }

            // A group whose pinned cells are null or yield no day has nothing to separate.
            if (pinnedDays.Count == 0)
            {
                continue;
            }

            // Columns are handled in ascending index order, so warnings come out in a stable
            // order.
            int stranded = SeparateColumn(table, rowCount, group.Key, pinnedDays, buffers);
            if (stranded > 0)
            {
                var column = table.Columns[group.Key];
                warnings.Add(
                    $"{table.Object}.{column.Name}: {stranded} drawn rows fall on a pinned run-date window day and the column "
                    + "has no alternative day satisfying its domain, table CHECKs, temporal alignments and latest-run gates, so the lookup can read more than one row.");
            }
        }
    }

    private int SeparateColumn(
        TestbedTableState table,
        int rowCount,
        int column,
        HashSet<DateOnly> pinnedDays,
        GenerationBuffers buffers)
    {
        // The pinned days span from earliest to latest inclusive, so pins on days 100 and 102 give
        // a span of 3 and candidate neighbours lie wholly outside that window.
        int halfSpan = pinnedDays.Max(day => day.DayNumber) - pinnedDays.Min(day => day.DayNumber) + 1;
        ValueDemand demand = ColumnDemandBuilder.Build(table, table.Columns[column], rowCount, table.Seed);
        var indexByName = table.ColumnIndexByName();
        var rowPredicates = new RowPredicateEvaluator(table.Columns, indexByName, _likeSyntax);
        int stranded = 0;

        for (int row = 0; row < rowCount; row++)
        {
            object? cell = buffers.Cells[column][row];
            // Rows bound by a branch or a foreign key keep their drawn value, and null cells sit
            // on no day, so none of these are moved.
            if (buffers.BranchBound[column][row] || buffers.FkBound[column][row] || cell is null)
            {
                continue;
            }

            DateOnly? day = RunDateCoverageSource.DayOf(cell);
            if (day is not { } pinned || !pinnedDays.Contains(pinned))
            {
                continue;
            }

            // The first try is one span earlier; the fallback at offset plus twice the span is one
            // span later. With span 3 and a row on day 101, days 98 then 104 are tried.
            int offset = pinned.DayNumber - halfSpan;
            object? replacement = TryHold(row, offset) ?? TryHold(row, offset + (2 * halfSpan));
            if (replacement is null)
            {
                stranded++;
                continue;
            }

            // Only the rewritten row changes; rows already moved earlier in the loop stay in the
            // buffer and are seen by later legality checks.
            buffers.Cells[column][row] = replacement;
        }

        return stranded;

        // Tries one neighbour day: it must be held in the demand and legal in place.
        object? TryHold(int row, int dayNumber)
        {
            object? candidate = Held(demand, dayNumber);
            if (candidate is null)
            {
                return null;
            }

            // Legality is judged with the candidate written into the row, then
            // the original cell is restored.
            object current = buffers.Cells[column][row];
            buffers.Cells[column][row] = candidate;
            bool withinChecks = table.TableChecks.Any(check
                => check.Root is { } root
                   && rowPredicates.Evaluate(root, buffers.Cells, row) == PredicateResult.Violated);
            bool inverts = TemporalAlignmentEnforcer.HasInvertedPair(
                table, indexByName, buffers.Cells, column, row);
            bool competes = _latestRuns?.WouldCompeteWithWitness(table, column, buffers.Cells, row) ?? false;
            // The original value is put back before returning on every path, so a rejected
            // candidate never stays in the buffer.
            buffers.Cells[column][row] = current;
            // Any violated CHECK, inverted temporal pair or competing witness rejects the day.
            return withinChecks || inverts || competes ? null : candidate;
        }
    }

    /// <summary>
    /// The demand's held value for the day, or null when the day is out of
    /// range or not held.
    /// </summary>
    private static object? Held(ValueDemand demand, int dayNumber)
    {
        // DateOnly.FromDayNumber throws outside this range, so a neighbour beyond the calendar
        // counts as not held.
        if (dayNumber < DateOnly.MinValue.DayNumber || dayNumber > DateOnly.MaxValue.DayNumber)
        {
            return null;
        }

        return RunDateCoverageSource.HeldValue(
            demand, DateOnly.FromDayNumber(dayNumber).ToString(IsoDate, CultureInfo.InvariantCulture));
    }
}
