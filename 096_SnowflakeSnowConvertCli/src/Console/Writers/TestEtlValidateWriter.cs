/*
 * Console writer for the ETL validation job. WriteOptions opens the job and lists its settings,
 * showing the optional ones only when they are set. WriteResults prints the shared test-generation
 * statistics table followed by a deploy summary. WriteProgressStatus formats the progress line.
 * The deploy summary depends on two result fields: the deploy records and the dry-run unit count.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Spectre.Console;
using TestGenerationResult = Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models.TestGenerationResult;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public class TestEtlValidateWriter(IAnsiConsole console) : JobWriterBase(console), IResultWriter<TestEtlValidateOptions, TestGenerationResult>
{
    public override string JobTitle => "Test ETL Validate";

    public void WriteOptions(TestEtlValidateOptions options)
    {
        InitializeJob();
        var configTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Configuration")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        // CheckEnv only changes the mode label here; every other setting is still listed.
        ConsoleFormatters.AddConfigRow(configTable, "Mode",
            options.CheckEnv ? "Environment Check" : "ETL Validate");
        ConsoleFormatters.AddConfigRow(configTable, "Project Root", options.ProjectRoot);
        ConsoleFormatters.AddConfigRow(configTable, "Platform", options.Platform);
        // Where, validation database and ETL connection rows are added only for non-empty values,
        // so null and empty strings are treated alike.
        if (!string.IsNullOrEmpty(options.Where))
        {
            ConsoleFormatters.AddConfigRow(configTable, "Where", options.Where);
        }
        if (!string.IsNullOrEmpty(options.ValidationDatabase))
        {
            ConsoleFormatters.AddConfigRow(configTable, "Validation Database", options.ValidationDatabase);
        }
        if (!string.IsNullOrEmpty(options.EtlConnectionName))
        {
            ConsoleFormatters.AddConfigRow(configTable, "ETL Connection", options.EtlConnectionName);
        }
        if (options.SkipSourceExecution)
        {
            ConsoleFormatters.AddConfigRow(configTable, "Skip Source Execution", "Yes");
        }
        // Dry run is tested first. When both DeployDryRun and DeployUnits are set, the table shows
        // only the dry-run row.
        if (options.DeployDryRun)
        {
            ConsoleFormatters.AddConfigRow(configTable, "Deploy Units", "Dry run (nothing imported or executed)");
        }
        else if (options.DeployUnits)
        {
            ConsoleFormatters.AddConfigRow(configTable, "Deploy Units", "Yes");
        }

        Console.Write(configTable);
        Console.Spacing();
    }

    public void WriteResults(TestGenerationResult result)
    {
        // The shared statistics table is labelled for ETL units. Units without a test YAML are
        // counted as skipped, an errors row is included, and the no-cases warning is turned off.
        WriteTestGenerationStatsTable(result, "Total ETL Units",
            "Skipped (no test YAML)", includeErrorsRow: true, warnOnNoCases: false);

        WriteDeploySummary(result);
    }

    private void WriteDeploySummary(TestGenerationResult result)
    {
        // Nothing is printed when no record exists and no unit was resolved in a dry run.
        if (result.DeployRecords.Count == 0 && result.DeployDryRunUnits == 0)
        {
            return;
        }

        if (result.DeployRecords.Count > 0)
        {
            // A positive dry-run count relabels the first column, because those records were
            // resolved but not deployed.
            var heading = result.DeployDryRunUnits > 0
                ? "Resolved Unit (dry run)"
                : "Deployed Unit";
            var table = ConsoleFormatters.CreateTable()
                .AddColumn(new TableColumn(ConsoleFormatters.Bold(heading)))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Target")))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Tool")));

            foreach (var record in result.DeployRecords)
            {
                ConsoleFormatters.AddSafeRow(table, record.UnitId, record.TargetLocation, record.Tool);
            }

            Console.Write(table);
        }

        // The closing line uses the same test. With 3 dry-run units it reports 3 resolved and
        // skipped; otherwise it counts the deploy records. It is printed even when the records
        // list is empty but dry-run units exist.
        var message = result.DeployDryRunUnits > 0
            ? $"Deploy dry run: {result.DeployDryRunUnits} unit(s) resolved and skipped - nothing was imported, executed or validated."
            : $"Deployed {result.DeployRecords.Count} unit(s) before execution.";
        Console.MarkupLine(message.Highlight());
        Console.Spacing();
    }

    public string WriteProgressStatus(string currentAction)
    {
        // Same progress formatting as the other job writers: a fallback label and a width of 45.
        var progressText = JobWriterBase.FormatCurrentAction(currentAction, "Validating ETL units", 45);
        return FormatProgressLine(progressText);
    }
}
