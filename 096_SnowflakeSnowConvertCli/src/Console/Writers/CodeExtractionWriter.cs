/*
 * Writes the console output of a code extraction run. Before the run, WriteOptions prints a
 * configuration table that shows only the options that are set. After the run, WriteResults sorts
 * each extracted file into one of three groups: extracted when Success, skipped when Skipped, and
 * failed when neither is true. It then prints per-type counts with a total, capped lists of
 * skipped and failed objects, an optional per-database table and the elapsed time. Progress lines
 * are returned as strings rather than written.
 */
using System;
using System.Linq;
using Spectre.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Console writer for <c>scai code extract</c>: the configuration before the run, then the counts
/// per object type, the skipped and failed objects and the per-database summaries. The JSON
/// counterpart is <see cref="Json.JsonCodeExtractionWriter"/>.
/// </summary>
public class CodeExtractionWriter : JobWriterBase, IResultWriter<CodeExtractionOptions, CodeExtractionResult>
{
    /// <summary>
    /// This limit caps the rows in each skipped or failed list, and WriteObjectList prints a "more"
    /// line for any rows beyond it.
    /// </summary>
    private const int MaxListedObjects = 20;

    public override string JobTitle => "Code Extraction";

    public CodeExtractionWriter(IAnsiConsole console) : base(console) { }

