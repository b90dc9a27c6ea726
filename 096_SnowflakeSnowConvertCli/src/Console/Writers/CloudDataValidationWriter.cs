/*
 * Renders cloud data validation jobs to a Spectre.Console terminal as a configuration summary, a
 * final results view, a one-off status snapshot and a live progress panel. WriteResults and
 * WriteStatus both read a CloudDataValidationState and, for finished runs with errors, take the
 * same path: ResolveFailedTables picks the Invalid, ExecutionError and Cancelled tables,
 * ToFailureRows turns each into a labelled row with a message, and the inherited
 * WriteFailureBreakdown prints them before WriteCompletionLine. Per-table Schema/Metrics/Rows
 * cells all go through ValidationCell, so the same outcome looks the same in every view.
 * BuildValidationProgressDisplay is static and returns a panel instead of writing to the console.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public class CloudDataValidationWriter : DataWorkflowWriterBase<
    CloudDataValidationOptions,
    CloudDataValidationState>
{
    /// <summary>
    /// Shared stem of both the success line and the "with errors" warning, so the two endings
    /// always begin with the same words.
    /// </summary>
    internal const string CompletedSuccessfullyMessage = "Data validation completed successfully";
    /// <summary>
    /// These three names serve both as column headers and as the labels GetFailedChecks returns, so
    /// headers and error text match.
    /// </summary>
    private const string SchemaCheck = "Schema";
    private const string MetricsCheck = "Metrics";
    private const string RowsCheck = "Rows";
    /// <summary>
    /// Shown in place of the raw workflow status whenever the state reports IsSkipped.
    /// </summary>
    private const string SkippedStatusLabel = "Skipped";

    public CloudDataValidationWriter(IAnsiConsole console, ConfigDisplayContext configDisplayContext)
    : base(console, configDisplayContext) { }

    public override string JobTitle => "Data Validation";

    protected override void BuildConfigRows(Table configTable, CloudDataValidationOptions options)
    {
        configTable.AddConfigRow("Source Platform", options.WorkflowConfiguration.SourcePlatform);
        configTable.AddConfigRow("Target Platform", options.WorkflowConfiguration.TargetPlatform);

        if (!string.IsNullOrEmpty(options.ComputePool))
        {
            configTable.AddConfigRow("Compute Pool", options.ComputePool);
        }

        // A null Tables array counts as zero, so the row still appears and shows "0".
        var tableCount = options.WorkflowConfiguration.Tables?.Length ?? 0;
        configTable.AddConfigRow("Tables", tableCount.ToString());
    }

    /// <summary>
    /// Unfinished states with no table data stop early at the "workflow created" notice; otherwise
    /// this prints a summary table, per-table details, a failure breakdown if the run finished with
    /// errors, and a closing line.
    /// </summary>
    public override void WriteResults(CloudDataValidationState result)
    {
        if (!HasResults(result))
        {
            WriteWorkflowCreated(
                "Data validation workflow created successfully!",
                "validate",
                result.WorkflowName
            );
            return;
        }

        this.Console.Header("Validation Results");
        this.Console.Spacing();

        var table = ConsoleFormatters
            .CreateTable()
            .AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Metric")).Width(20)
            )
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        table.AddConfigRow("Workflow", result.WorkflowName ?? "N/A");
        // Goes through DescribeStatus so that a skipped run reads "Skipped" rather than the
        // underlying workflow status.
        table.AddConfigRow("Status", DescribeStatus(result).Label);
        table.AddConfigRow("Total Tables", result.TotalTables.ToString());
        table.AddConfigRow("Validated", result.ValidatedTables.ToString());
        table.AddConfigRow("Failed", result.FailedTables.ToString());

        this.Console.Write(table);

        // Per-table details appear only when table states exist; totals alone still get the
        // summary table above.
        if (result.TableStates.Count > 0)
        {
            this.Console.Spacing();
            WriteTableDetails(result);
        }

        // The breakdown waits for IsFinished, because tables of a running workflow may still
        // change outcome.
        if (result.IsFinished && result.HasErrors)
        {
            this.Console.Spacing();
            var failedRows = ToFailureRows(ResolveFailedTables(result));
            WriteFailureBreakdown(failedRows, ValidationNextStepsCopy);
        }

        this.Console.Spacing();
        if (result.IsFinished)
        {
            WriteCompletionLine(result);
        }
    }

    // A state that is not finished and carries no tables has nothing worth
    // rendering beyond the "workflow created" notice.
    private static bool HasResults(CloudDataValidationState state) =>
        state.IsFinished || state.TotalTables > 0 || state.TableStates.Count > 0;

    /// <summary>
    /// Falls back to "Validating..." when no action is given and returns the text actually printed.
    /// </summary>
    public override string WriteProgressStatus(string currentAction)
    {
        var action = currentAction ?? "Validating...";
        this.Console.InfoLine("Status", action);
        return action;
    }

    /// <summary>
    /// Prints a point-in-time snapshot with status colour, table counts and timestamp, then either
    /// the failure summary and completion line or a still-running note.
    /// </summary>
    public void WriteStatus(CloudDataValidationState state)
    {
        var (statusLabel, statusColor) = DescribeStatus(state);
        var table = ConsoleFormatters
            .CreateTable()
            .AddColumn(
                new TableColumn(ConsoleFormatters.Bold("Metric")).Width(24)
            )
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        table.AddRow(
            ConsoleFormatters.Highlight("Status", AnsiColor.Teal),
            ConsoleFormatters.Highlight(statusLabel, statusColor)
        );
        table.AddRow(
            ConsoleFormatters.Highlight("Tables", AnsiColor.Teal),
            $"{state.ValidatedTables} / {state.TotalTables} validated, {state.FailedTables} failed"
        );
        // The format puts the letters "UTC" in as literal text; no time-zone conversion happens
        // here.
        table.AddRow(
            ConsoleFormatters.Highlight("Last Updated", AnsiColor.Teal),
            state.Timestamp.ToString("yyyy-MM-dd HH:mm:ss UTC")
        );

        this.Console.Write(table);
        this.Console.Spacing();

        // Per-table breakdown is intentionally omitted here; only the failures are summarized.
        if (state.IsFinished && state.HasErrors)
        {
            var failedRows = ToFailureRows(ResolveFailedTables(state));
            WriteFailureBreakdown(failedRows, ValidationNextStepsCopy);
        }

        if (state.IsFinished)
            WriteCompletionLine(state);
        else
            this.Console.MarkupLine(
                ConsoleFormatters.Highlight("Workflow is still running on Snowflake.", AnsiColor.Grey)
            );
    }

    /// <summary>
    /// Checks run in a fixed order: a skipped run gets the skip warning whatever HasErrors says,
    /// then an error-free run gets the success line, and only then are counts reported.
    /// </summary>
    private void WriteCompletionLine(CloudDataValidationState state)
    {
        if (state.IsSkipped)
        {
            this.Console.Warning(
                "Data validation skipped: no table was validated, because every "
                    + "configured table is already being validated by another active "
                    + "workflow. Re-run once that workflow finishes."
            );
            return;
        }

        if (!state.HasErrors)
        {
            this.Console.Success(CompletedSuccessfullyMessage + "!");
            return;
        }

        // Count every table that was neither validated nor reported as a failure,
        // so completions without failures don't collapse into "0 failed".
        var notValidated = state.TotalTables - state.ValidatedTables - state.FailedTables;
        // With 10 total, 7 validated and 2 failed this prints "(7 validated, 2 failed)"; with 10
        // total, 8 validated and 0 failed it prints "(8 validated, 2 not validated)".
        var breakdown = state.FailedTables > 0
            ? $"({state.ValidatedTables:N0} validated, {state.FailedTables:N0} failed)"
            : $"({state.ValidatedTables:N0} validated, {notValidated:N0} not validated)";
        this.Console.Warning($"{CompletedSuccessfullyMessage} with errors. {breakdown}");
    }

    // Surface schema/metrics/rows as explicit pass/fail/n-a, so a check that
    // never ran (null) stays distinguishable from one that failed (false).
    private static Markup ValidationCell(bool? validated, TableValidationStatus status)
    {
        // A false check renders "Fail" only when the table status is Invalid or ExecutionError; a
        // false check on, say, a Cancelled table shows a dim dash instead.
        var content = validated switch
        {
            true => ConsoleFormatters.SuccessColor("Pass"),
            false when status is TableValidationStatus.Invalid
                or TableValidationStatus.ExecutionError => ConsoleFormatters.ErrorColor("Fail"),
            false => ConsoleFormatters.Dim("—"),
            null => ConsoleFormatters.Dim("N/A"),
        };

        return new Markup(content);
    }

    // "Not validated" rows on a completed-with-errors run are surfaced alongside Failed
    // rows: they represent terminal outcomes where the validation didn't produce a
    // matched/mismatched signal.
    private static IReadOnlyList<TableValidationState> ResolveFailedTables(CloudDataValidationState state) =>
        state.TableStates
            .Where(t => t.Status is TableValidationStatus.Invalid
                or TableValidationStatus.ExecutionError
                or TableValidationStatus.Cancelled)
            .ToList();

    /// <summary>
    /// Invalid and ExecutionError tables are labelled "Failed" in error colour, everything else
    /// passed in (Cancelled from ResolveFailedTables) "Not validated" in warning colour. A null,
    /// empty or whitespace-only error message is replaced by DescribeMissingError.
    /// </summary>
    private static IReadOnlyList<FailureRow> ToFailureRows(IReadOnlyList<TableValidationState> rows) =>
        rows
            .Select(row =>
            {
                var statusLabel = row.Status is TableValidationStatus.Invalid
                    or TableValidationStatus.ExecutionError
                    ? ConsoleFormatters.ErrorColor("Failed")
                    : ConsoleFormatters.WarningColor("Not validated");
                var trimmed = row.ErrorMessage?.Trim();
                var message = string.IsNullOrEmpty(trimmed)
                    ? DescribeMissingError(row)
                    : trimmed!;
                return new FailureRow(row.TableName, statusLabel, message);
            })
            .ToList();

    // Identifies which of Schema/Metrics/Rows actually failed for a row whose
    // error message is empty.
    internal static IReadOnlyList<string> GetFailedChecks(TableValidationState row)
    {
        var failed = new List<string>();
        // Only an explicit false counts; a null check never ran and is left out, and the order is
        // always Schema, Metrics, Rows.
        if (row.SchemaValidated == false) failed.Add(SchemaCheck);
        if (row.MetricsValidated == false) failed.Add(MetricsCheck);
        if (row.RowsValidated == false) failed.Add(RowsCheck);
        return failed;
    }

    /// <summary>
    /// For an Invalid table with Schema and Rows false this gives "Data mismatch in Schema,
    /// Rows—see the validation report for details"; if no check is false it falls back to the
    /// generic mismatch text. Any status other than Invalid or ExecutionError gets the "not
    /// validated" text.
    /// </summary>
    internal static string DescribeMissingError(TableValidationState row) => row.Status switch
    {
        TableValidationStatus.Invalid => GetFailedChecks(row) is { Count: > 0 } checks
            ? $"Data mismatch in {string.Join(", ", checks)}—see the validation report for details"
            : "Data mismatch—see the validation report for details",
        TableValidationStatus.ExecutionError => "Validation could not run and no error was recorded—check Snowflake workflow logs",
        _ => "Table not validated—check Snowflake workflow logs",
    };

    /// <summary>
    /// An expression-bodied property, so each access builds a fresh NextStepsCopy.
    /// </summary>
    private static NextStepsCopy ValidationNextStepsCopy => new(
        DetailsBullet: "Inspect the per-table details above and the Snowflake workflow logs",
        RerunBullet: "Re-run validation after addressing the failures"
    );

    /// <summary>
    /// Skipped takes precedence over WorkflowStatus, since a skipped run may still carry an
    /// ordinary workflow status.
    /// </summary>
    private static (string Label, AnsiColor Color) DescribeStatus(CloudDataValidationState state) =>
        state.IsSkipped
            ? (SkippedStatusLabel, AnsiColor.Yellow)
            : (state.WorkflowStatus.ToString(), GetStatusColor(state.WorkflowStatus));

    /// <summary>
    /// Any status not listed, including values added to the enum later, falls through to grey.
    /// </summary>
    private static AnsiColor GetStatusColor(DataValidationWorkflow.WorkflowStatus status) =>
        status switch
        {
            DataValidationWorkflow.WorkflowStatus.Finished => AnsiColor.Green,
            DataValidationWorkflow.WorkflowStatus.Running => AnsiColor.Blue,
            DataValidationWorkflow.WorkflowStatus.Pending => AnsiColor.Yellow,
            DataValidationWorkflow.WorkflowStatus.Initializing => AnsiColor.Blue,
            DataValidationWorkflow.WorkflowStatus.Failed => AnsiColor.Red,
            _ => AnsiColor.Grey,
        };

    /// <summary>
    /// Names and statuses are escaped because Spectre treats square brackets as markup, so a
    /// bracket in a table name would otherwise break rendering.
    /// </summary>
    private void WriteTableDetails(CloudDataValidationState result)
    {
        var table = ConsoleFormatters
            .CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Table")))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Status")))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold(SchemaCheck)))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold(MetricsCheck)))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold(RowsCheck)));

        foreach (var t in result.TableStates)
        {
            table.AddRow(
                new Markup(t.TableName.EscapeMarkup()),
                new Markup(t.Status.ToString().EscapeMarkup()),
                ValidationCell(t.SchemaValidated, t.Status),
                ValidationCell(t.MetricsValidated, t.Status),
                ValidationCell(t.RowsValidated, t.Status)
            );
        }

        this.Console.Write(table);
    }

    /// <summary>
    /// Builds a bordered panel with workflow name, last-update time, counts, a bar and per-table
    /// rows; everything is read from the given state, so it can be rebuilt from each new snapshot.
    /// </summary>
    internal static IRenderable BuildValidationProgressDisplay(
        CloudDataValidationState state
    )
    {
        var grid = new Grid();
        grid.AddColumn();

        if (!string.IsNullOrEmpty(state.WorkflowName))
        {
            // Workflow name and blank spacer row are both left out when no name is set.
            grid.AddRow(new Markup($"[bold]Workflow:[/] {state.WorkflowName.EscapeMarkup()}"));
            grid.AddRow(Text.Empty);
        }

        grid.AddRow(new Markup($"[dim]Last updated: {state.Timestamp:HH:mm:ss}[/]"));
        grid.AddRow(Text.Empty);

        // With 10 total, 6 validated and 1 failed this shows "3 pending"; the failed segment is
        // left out of the line entirely when nothing has failed.
        var pendingTables = state.TotalTables - state.ValidatedTables - state.FailedTables;
        grid.AddRow(
            new Markup(
                $"[bold]Table Progress[/] - {state.TotalTables} total  "
                    + $"[green]{ConsoleFormatters.Checkmark} {state.ValidatedTables} validated[/]  "
                    + (
                        state.FailedTables > 0
                            ? $"[red]✗ {state.FailedTables} failed[/]  "
                            : ""
                    )
                    + $"[dim]{pendingTables} pending[/]"
            )
        );
        grid.AddRow(Text.Empty);

        // No bar for zero tables here, even though BuildValidationProgressBar has its own zero
        // guard.
        if (state.TotalTables > 0)
        {
            var progressBar = BuildValidationProgressBar(state, 60);
            grid.AddRow(progressBar);
            grid.AddRow(Text.Empty);
        }

        if (state.TableStates.Count > 0)
        {
            var statusTable = new Table()
                .Border(TableBorder.Simple)
                .AddColumn(new TableColumn("Table").NoWrap())
                .AddColumn(new TableColumn("Status").NoWrap())
                .AddColumn(new TableColumn(SchemaCheck).NoWrap())
                .AddColumn(new TableColumn(MetricsCheck).NoWrap())
                .AddColumn(new TableColumn(RowsCheck).NoWrap());

            foreach (var table in state.TableStates)
            {
                // Valid is green, Invalid and ExecutionError red, and every other status,
                // including Cancelled, dim.
                var statusText = table.Status switch
                {
                    TableValidationStatus.Valid => $"[green]{table.Status}[/]",
                    TableValidationStatus.Invalid
                        or TableValidationStatus.ExecutionError => $"[red]{table.Status}[/]",
                    _ => $"[dim]{table.Status}[/]",
                };
                statusTable.AddRow(
                    new Markup(table.TableName.EscapeMarkup()),
                    new Markup(statusText),
                    ValidationCell(table.SchemaValidated, table.Status),
                    ValidationCell(table.MetricsValidated, table.Status),
                    ValidationCell(table.RowsValidated, table.Status)
                );
            }

            grid.AddRow(statusTable);
        }

        // Uses FailedTables rather than state.HasErrors, and the border turns red only once the
        // run is finished, so a failure mid-run keeps it blue.
        var hasErrors = state.FailedTables > 0;
        var borderColor = state.IsFinished && hasErrors ? Color.Red : Color.Blue;
        var headerColor = state.IsFinished && hasErrors ? "red" : "blue";
        return new Panel(grid)
            .Header($"[bold {headerColor}]Cloud Data Validation[/]")
            .Border(BoxBorder.Rounded)
            .BorderColor(borderColor);
    }

    /// <summary>
    /// Splits totalWidth characters into green validated, red failed and dim pending segments in
    /// proportion to the table counts, followed by the completed percentage.
    /// </summary>
    private static Markup BuildValidationProgressBar(
        CloudDataValidationState state,
        int totalWidth
    )
    {
        if (state.TotalTables == 0)
        {
            return new Markup($"[dim]{new string('░', totalWidth)}[/] 0%");
        }

        // With 3 tables, 1 validated, 1 failed and width 60, each segment gets 20 characters;
        // pendingWidth is derived before the bumps below, so it can need trimming.
        var validatedWidth = (int)Math.Round((double)state.ValidatedTables / state.TotalTables * totalWidth);
        var failedWidth = (int)Math.Round((double)state.FailedTables / state.TotalTables * totalWidth);
        var pendingWidth = totalWidth - validatedWidth - failedWidth;

        // A nonzero count never vanishes from the bar: 1 validated of 200 rounds to 0 and is
        // raised to 1.
        if (state.ValidatedTables > 0 && validatedWidth == 0)
            validatedWidth = 1;
        if (state.FailedTables > 0 && failedWidth == 0)
            failedWidth = 1;

        // Rounding each segment on its own can make their sum exceed totalWidth, which would leave
        // pending negative.
        if (pendingWidth < 0)
            pendingWidth = 0;

        var usedWidth = validatedWidth + failedWidth + pendingWidth;
        // In the 1-of-200 case pending was 60, the total becomes 61, so one pending cell is
        // removed to keep the bar at 60.
        if (usedWidth > totalWidth && pendingWidth > 0)
            pendingWidth -= usedWidth - totalWidth;

        var bar = "";

        if (validatedWidth > 0)
        {
            bar += $"[green]{new string('█', validatedWidth)}[/]";
        }

        if (failedWidth > 0)
        {
            bar += $"[red]{new string('█', failedWidth)}[/]";
        }

        if (pendingWidth > 0)
        {
            bar += $"[dim]{new string('░', pendingWidth)}[/]";
        }

        // Failed tables count as completed, so 1 validated and 1 failed of 3 shows 66.7%, with one
        // decimal from the F1 format.
        var completedCount = state.ValidatedTables + state.FailedTables;
        var percentComplete = (double)completedCount / state.TotalTables * 100;
        return new Markup($"{bar} [bold]{percentComplete:F1}%[/]");
    }
}
