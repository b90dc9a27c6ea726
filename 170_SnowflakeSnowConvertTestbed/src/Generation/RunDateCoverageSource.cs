using System.Globalization;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Guarantees the run-date rows that a query's calendar lookup reads. Each column that a run-date
/// predicate keys on is pinned to the run date and to the days around it, nearest first. The plan credits
/// the satisfying arm of <c>column = 'run date'</c> under the branch id "{table}#run_date". Columns that
/// cannot hold the run date, and keyed rows whose other columns have no derivation, are reported as
/// warnings.
/// </summary>
internal sealed class RunDateCoverageSource
{
    /// <summary>The suffix of the branch ids this source generates: "{table}#run_date".</summary>
    private const string ProvenanceSuffix = "#run_date";

    /// <summary>The format a day is rendered in.</summary>
    private const string IsoDate = "yyyy-MM-dd";

    /// <summary>How far the pinned window reaches before and after the run date.</summary>
    private const int DaysBefore = 7;

    private const int DaysAfter = 30;

    private readonly DateOnly? _runDate;

    /// <summary>The run-date keyed columns of each table, decided once per state.</summary>
    private readonly RunDateKeyedColumns _keyed;

    public RunDateCoverageSource(TestbedState state, DateOnly? runDate)
    {
        _runDate = runDate;
        _keyed = new RunDateKeyedColumns(state);
    }

    /// <summary>Whether any declared predicate reads the job's run date.</summary>
    public static bool ReadsRunDate(TestbedState state)
        => state.GetObjects().OfType<ITestbedConstraintSource>()
            .Any(source => source.Predicates.Any(
                predicate => predicate.IsRunDate || predicate.IsLatestRunDate));

    /// <summary>
    /// One plan per run-date keyed column of this table, with the warnings the case surfaces. A table
    /// nothing keys on, or one without rows, contributes nothing.
    /// </summary>
    public (IReadOnlyList<BranchColumnPlan> Plans, IReadOnlyList<string> Warnings) ForTable(
        TestbedTableState table, int rowCount, int baseSeed)
    {
        // With no run date given, or a table with no rows, there is nothing to pin.
        if (_runDate is not { } runDate || rowCount <= 0)
        {
            return ([], []);
        }

        var keyed = _keyed.Of(table.Object);
        if (keyed is null || keyed.Count == 0)
        {
            return ([], []);
        }

        List<BranchColumnPlan> plans = [];
        List<string> warnings = [];
        foreach (var columnKey in keyed)
        {
            // Each keyed column is planned separately, so one column that cannot hold the run date
            // does not stop the others.
            var (plan, warning) = PlanColumn(table, columnKey, rowCount, baseSeed, runDate);
            if (plan is not null)
            {
                plans.Add(plan);
            }

            if (warning is not null)
            {
                warnings.Add(warning);
            }
        }

        // Once a keyed column is planned, report the row's columns whose values are drawn without a derivation.
        if (plans.Count > 0)
        {
            string? refusal = DrawnColumnsWarning(table, runDate);
            if (refusal is not null)
            {
                warnings.Add(refusal);
            }
        }

        return (plans, warnings);
    }

    private string? DrawnColumnsWarning(TestbedTableState table, DateOnly runDate)
    {
        var drawn = _keyed.DrawnColumnsOf(table);
        if (drawn.Count == 0)
        {
            return null;
        }

        var keys = string.Join(", ", _keyed.KeyColumnsOf(table).Select(column => column.Name));
        var names = string.Join(", ", drawn.Select(index => table.Columns[index].Name));
        return table.Object + ": on the run date's row (" + Iso(runDate) + "), which a lookup reads by " + keys + ", " + names + " have no " +
            "derivation, so their values are drawn and may disagree with the run date; answer their calendar_column rows with a derivation.";
    }

    private static (BranchColumnPlan? Plan, string? Warning) PlanColumn(
        TestbedTableState table,
        string columnKey,
        int rowCount,
        int baseSeed,
        DateOnly runDate)
    {
        int index = IndexOf(table, columnKey);
        if (index < 0)
        {
            // A column the table does not declare is reported instead of indexed.
            return (null, table.Object + ": a mined run-date lookup keys on column '" + columnKey +
                "', which this table does not declare; no run-date row was emitted.");
        }

        var column = table.Columns[index];

        // The column's own demand, seeded per column, decides which days it can hold.
        var seed = Seeding.SeedFor(baseSeed, table.Object, column.Name + ProvenanceSuffix);
        var demand = ColumnDemandBuilder.Build(table, column, rowCount, seed);

        var days = WindowDays(demand, runDate);
        // The window is only useful if the run date itself fits; neighbouring days alone would
        // never satisfy the lookup.
        if (!days.Any(day => day.Satisfies))
        {
            return (null, table.Object + "." + column.Name + ": a mined run-date lookup keys on this column, but it cannot hold " +
                "the run date " + Iso(runDate) + " (a " + demand.Kind + " column, or outside its domain); no run-date row was emitted.");
        }

        return (RunDatePlan(table, index, column, runDate, days), null);
    }