    public void WriteOptions(CodeExtractionOptions options)
    {
        // InitializeJob runs before anything is written, so the configuration table comes after
        // whatever it sets up.
        InitializeJob();

        var configTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Configuration")).Width(25))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Value")));

        ConsoleFormatters.AddConfigRow(configTable, "Source Connection", options.CredentialsId);
        ConsoleFormatters.AddConfigRow(configTable, "Source Database Type", options.DatabaseType.ToString());
        if (!string.IsNullOrEmpty(options.OutputPath))
        {
            ConsoleFormatters.AddConfigRow(configTable, "Output Path", ConsoleFormatters.FormatPath(options.OutputPath));
        }

        // The property pattern is false for null as well as for an empty list, so both cases leave
        // out the row.
        if (options.DatabaseFilters is { Count: > 0 })
        {
            ConsoleFormatters.AddConfigRow(configTable, "Databases", string.Join(", ", options.DatabaseFilters));
        }

        if (options.SchemaFilters is { Count: > 0 })
        {
            ConsoleFormatters.AddConfigRow(configTable, "Schemas", string.Join(", ", options.SchemaFilters));
        }

        if (options.ObjectTypes is { Length: > 0 })
        {
            ConsoleFormatters.AddConfigRow(configTable, "Object Types", string.Join(", ", options.ObjectTypes));
        }

        // Only the number of selectors is shown, not the selectors themselves.
        if (options.ObjectDefinitionSelectors.Length > 0)
        {
            ConsoleFormatters.AddConfigRow(configTable, "Selected Objects", options.ObjectDefinitionSelectors.Length.ToString());
        }

        // The overwrite row is always printed, as Yes or No.
        ConsoleFormatters.AddConfigRow(configTable, "Overwrite Existing Files", options.Overwrite ? "Yes" : "No");

        Console.Write(configTable);
        Console.Spacing();
    }

    public void WriteResults(CodeExtractionResult result)
    {
        var files = result.ExtractedObjectFiles;
        // Failed means neither Success nor Skipped. A file flagged as both Success and Skipped
        // would count as extracted and as skipped.
        var failed = files.Where(r => !r.Success && !r.Skipped).ToList();
        var skipped = files.Where(r => r.Skipped).ToList();
        // Summaries that are null count as zero database errors, and so do summaries whose Error
        // is null or empty.
        var databaseErrors = result.DatabaseSummaries?.Count(s => !string.IsNullOrEmpty(s.Error)) ?? 0;

        // The header gets the sum of failed objects and failing databases. For example, 2 failed
        // files plus 1 database with an error passes 3.
        WriteCompletionHeader(failed.Count + databaseErrors);

        var statsTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Object Type")))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Extracted")).RightAligned())
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Skipped")).RightAligned())
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Failed")).RightAligned());

        // Groups are keyed on the type's string form and sorted ordinally, which keeps the row
        // order the same whatever the culture.
        foreach (var group in files.GroupBy(r => r.ObjectType.ToString()).OrderBy(g => g.Key, StringComparer.Ordinal))
        {
            statsTable.AddRow(
                group.Key.EscapeMarkup(),
                ConsoleFormatters.SuccessColor(group.Count(r => r.Success).ToString()),
                ConsoleFormatters.WarningColor(group.Count(r => r.Skipped).ToString()),
                ConsoleFormatters.ErrorColor(group.Count(r => !r.Success && !r.Skipped).ToString()));
        }

        // The total row reuses the skipped and failed lists and recounts the extracted files. Its
        // numbers therefore equal the sums of the rows above.
        statsTable.AddRow(
            ConsoleFormatters.Bold("Total"),
            ConsoleFormatters.BoldColored(files.Count(r => r.Success).ToString(), AnsiColor.Green),
            ConsoleFormatters.BoldColored(skipped.Count.ToString(), AnsiColor.Yellow),
            ConsoleFormatters.BoldColored(failed.Count.ToString(), AnsiColor.Red));

        Console.Write(statsTable);
        Console.Spacing();

        if (skipped.Count > 0)
        {
            Console.Warning($"{skipped.Count} file(s) already exist and were skipped (use --overwrite to replace).");
            // In the skipped list the detail column shows the existing file path.
            WriteObjectList(skipped.Select(r => (r.ObjectName, r.ObjectType.ToString(), r.FilePath)), "Path");
        }

        if (failed.Count > 0)
        {
            Console.Error($"{failed.Count} object(s) could not be extracted.");
            // In the failed list the detail column shows the error message, or "Unknown error"
            // when it is null.
            WriteObjectList(failed.Select(r => (r.ObjectName, r.ObjectType.ToString(), r.ErrorMessage ?? "Unknown error")), "Error");
        }

        // The per-database table is printed only when there is at least one summary.
        if (result.DatabaseSummaries is { Count: > 0 } summaries)
        {
            var databaseTable = ConsoleFormatters.CreateTable()
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Database")))
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Discovered")).RightAligned())
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Extracted")).RightAligned())
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Skipped")).RightAligned())
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Failed")).RightAligned())
                .AddColumn(new TableColumn(ConsoleFormatters.Bold("Error")));

            foreach (var summary in summaries)
            {
                databaseTable.AddRow(
                    summary.Database.EscapeMarkup(),
                    summary.Discovered.ToString(),
                    summary.Extracted.ToString(),
                    summary.Skipped.ToString(),
                    summary.Failed.ToString(),
                    string.IsNullOrEmpty(summary.Error) ? ConsoleFormatters.Dim("-") : ConsoleFormatters.ErrorColor(summary.Error));
            }

            Console.Write(databaseTable);
            Console.Spacing();
        }

        // The duration is the result's end time minus its start time.
        var elapsed = result.EndTime - result.StartTime;
        Console.MarkupLine(ConsoleFormatters.Dim($"Duration: {ConsoleFormatters.FormatElapsedTime(elapsed)}"));
        Console.Spacing();
    }

    public string WriteProgressStatus(string currentAction)
    {
        // The current action is formatted with "Extracting Objects" passed as the second argument
        // and then wrapped as a progress line.
        var formatted = FormatCurrentAction(currentAction, "Extracting Objects");
        return FormatProgressLine(formatted);
    }

    /// <summary>
    /// Lists at most <see cref="MaxListedObjects"/> objects and says how many more there are.
    /// </summary>
    private void WriteObjectList(System.Collections.Generic.IEnumerable<(string Name, string Type, string Detail)> rows, string detailHeader)
    {
        // The rows are materialized once, so the Take below and the Count check read the same list
        // without running the query twice.
        var list = rows.ToList();
        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Object Name")))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold("Type")))
            .AddColumn(new TableColumn(ConsoleFormatters.Bold(detailHeader)));

        // With 25 rows, the first 20 are added to the table and the line below reports "... and 5
        // more".
        foreach (var (name, type, detail) in list.Take(MaxListedObjects))
        {
            // The name and the detail are escaped so that square brackets in them are not read as
            // Spectre markup.
            table.AddRow(name.EscapeMarkup(), ConsoleFormatters.Dim(type), detail.EscapeMarkup());
        }

        Console.Write(table);
        if (list.Count > MaxListedObjects)
        {
            Console.MarkupLine(ConsoleFormatters.Dim($"... and {list.Count - MaxListedObjects} more (see the extraction report)."));
        }

        Console.Spacing();
    }
}
