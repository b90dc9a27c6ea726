/*
 * Prints the test seed job's output to the console through the JobWriterBase console. WriteOptions
 * starts the job and prints a two-column configuration table. WriteResults then prints a
 * completion header, a statistics table and one detail section for each non-empty result list, in
 * a fixed order. For seed errors, unmatched procedures, skipped code units and the three
 * needs-attention lists, the statistics row and the later section test the same Count, so a row in
 * the table means its section follows. The not-testable row is the exception: it is keyed on
 * NotTestableCount, while its section is keyed on the NotTestableUnits list.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Writer for test:seed job output.
/// </summary>
public class TestSeedWriter : JobWriterBase,
    IResultWriter<TestSeedJobOptions, TestSeedJobResult>
{
    /// <summary>
    /// One constant serves both the statistics row and the section heading, so the two labels
    /// cannot drift apart.
    /// </summary>
    private const string SkippedCodeUnitsLabel = "Skipped Code Units";

    public override string JobTitle => "Test Seed";

    public TestSeedWriter(IAnsiConsole console) : base(console) { }

    public void WriteOptions(TestSeedJobOptions options)
    {
        // Runs before the configuration table, so the job is initialized before anything else this
        // writer prints.
        InitializeJob();
        WriteSeedConfiguration(options);
    }

    public void WriteResults(TestSeedJobResult result)
    {
        // Only the seed error count reaches the header; unmatched, skipped or missing items do not
        // affect it.
        var errorCount = result.SeedErrors.Count;
        WriteCompletionHeader(errorCount);
        WriteSeedStatistics(result);

        // Each section is printed only when its list has entries, so an empty list adds no
        // separator or heading. The order of these blocks is the order of the sections on screen.
        if (result.SeedErrors.Count > 0)
        {
            WriteSeedErrors(result.SeedErrors);
        }

        if (result.UnmatchedProcedures.Count > 0)
        {
            WriteUnmatchedProcedures(result.UnmatchedProcedures);
        }

        if (result.NotTestableUnits.Count > 0)
        {
            WriteManualValidationOnly(result.NotTestableUnits);
        }

        if (result.SkippedCodeUnits.Count > 0)
        {
            WriteSkippedCodeUnits(result.SkippedCodeUnits);
        }

        // The three lists share one "needs attention" section, which appears if any of them is
        // non-empty. WriteNeedsAttention checks each list again, so only the non-empty ones are
        // printed.
        if (result.UnresolvedBindings.Count > 0 ||
            result.MissingBindingArgs.Count > 0 ||
            result.MissingFixtures.Count > 0)
        {
            WriteNeedsAttention(result);
        }
    }

    public string WriteProgressStatus(string currentAction)
    {
        return FormatProgressLine("Seeding test cases", 50);
    }

    private void WriteSeedConfiguration(TestSeedJobOptions options)
    {
        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Configuration")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        ConsoleFormatters.AddConfigRow(table, "Source Database", options.DatabaseType.ToString());
        ConsoleFormatters.AddConfigRow(table, "Max Cases", options.MaxCases.ToString());
        ConsoleFormatters.AddConfigRow(table, "Append Mode", options.Append ? "Yes" : "No");
        // A null or empty log path leaves out the row entirely instead of showing a blank value.
        if (!string.IsNullOrEmpty(options.ExecutionLogFilePath))
        {
            ConsoleFormatters.AddConfigRow(table, "Execution Log", options.ExecutionLogFilePath);
        }

        Console.Write(table);
        Console.Spacing();
    }

    private void WriteSeedStatistics(TestSeedJobResult result)
    {
        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Metric")).Width(30))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")).RightAligned());

        // Executions found, test files created and total test cases always get a row, even when
        // they are zero.
        table.AddRow(ConsoleFormatters.Highlight("Executions Found", AnsiColor.Teal), result.TotalExecutionsFound.ToString());
        table.AddRow(ConsoleFormatters.Highlight("Test Files Created", AnsiColor.Teal), result.TestFilesCreated.ToString());
        table.AddRow(ConsoleFormatters.Highlight("Total Test Cases", AnsiColor.Teal), result.TotalTestCases.ToString());
        // The ETL rows appear when either count is positive. For example, with 0 files created and
        // 2 skipped, both rows are shown, including the "0". Then there is one row per skip
        // reason, indented by two spaces under "ETL Skipped".
        if (result.EtlTestFilesCreated > 0 || result.EtlSkippedCount > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("ETL Test Files Created", AnsiColor.Teal), result.EtlTestFilesCreated.ToString());
            table.AddRow(ConsoleFormatters.Highlight("ETL Skipped", AnsiColor.Teal), result.EtlSkippedCount.ToString());
            foreach (var (reason, count) in result.EtlSkipReasons)
            {
                table.AddRow(ConsoleFormatters.Highlight($"  {reason}", AnsiColor.Teal), count.ToString());
            }
        }
        // Each remaining row appears only when its count is positive. Its value is bold yellow for
        // items needing follow-up, and bold red for errors.
        if (result.NotTestableCount > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Not Testable (manual)", AnsiColor.Teal), ConsoleFormatters.BoldColored(result.NotTestableCount.ToString(), AnsiColor.Yellow));
        }
        if (result.SeedErrors.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Errors", AnsiColor.Teal), ConsoleFormatters.BoldColored(result.SeedErrors.Count.ToString(), AnsiColor.Red));
        }
        if (result.UnmatchedProcedures.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Unmatched Procedures", AnsiColor.Teal), ConsoleFormatters.BoldColored(result.UnmatchedProcedures.Count.ToString(), AnsiColor.Yellow));
        }
        if (result.SkippedCodeUnits.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight(SkippedCodeUnitsLabel, AnsiColor.Teal), ConsoleFormatters.BoldColored(result.SkippedCodeUnits.Count.ToString(), AnsiColor.Yellow));
        }
        if (result.UnresolvedBindings.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Unresolved Bindings", AnsiColor.Teal), ConsoleFormatters.BoldColored(result.UnresolvedBindings.Count.ToString(), AnsiColor.Yellow));
        }
        if (result.MissingBindingArgs.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Missing Binding Args", AnsiColor.Teal), ConsoleFormatters.BoldColored(result.MissingBindingArgs.Count.ToString(), AnsiColor.Yellow));
        }
        if (result.MissingFixtures.Count > 0)
        {
            table.AddRow(ConsoleFormatters.Highlight("Missing Fixtures", AnsiColor.Teal), ConsoleFormatters.BoldColored(result.MissingFixtures.Count.ToString(), AnsiColor.Yellow));
        }

        Console.Write(table);
        Console.Spacing();
    }

    private void WriteSeedErrors(IEnumerable<string> errors)
    {
        Console.Separator();
        Console.MarkupLine(ConsoleFormatters.Bold("Seed Errors", noEscape: true));
        Console.Spacing();

        foreach (var error in errors)
        {
            // Spectre's EscapeMarkup doubles square brackets, so error text such as a bracketed
            // identifier is printed literally instead of being read as a style tag.
            Console.MarkupLine($"  {ConsoleFormatters.ErrorColor(error.EscapeMarkup())}");
        }

        Console.Spacing();
    }

    private void WriteUnmatchedProcedures(IEnumerable<string> procedures)
    {
        Console.Separator();
        Console.MarkupLine(ConsoleFormatters.Bold("Unmatched Procedures", noEscape: true));
        Console.Spacing();

        foreach (var procedure in procedures)
        {
            // Procedure names are escaped for the same reason and dimmed, because they are
            // informational.
            Console.MarkupLine($"  {ConsoleFormatters.Dim(procedure.EscapeMarkup())}");
        }

        Console.Spacing();
    }

    /// <summary>
    /// "Not Testable — Manual Validation Only": objects that produce no
    /// comparable result set, with a short reason, the same
    /// manual-validation-only fate test capture/validate applies to them.
    /// </summary>
    private void WriteManualValidationOnly(IEnumerable<TestSeedNotTestableUnit> units)
    {
        Console.Separator();
        Console.MarkupLine(ConsoleFormatters.Bold("Not Testable — Manual Validation Only", noEscape: true));
        Console.Spacing();

        // The fixed explanation is escaped before dimming, then followed by a blank line that
        // separates it from the list of units.
        Console.MarkupLine($"  {ConsoleFormatters.Dim("These objects produce no comparable result set, so `scai test capture` / `validate` skip them.".EscapeMarkup())}");
        Console.Spacing();

        foreach (var unit in units)
        {
            // Name and reason are joined into one string first and escaped together, giving one
            // "name: reason" line per unit.
            Console.MarkupLine($"  {ConsoleFormatters.Dim($"{unit.Name}: {unit.Reason}".EscapeMarkup())}");
        }

        Console.Spacing();
    }

    private void WriteSkippedCodeUnits(IEnumerable<SkippedCodeUnitInfo> skippedCodeUnits)
    {
        Console.Separator();
        Console.MarkupLine(ConsoleFormatters.Bold(SkippedCodeUnitsLabel, noEscape: true));
        Console.Spacing();

        foreach (var unit in skippedCodeUnits)
        {
            // Each line shows the unit's name, its Id in parentheses and the reason, in the
            // warning colour.
            Console.MarkupLine($"  {ConsoleFormatters.WarningColor($"{unit.Name} ({unit.Id}): {unit.Reason}")}");
        }

        Console.Spacing();
    }

    /// <summary>
    /// Lists the unresolved bindings, missing binding arguments and missing
    /// fixtures that must be dealt with before capture.
    /// </summary>
    private void WriteNeedsAttention(TestSeedJobResult result)
    {
        Console.Separator();
        Console.MarkupLine(ConsoleFormatters.Bold("Needs attention before capture", noEscape: true));
        Console.Spacing();

        if (result.UnresolvedBindings.Count > 0)
        {
            // All unresolved bindings go on one comma-separated line, so ["a", "b"] prints as "a,
            // b".
            Console.MarkupLine($"  {ConsoleFormatters.BoldColored("Unresolved bindings", AnsiColor.Yellow)} — fill source/target before `scai test capture`:");
            Console.MarkupLine($"    {string.Join(", ", result.UnresolvedBindings).EscapeMarkup()}");
        }

        if (result.MissingBindingArgs.Count > 0)
        {
            Console.MarkupLine($"  {ConsoleFormatters.BoldColored("Missing --bindings-args", AnsiColor.Yellow)} — the shell script needs these positions; re-seed supplying them:");
            // Each missing position gets a "$" prefix before joining, so [1, 3] prints as "$1,
            // $3". The escape is applied to the joined string.
            Console.MarkupLine($"    {string.Join(", ", result.MissingBindingArgs.ConvertAll(p => $"${p}")).EscapeMarkup()}");
        }

        if (result.MissingFixtures.Count > 0)
        {
            Console.MarkupLine($"  {ConsoleFormatters.BoldColored("Missing fixtures", AnsiColor.Yellow)} — stage the file, then set its fixture path:");
            // Unlike the bindings, fixtures are listed one per line, dimmed and escaped.
            foreach (var fixture in result.MissingFixtures)
            {
                Console.MarkupLine($"    {ConsoleFormatters.Dim(fixture.EscapeMarkup())}");
            }
        }

        Console.Spacing();
    }
}
