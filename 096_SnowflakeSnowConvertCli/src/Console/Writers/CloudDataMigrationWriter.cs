/*
 * Renders console output for a cloud data migration job. It adds source platform and optional
 * compute pool rows to the inherited config table. WriteResults prints a completion line, or a
 * workflow-created notice while the job is still running. WriteStatus prints a one-off report, and
 * BuildPartitionProgressDisplay builds the same partition information as a single panel for
 * repeated redraws. Both status paths share BuildColoredProgressBar and a five-column legend whose
 * failed segment appears only once the state is finished with failures.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;
using Spectre.Console;
using Spectre.Console.Rendering;
using static Snowflake.SnowConvert.Cli.Console.Formatting.ConsoleFormatters;
using DataMigrationWorkflow = Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration.DataMigrationWorkflow;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// CloudDataMigrationWriter - Handles Spectre console output specifically for the cloud data migration orchestrator
/// </summary>
public class CloudDataMigrationWriter : DataWorkflowWriterBase<CloudDataMigrationOptions, CloudDataMigrationState>
{
    /// <summary>
    /// Passes the console and config context to the base class and keeps no state of its own.
    /// </summary>
    public CloudDataMigrationWriter(IAnsiConsole console, ConfigDisplayContext configDisplayContext)
        : base(console, configDisplayContext)
    {
    }

    public override string JobTitle => "Data Migration";

    protected override void BuildConfigRows(Table configTable, CloudDataMigrationOptions options)
    {
        ConsoleFormatters.AddConfigRow(configTable, "Source Platform", options.SourcePlatformId);

        // A null or empty compute pool leaves its row out, so the table can contain only the
        // source platform.
        if (!string.IsNullOrEmpty(options.ComputePool))
        {
            ConsoleFormatters.AddConfigRow(configTable, "Compute Pool", options.ComputePool);
        }
    }

    /// <summary>
    /// Closes the options block with a separator and a starting status line, followed by spacing.
    /// </summary>
    protected override void AfterOptions()
    {
        Console.Separator();
        Console.Status("Starting data migration process...");
        Console.Spacing();
    }

    public override void WriteResults(CloudDataMigrationState state)
    {
        var hasErrors = state.HasErrors;

        // An unfinished state means the workflow was only submitted. The user gets a created
        // notice that names the workflow instead of a result.
        if (state.IsFinished)
        {
            Console.Spacing();
            if (!hasErrors)
            {
                Console.Success("Data migration completed successfully!");
            }
            else
            {
                Console.Warning("Data migration completed with errors.");
            }
        }
        else
        {
            WriteWorkflowCreated(
                "Data migration workflow created successfully!",
                "migrate",
                state.WorkflowName,
                "The workflow is now running on Snowflake.");
        }
    }

    /// <summary>
    /// Writes, in order, a status table, the partition breakdown, a warning while preprocessing is
    /// incomplete, a failure breakdown when finished with errors, and a closing line that depends
    /// on IsFinished and HasErrors.
    /// </summary>
    public void WriteStatus(CloudDataMigrationState state)
    {
        var stateColor = GetStatusColor(state.WorkflowStatus);

        var statusTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(24))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        statusTable.AddRow(
            ConsoleFormatters.Highlight("Status", AnsiColor.Teal),
            ConsoleFormatters.Highlight(state.WorkflowStatus.ToString(), stateColor));

        // The checkmark is appended only once every table is preprocessed, for example "12 / 12"
        // followed by the check, versus a plain "7 / 12".
        var preprocessedDisplay = state.AllTablesPreprocessed
            ? $"{state.PreprocessedTables} / {state.TotalTables}  [green]{ConsoleFormatters.Checkmark}[/]"
            : $"{state.PreprocessedTables} / {state.TotalTables}";

        statusTable.AddRow(
            ConsoleFormatters.Highlight("Tables Preprocessed", AnsiColor.Teal),
            preprocessedDisplay);

        statusTable.AddRow(
            ConsoleFormatters.Highlight("Last Updated", AnsiColor.Teal),
            state.Timestamp.ToString("yyyy-MM-dd HH:mm:ss UTC"));

        Console.Write(statusTable);
        Console.Spacing();

        WritePartitionProgressBreakdown(state);

        // Warning about incomplete values in the UI while tables are still being preprocessed
        if (state is { IsFinished: false, AllTablesPreprocessed: false } && state.TotalTables > 0)
        {
            Console.Warning("Total partitions may increase as more tables are preprocessed.");
            Console.Spacing();
        }

        if (state.IsFinished && state.HasErrors)
        {
            // Failed rows are resolved before formatting so that unpreprocessed and partially
            // failed tables share one table layout.
            var failedRows = ToFailureRows(ResolveFailedRows(state));
            WriteFailureBreakdown(failedRows, MigrationNextStepsCopy);
        }

        if (state.IsFinished)
        {
            var aggregatedCounts = state.AggregatedCounts;
            if (state.HasErrors)
            {
                // The zero check avoids a NaN rate from 0/0. For example, 90 loaded out of 100
                // total prints 90.0%.
                var successRate = aggregatedCounts.TotalPartitions > 0
                    ? (double)aggregatedCounts.LoadedPartitions / aggregatedCounts.TotalPartitions * 100
                    : 0;

                Console.MarkupLine($"[yellow]Data migration completed with errors.[/] " +
                                             $"({aggregatedCounts.LoadedPartitions:N0} loaded, [red]{aggregatedCounts.FailedPartitions:N0} failed[/] - {successRate:F1}% success rate)");
            }
            else
            {
                Console.Success("Data migration completed successfully!");
            }
        }
        else
        {
            Console.MarkupLine("Workflow is still running on Snowflake.".Highlight(AnsiColor.Grey));
        }
    }

    /// <summary>
    /// Prefers rows that carry example errors when any exist. Otherwise it derives rows from
    /// per-table partition counts with no message. Either way it keeps only tables that were never
    /// preprocessed or that have at least one failed partition.
    /// </summary>
    private static IReadOnlyList<TableProgressWithExampleErrorRow> ResolveFailedRows(
        CloudDataMigrationState state)
    {
        IEnumerable<TableProgressWithExampleErrorRow> rows = state.ProgressWithErrorRows.Count > 0
            ? state.ProgressWithErrorRows
            : state.TablePartitions.Select(t => new TableProgressWithExampleErrorRow
            {
                TableName = t.TableName,
                HasBeenPreprocessed = t.HasBeenPreprocessed,
                TotalPartitions = t.TotalPartitions,
                LoadedPartitions = t.LoadedPartitions,
                FailedPartitions = t.FailedPartitions,
                ExampleErrorMessage = null
            });

        return rows.Where(r => !r.HasBeenPreprocessed || r.FailedPartitions > 0).ToList();
    }

    /// <summary>
    /// The status cell reads "Not preprocessed" in the error colour, or "Partial (loaded/total)" in
    /// the warning colour, such as Partial (80/100). A missing example message gets fallback text
    /// that depends on whether the table was preprocessed.
    /// </summary>
    private static IReadOnlyList<FailureRow> ToFailureRows(IReadOnlyList<TableProgressWithExampleErrorRow> rows) =>
        rows.Select(row => new FailureRow(
            row.TableName,
            !row.HasBeenPreprocessed
                ? ErrorColor("Not preprocessed")
                : ConsoleFormatters.WarningColor($"Partial ({row.LoadedPartitions:N0}/{row.TotalPartitions:N0})"),
            row.ExampleErrorMessage
                ?? (row.HasBeenPreprocessed ? "No example error message available" : "Table not preprocessed—check Snowflake workflow logs")))
        .ToList();

    /// <summary>
    /// A new instance is built on each access. Its first step points at the errors CSV path, and
    /// its second suggests re-running.
    /// </summary>
    private static NextStepsCopy MigrationNextStepsCopy => new(
        "Inspect detailed errors in the CSV report under " + ConsoleFormatters.Highlight("data-migration/errors.csv", AnsiColor.Teal),
        "Re-run migration after addressing the failures");

    private void WritePartitionProgressBreakdown(CloudDataMigrationState state)
    {
        // Reads AggregatedCounts once, so the heading, bar and legend all draw from the same
        // counts object.
        var counts = state.AggregatedCounts;

        Console.MarkupLine($"[bold]Partition Progress[/] - {counts.TotalPartitions:N0} total partitions");
        Console.Spacing();

        // With zero partitions, only a placeholder line is printed and the bar and legend are
        // skipped.
        if (counts.TotalPartitions == 0)
        {
            Console.MarkupLine("[dim]No partitions available yet.[/]");
            Console.Spacing();

            return;
        }

        var progressBar = BuildColoredProgressBar(counts, totalWidth: 60, isFinished: state.IsFinished);
        Console.Write(progressBar);
        Console.Spacing();

        // Five borderless, headerless, non-wrapping columns keep the legend on one line, each cell
        // beginning with a square in its segment's colour.
        var breakdownTable = new Table()
            .Border(TableBorder.None)
            .HideHeaders()
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap());

        // The fifth cell stays empty until the run is finished with failures, so the column count
        // never changes between the two branches.
        if (state.IsFinished && counts.HasFailures)
        {
            breakdownTable.AddRow(
                new Markup($"[dim]■[/] Pending: {counts.PendingPartitions:N0}"),
                new Markup($"[blue]■[/] Extracting: {counts.ExtractingPartitions:N0}"),
                new Markup($"[yellow]■[/] Loading: {counts.LoadingPartitions:N0}"),
                new Markup($"[green]■[/] Loaded: {counts.LoadedPartitions:N0}"),
                new Markup($"[red]■[/] Failed: {counts.FailedPartitions:N0}"));
        }
        else
        {
            breakdownTable.AddRow(
                new Markup($"[dim]■[/] Pending: {counts.PendingPartitions:N0}"),
                new Markup($"[blue]■[/] Extracting: {counts.ExtractingPartitions:N0}"),
                new Markup($"[yellow]■[/] Loading: {counts.LoadingPartitions:N0}"),
                new Markup($"[green]■[/] Loaded: {counts.LoadedPartitions:N0}"),
                Text.Empty);
        }

        Console.Write(breakdownTable);
        Console.Spacing();
    }

    /// <summary>
    /// Builds a bar of totalWidth cells: green loaded, then red failed, yellow loading, blue
    /// extracting and dim pending filler, followed by the loaded percentage. For example, 100 total
    /// with 50 loaded, 3 loading and 1 extracting, at width 60, gives 30 + 2 + 1 cells, 27 pending
    /// cells, and 50.0%.
    /// </summary>
    private static Markup BuildColoredProgressBar(
        AggregatedPartitionCounts counts,
        int totalWidth,
        bool isFinished)
    {
        if (counts.TotalPartitions == 0)
        {
            return new Markup("[dim]" + new string('░', totalWidth) + "[/] 0%");
        }

        // Each segment is rounded on its own with Math.Round's default to-even rounding. The
        // segments need not add up to the width, so pending takes the remainder.
        var loadedWidth = (int)Math.Round((double)counts.LoadedPartitions / counts.TotalPartitions * totalWidth);
        // Failures are drawn only after the run is finished. Before that, failed partitions take
        // no cells of their own and their share falls to pending.
        var failedWidth = isFinished && counts.HasFailures
            ? (int)Math.Round((double)counts.FailedPartitions / counts.TotalPartitions * totalWidth)
            : 0;
        var loadingWidth = (int)Math.Round((double)counts.LoadingPartitions / counts.TotalPartitions * totalWidth);
        var extractingWidth = (int)Math.Round((double)counts.ExtractingPartitions / counts.TotalPartitions * totalWidth);
        var pendingWidth = totalWidth - loadedWidth - failedWidth - loadingWidth - extractingWidth;

        // Ensure minimum width for any status that has items (so users can see something is happening)
        if (counts.LoadedPartitions > 0 && loadedWidth == 0) loadedWidth = 1;
        if (isFinished && counts.FailedPartitions > 0 && failedWidth == 0) failedWidth = 1;
        if (counts.LoadingPartitions > 0 && loadingWidth == 0) loadingWidth = 1;
        if (counts.ExtractingPartitions > 0 && extractingWidth == 0) extractingWidth = 1;
        // Pending is clamped at zero when the rounded segments already exceed the width.
        if (pendingWidth < 0) pendingWidth = 0;

        var sum = loadedWidth + failedWidth + loadingWidth + extractingWidth + pendingWidth;
        // Any overflow from the bumps is taken out of pending. With 1000 total, 500 loaded and 5
        // loading, loaded is 30 cells, loading is bumped to 1 and pending starts at 30, so the sum
        // of 61 cuts pending to 29.
        if (sum > totalWidth && pendingWidth > 0)
        {
            pendingWidth -= sum - totalWidth;
        }

        var sb = new System.Text.StringBuilder();

        if (loadedWidth > 0)
        {
            sb.Append($"[green]{new string('█', loadedWidth)}[/]");
        }

        if (failedWidth > 0)
        {
            sb.Append($"[red]{new string('█', failedWidth)}[/]");
        }

        if (loadingWidth > 0)
        {
            sb.Append($"[yellow]{new string('█', loadingWidth)}[/]");
        }

        if (extractingWidth > 0)
        {
            sb.Append($"[blue]{new string('█', extractingWidth)}[/]");
        }

        if (pendingWidth > 0)
        {
            sb.Append($"[dim]{new string('░', pendingWidth)}[/]");
        }

        // The percentage counts only loaded partitions. Failed, loading and extracting partitions
        // add nothing to it.
        var percentage = (double)counts.LoadedPartitions / counts.TotalPartitions * 100;
        return new Markup($"{sb} [bold]{percentage:F1}%[/]");
    }

    private static AnsiColor GetStatusColor(DataMigrationWorkflow.WorkflowStatus status)
    {
        // Running and Initializing share blue, and any status not listed falls through to grey.
        return status switch
        {
            DataMigrationWorkflow.WorkflowStatus.Finished => AnsiColor.Green,
            DataMigrationWorkflow.WorkflowStatus.Failed => AnsiColor.Red,
            DataMigrationWorkflow.WorkflowStatus.Running => AnsiColor.Blue,
            DataMigrationWorkflow.WorkflowStatus.Pending => AnsiColor.Yellow,
            DataMigrationWorkflow.WorkflowStatus.Initializing => AnsiColor.Blue,
            _ => AnsiColor.Grey
        };
    }

    /// <inheritdoc />
    public override string WriteProgressStatus(string currentAction) =>
        (string.IsNullOrEmpty(currentAction) ? "Migrating Data" : currentAction.TruncateText(45))
            .PadRight(50)
            .Highlight(AnsiColor.Green);

    /// <summary>
    /// Builds a renderable display for partition progress during data migration status watch
    /// </summary>
    internal static IRenderable BuildPartitionProgressDisplay(CloudDataMigrationState state)
    {
        // Collects every line as a row of a single-column grid inside one panel, so a caller can
        // redraw the whole view as a single renderable. The border and title turn red once the run
        // is finished with failures, and are blue otherwise.
        var grid = new Grid();
        grid.AddColumn();

        if (!string.IsNullOrEmpty(state.WorkflowName))
        {
            // The workflow name is escaped because it is data placed inside markup, and square
            // brackets in it would otherwise be parsed as Spectre tags.
            grid.AddRow(new Markup($"[bold]Workflow:[/] {Spectre.Console.Markup.Escape(state.WorkflowName)}"));
            grid.AddRow(Text.Empty);
        }

        grid.AddRow(new Markup($"[dim]Last updated: {state.Timestamp:HH:mm:ss}[/]"));
        grid.AddRow(Text.Empty);

        // A preprocessing count and percentage are shown until every table is preprocessed. After
        // that a checkmark line gives the table total.
        if (!state.AllTablesPreprocessed)
        {
            var preprocessingStatus =
                $"[cyan]Preprocessing tables:[/] {state.PreprocessedTables}/{state.TotalTables} " +
                $"({state.TablePreprocessingPercentage:F1}%)";
            grid.AddRow(new Markup(preprocessingStatus));
        }
        else
        {
            grid.AddRow(new Markup($"[green]{ConsoleFormatters.Checkmark}[/] All {state.TotalTables} tables preprocessed"));
        }

        grid.AddRow(Text.Empty);

        var counts = state.AggregatedCounts;
        grid.AddRow(new Markup($"[bold]Partition Progress[/] - {counts.TotalPartitions:N0} total partitions"));
        grid.AddRow(Text.Empty);

        // Unlike WritePartitionProgressBreakdown, there is no early return for zero partitions
        // here. In that case the bar renders as dim filler with 0%.
        var progressBar = BuildColoredProgressBar(counts, totalWidth: 60, isFinished: state.IsFinished);
        grid.AddRow(progressBar);
        grid.AddRow(Text.Empty);

        var breakdownTable = new Table()
            .Border(TableBorder.None)
            .HideHeaders()
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap())
            .AddColumn(new TableColumn("").NoWrap());

        if (state.IsFinished && counts.HasFailures)
        {
            breakdownTable.AddRow(
                new Markup($"[dim]■[/] Pending: {counts.PendingPartitions:N0}"),
                new Markup($"[blue]■[/] Extracting: {counts.ExtractingPartitions:N0}"),
                new Markup($"[yellow]■[/] Loading: {counts.LoadingPartitions:N0}"),
                new Markup($"[green]■[/] Loaded: {counts.LoadedPartitions:N0}"),
                new Markup($"[red]■[/] Failed: {counts.FailedPartitions:N0}"));
        }
        else
        {
            breakdownTable.AddRow(
                new Markup($"[dim]■[/] Pending: {counts.PendingPartitions:N0}"),
                new Markup($"[blue]■[/] Extracting: {counts.ExtractingPartitions:N0}"),
                new Markup($"[yellow]■[/] Loading: {counts.LoadingPartitions:N0}"),
                new Markup($"[green]■[/] Loaded: {counts.LoadedPartitions:N0}"),
                Text.Empty);
        }

        grid.AddRow(breakdownTable);
        grid.AddRow(Text.Empty);

        if (state.IsFinished && counts.HasFailures)
        {
            // The zero guard keeps the rate at 0 rather than NaN. This branch only runs with
            // failures, so the total is normally positive.
            var successRate = counts.TotalPartitions > 0
                ? (double)counts.LoadedPartitions / counts.TotalPartitions * 100
                : 0;

            grid.AddRow(new Markup($"[bold]Completed:[/] {counts.LoadedPartitions:N0} loaded, [red]{counts.FailedPartitions:N0} failed[/] ({successRate:F1}% success rate)"));
        }
        else
        {
            var overallProgress = counts.TotalPartitions > 0
                ? (double)counts.LoadedPartitions / counts.TotalPartitions * 100
                : 0;
            // The plus sign marks the figure as provisional while tables are still being
            // preprocessed, since totals can still grow, for example "45.0%+ complete".
            var plusSign = state.AllTablesPreprocessed ? "" : "+";

            grid.AddRow(new Markup($"[bold]Overall Progress:[/] {overallProgress:F1}%{plusSign} complete"));
        }

        var borderColor = state.IsFinished && counts.HasFailures ? Spectre.Console.Color.Red : Spectre.Console.Color.Blue;
        var titleColor = state.IsFinished && counts.HasFailures ? "red" : "blue";

        return new Panel(grid)
            .Header($"[bold {titleColor}]Cloud Data Migration[/]")
            .Border(BoxBorder.Rounded)
            .BorderColor(borderColor);
    }
}
