/*
 * Prints the test validate job's output to the console. WriteOptions starts the job and prints a
 * configuration table, where the baseline stage appears only when set and coverage shows as No,
 * Yes or Yes (debug). WriteResults hands the statistics to the shared
 * WriteTestGenerationStatsTable with validate-specific labels, then prints coverage. Coverage can
 * take three forms: nothing when it is null, a warning with an optional suggestion when it did not
 * succeed, or a table followed by dimmed notes. FormatView renders one coverage view for that
 * table.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Databases.Abstractions;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Writer for test:validate job output.
/// </summary>
public class TestValidateWriter : JobWriterBase,
    IResultWriter<TestValidateOptions, TestGenerationResult>
{
    public override string JobTitle => "Test Validate";

    public TestValidateWriter(IAnsiConsole console) : base(console) { }

    public void WriteOptions(TestValidateOptions options)
    {
        InitializeJob();
        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Configuration")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        ConsoleFormatters.AddConfigRow(table, "Mode", "Validate");
        ConsoleFormatters.AddConfigRow(table, "Project Root", options.ProjectRoot);
        if (!string.IsNullOrEmpty(options.BaselineStage))
        {
            ConsoleFormatters.AddConfigRow(table, "Baseline Stage", options.BaselineStage);
        }
        ConsoleFormatters.AddConfigRow(table, "Create Schema", options.CreateSchema ? "Yes" : "No");
        // Debug mode is shown only when Coverage is on, so Coverage false with CoverageDebug true
        // still prints "No".
        ConsoleFormatters.AddConfigRow(
            table,
            "Coverage",
            options.Coverage ? (options.CoverageDebug ? "Yes (debug)" : "Yes") : "No");

        Console.Write(table);
        Console.Spacing();
    }

    public void WriteResults(TestGenerationResult result)
    {
        // The helper gets the validate labels, a row for errors, and a warning when no test cases
        // exist.
        WriteTestGenerationStatsTable(
            result,
            "Total Test Cases",
            "No Baseline",
            includeErrorsRow: true,
            warnOnNoCases: true);
        WriteCoverage(result.Coverage);
    }

    /// <summary>Renders the validate-only coverage report (supportability report v1).</summary>
    private void WriteCoverage(CoverageOutcome? coverage)
    {
        // A run without a coverage outcome prints no coverage output at all.
        if (coverage is null)
        {
            return;
        }

        if (!coverage.Succeeded)
        {
            // If no reason is given, a generic sentence is used. When a code exists, it is
            // prefixed in square brackets before the message.
            var message = coverage.UnavailableReason ?? "Coverage is unavailable for this run.";
            Console.MarkupLine(ConsoleFormatters.WarningColor(
                string.IsNullOrEmpty(coverage.Code) ? message : $"[{coverage.Code}] {message}"));
            if (!string.IsNullOrEmpty(coverage.Suggestion))
            {
                Console.MarkupLine(ConsoleFormatters.Dim($"Suggestion: {coverage.Suggestion}"));
            }

            Console.Spacing();
            // Returning here keeps a failed outcome from reaching the table, whose numbers are
            // only read on success.
            return;
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Coverage")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")).RightAligned());

        table.AddRow(
            ConsoleFormatters.Highlight("Legacy Converted Coverage", AnsiColor.Teal),
            FormatView(coverage.Converted));
        table.AddRow(
            ConsoleFormatters.Highlight("Legacy Source Coverage", AnsiColor.Teal),
            FormatView(coverage.Source));
        // This row divides by TotalProcedures, but the two measurable rows below divide by
        // CountedProcedures. For example, 8 of 10 procedures counted, with 6 converted measurable,
        // shows "8/10" here and "6/8" below.
        table.AddRow(
            ConsoleFormatters.Highlight("Procedures With Inventory", AnsiColor.Teal),
            $"{coverage.CountedProcedures}/{coverage.TotalProcedures}");
        table.AddRow(
            ConsoleFormatters.Highlight("Converted Measurable", AnsiColor.Teal),
            $"{coverage.Converted.MeasurableProcedures}/{coverage.CountedProcedures}");
        table.AddRow(
            ConsoleFormatters.Highlight("Source Measurable", AnsiColor.Teal),
            $"{coverage.Source.MeasurableProcedures}/{coverage.CountedProcedures}");
        // The not-measured row appears only when UnbuiltProcedures is positive, and its value is
        // in the warning colour.
        if (coverage.UnbuiltProcedures > 0)
        {
            table.AddRow(
                ConsoleFormatters.Highlight("Procedures Not Measured", AnsiColor.Teal),
                ConsoleFormatters.WarningColor(coverage.UnbuiltProcedures.ToString()));
        }

        Console.Write(table);
        Console.MarkupLine(ConsoleFormatters.Dim(
            "Legacy keyed subsets, not whole-code coverage; code/mapping/deployment identity requires verification."));
        // Each view's scope line is printed only when that view supplies a ScopeDisplay.
        var convertedScope = coverage.Converted.ScopeDisplay;
        if (convertedScope is not null)
        {
            Console.MarkupLine(ConsoleFormatters.Dim($"Converted {convertedScope}"));
        }

        var sourceScope = coverage.Source.ScopeDisplay;
        if (sourceScope is not null)
        {
            Console.MarkupLine(ConsoleFormatters.Dim($"Source {sourceScope}"));
        }

        // This note fires when the source view measured nothing but the converted view did. It
        // explains why only the converted numbers carry statement counts.
        if (coverage.Source.Measurable == 0 && coverage.Converted.Measurable > 0)
        {
            Console.MarkupLine(ConsoleFormatters.Dim(
                $"Source coverage needs the source nodes a current scai convert writes for {DatabaseCapabilities.CoverageDialectsDisplayString}; " +
                "this run reports the converted view only (the log says why)."));
        }
        if (!string.IsNullOrEmpty(coverage.ReportDirectory))
        {
            Console.MarkupLine(ConsoleFormatters.Dim($"Report: {coverage.ReportDirectory}"));
        }

        Console.Spacing();
    }

    /// <summary>
    /// A view with zero measurable statements shows only its dimmed percentage text. Otherwise the
    /// percentage is bold, followed by dimmed counts, for example 45 covered of 60 giving "(45/60
    /// statements)".
    /// </summary>
    private static string FormatView(CoverageViewNumbers view)
        => view.Measurable == 0
            ? ConsoleFormatters.Dim(view.PctDisplay)
            : $"{ConsoleFormatters.Bold(view.PctDisplay)} {ConsoleFormatters.Dim($"({view.Covered}/{view.Measurable} statements)")}";

    public string WriteProgressStatus(string currentAction)
    {
        // Unlike the seed writer, this status passes the current action into FormatCurrentAction
        // together with the "Validating procedures" label.
        var statusMessage = FormatCurrentAction(currentAction, "Validating procedures", 45);
        return FormatProgressLine(statusMessage, 50);
    }
}
