/*
 * Console writer for the test capture job, built on JobWriterBase, which supplies InitializeJob,
 * the completion header and progress-line formatting. WriteOptions opens the job display and
 * prints the capture settings. WriteResults prints a completion header and a count summary.
 * WriteProgressStatus formats the live progress line while baselines are captured.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;
using TestGenerationResult = Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models.TestGenerationResult;
using TestCaptureOptions = Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models.TestCaptureOptions;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public class TestCaptureWriter(IAnsiConsole console) : JobWriterBase(console), IResultWriter<TestCaptureOptions, TestGenerationResult>
{
    public override string JobTitle => "Test Capture";

    public void WriteOptions(TestCaptureOptions options)
    {
        // InitializeJob is called before the configuration table is written, which makes
        // WriteOptions the call that opens this job's output.
        InitializeJob();
        var configTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Configuration")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        ConsoleFormatters.AddConfigRow(configTable, "Mode", "Capture");
        ConsoleFormatters.AddConfigRow(configTable, "Project Root", options.ProjectRoot);
        ConsoleFormatters.AddConfigRow(configTable, "Keep Baselines",
            options.KeepBaselines ? "Yes (persisted to artifacts/**/baselines/)" : "No (uploaded to Snowflake only)");

        Console.Write(configTable);
        Console.Spacing();
    }

    public void WriteResults(TestGenerationResult result)
    {
        // The completion header gets the failure count, raised to at least 1 when the run did not
        // succeed. A successful run with 0 failures gives 0, and an unsuccessful run with 0
        // failures gives 1.
        var exitCode = result.Success
            ? result.Failed
            : Math.Max(result.Failed, 1);

        WriteCompletionHeader(exitCode);

        var summaryTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")).RightAligned());

        summaryTable.AddRow("Total Test Cases".Highlight(), result.TotalCases.ToString());
        summaryTable.AddRow("Succeeded".Highlight(), result.Passed.ToString());

        if (result.Failed > 0)
        {
            summaryTable.AddRow("Failed".Highlight(), result.Failed.ToString().BoldColored(AnsiColor.Red));
        }

        // Cases that neither passed nor failed are shown as rejected by the source. With 10 cases,
        // 7 passed and 2 failed, the row shows 1. It is hidden when the difference is zero or
        // negative.
        var rejected = result.TotalCases - result.Passed - result.Failed;
        if (rejected > 0)
        {
            summaryTable.AddRow("Rejected by Source".Highlight(), rejected.ToString());
        }

        // The Vacuous and Baseline rows appear only for positive counts, so a plain run shows just
        // the total and succeeded rows.
        if (result.Vacuous > 0)
        {
            summaryTable.AddRow("Vacuous".Highlight(), result.Vacuous.ToString().BoldColored(AnsiColor.Yellow));
        }

        if (result.BaselineFiles.Count > 0)
        {
            summaryTable.AddRow("Baseline Files Written".Highlight(), result.BaselineFiles.Count.ToString());
        }

        Console.Write(summaryTable);
        Console.Spacing();
    }

    public string WriteProgressStatus(string currentAction)
    {
        // Passes the current action, a fallback label and a width of 45 to the shared formatter,
        // then wraps the text as a progress line.
        var progressText = JobWriterBase.FormatCurrentAction(currentAction, "Capturing baselines", 45);
        return FormatProgressLine(progressText);
    }

}