    /// <summary>
    /// The days of the window that the column can hold, nearest the run date first; only the run date
    /// itself satisfies the lookup.
    /// </summary>
    private static List<BranchBoundaryValue> WindowDays(
        ValueDemand demand, DateOnly runDate)
    {
        List<BranchBoundaryValue> days = [];

        // Days the column cannot hold are skipped, not replaced, so a narrow domain gives a
        // shorter list with the run date still first.
        foreach (var day in WindowNearestFirst(runDate))
        {
            var value = PinnableValue(demand, Iso(day));
            if (value is not null)
            {
                days.Add(new(value, Satisfies: day == runDate));
            }
        }

        return days;
    }

    /// <summary>
    /// The plan that pins the column to the window's days, crediting the satisfying arm of
    /// "column = 'run date'" under the branch id "{table}#run_date".
    /// </summary>
    private static BranchColumnPlan RunDatePlan(
        TestbedTableState table, int columnIndex, ColumnState column, DateOnly runDate,
        IReadOnlyList<BranchBoundaryValue> days)
    {
        return new(
            columnIndex, table.Object + ProvenanceSuffix,
            column.Name + " = '" + Iso(runDate) + "'",
            days, FractionDemand: null, BranchArm.Satisfying, CreditMechanism.LiteralInversion);
    }

    private static string Iso(DateOnly day) => day.ToString(IsoDate, CultureInfo.InvariantCulture);

    /// <summary>
    /// Every day worth pinning, priority-ordered: the run date first, then its neighbours alternating
    /// forward and back, up to DaysAfter forward and DaysBefore back.
    /// </summary>
    private static IEnumerable<DateOnly> WindowNearestFirst(DateOnly runDate)
    {
        // Example with 7 back and 30 forward: run date, +1, −1, +2, −2, …, +7, −7, then +8 up to
        // +30 only forward, 38 days in all.
        for (int distance = 0; distance <= Math.Max(DaysBefore, DaysAfter); distance++)
        {
            if (distance <= DaysAfter)
            {
                yield return runDate.AddDays(distance);
            }

            if (distance > 0 && distance <= DaysBefore)
            {
                yield return runDate.AddDays(-distance);
            }
        }
    }

    /// <summary>
    /// Reads a value as a day: a DateOnly as it is, a DateTime's date, or a text parsed as a date in the
    /// invariant culture; null otherwise.
    /// </summary>
    public static DateOnly? DayOf(object? value)
        => value switch
        {
            DateOnly day => day,
            DateTime day => DateOnly.FromDateTime(day),
            string text when DateOnly.TryParse(
                text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) => day,
            _ => null,
        };

    /// <summary>True for a branch id this source generated ("{table}#run_date").</summary>
    public static bool IsRunDateBranch(string branchId)
        => branchId.EndsWith(ProvenanceSuffix, StringComparison.Ordinal);

    /// <summary>
    /// The column's value for a literal: the literal parsed as the column's kind, when it fits the
    /// column's width budget and the column's demand admits it as an equality witness; null otherwise.
    /// </summary>
    public static object? HeldValue(ValueDemand demand, string literal)
    {
        int? budget = ColumnDemandBuilder.WidthBudget(demand);
        // A literal longer than the column's width budget could not be stored, so it is refused
        // before parsing.
        if (budget is { } width && literal.Length > width)
        {
            return null;
        }

        if (ValueKindExtensions.TryParse(demand.Kind, literal, out var value)
            && BranchAtomBinder.NarrowDemand(demand, "=", [literal], []) is not null)
        {
            return value;
        }

        return null;
    }

    private static object? PinnableValue(ValueDemand demand, string day)
    {
        // Only date-like columns can be pinned; a text column holding dates gives no value here
        // and so no plan.
        if (demand.Kind is ValueKind.Date or ValueKind.DateTime)
        {
            return HeldValue(demand, day);
        }

        return null;
    }

    private static int IndexOf(TestbedTableState table, string columnKey)
    {
        for (int index = 0; index < table.Columns.Count; index++)
        {
            // columnKey must already be in normalized form, since only the column names are
            // normalized before comparing.
            if (IdentifierNormalizer.NormalizeForComparison(table.Columns[index].Name) == columnKey)
            {
                return index;
            }
        }

        return -1;
    }
}
