/*
 * Renders an object exclusion analysis to an ANSI console as a series of headed tables.
 * WriteResults is the only public entry point. It always writes a summary of counts and
 * percentages. It then adds sections for the top schemas, version conflicts, duplicate objects and
 * potentially misclassified objects, each only when the result holds data for it. The static
 * helpers FormatCount and FormatCategory build the colored markup strings that the tables share,
 * and each table is followed by spacing to separate the sections.
 */
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Terminal writer for object exclusion analysis results.
/// Formats and displays comprehensive exclusion analysis in a readable terminal format.
/// </summary>
public sealed class TerminalObjectExclusionResultWriter : ISimpleResultWriter<ObjectExclusionResult>
{
    private readonly IAnsiConsole _console;

    public TerminalObjectExclusionResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(ObjectExclusionResult result)
    {
        _console.Spacing();
        _console.Header("Object Exclusion Analysis Summary");
        WriteSummaryTable(result);

        // The schema breakdown uses only the three excludable categories, so it is skipped when
        // all three are empty, even if duplicates or conflicts exist.
        if (result.TempStagingObjects.Any() || result.DeprecatedLegacyObjects.Any() || result.TestingObjects.Any())
        {
            WriteTopSchemas(result);
        }

        // The property pattern is false both when VersionAnalysis is null and when it reports zero
        // conflicts.
        if (result.VersionAnalysis is { TotalVersionConflicts: > 0 })
        {
            WriteVersionConflicts(result.VersionAnalysis);
        }

        if (result.Duplicates.Any())
        {
            WriteDuplicates(result.Duplicates);
        }

        if (result.PotentiallyMisclassifiedObjects.Any())
        {
            WritePotentiallyMisclassified(result.PotentiallyMisclassifiedObjects);
        }
    }

    private void WriteSummaryTable(ObjectExclusionResult result)
    {
        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Metric")
            .AddColumn(new TableColumn("Count").RightAligned());

        // Every percentage in the table is taken against this total, and a total of zero makes
        // FormatCount return fixed text instead of dividing.
        var total = result.AllObjects.Count;

        table.AddRow("Total objects analyzed", total.ToString());
        // Empty rows act as visual separators between the groups of metrics.
        table.AddRow("", "");
        table.AddRow("Temporary/Staging", FormatCount(result.TempStagingObjects.Count, total));
        table.AddRow("Deprecated/Legacy", FormatCount(result.DeprecatedLegacyObjects.Count, total));
        table.AddRow("Testing objects", FormatCount(result.TestingObjects.Count, total));
        table.AddRow("", "");
        table.AddRow("Duplicate files", result.Duplicates.Count.ToString());
        // A missing VersionAnalysis is shown as 0 rather than leaving the cell empty.
        table.AddRow("Version conflicts", (result.VersionAnalysis?.TotalVersionConflicts ?? 0).ToString());

        // This row appears only when there is at least one flagged object, and its count is in the
        // warning color.
        if (result.PotentiallyMisclassifiedObjects.Count > 0)
        {
            table.AddRow("Potentially misclassified", result.PotentiallyMisclassifiedObjects.Count.ToString().WarningColor());
        }

        table.AddRow("", "");
        // The excludable total is read from the result rather than summed here, and both of its
        // cells are bold.
        table.AddRow(
            "Potentially excludable".Bold(),
            FormatCount(result.TotalPotentiallyExcludable, total).Bold(true));

        _console.Write(table);
        _console.Spacing();
    }

    private void WriteTopSchemas(ObjectExclusionResult result)
    {
        // The objects are grouped by the pair of schema and category, so one schema can give
        // several rows. For example, a schema with 3 TempStaging objects and 1 Testing object
        // gives rows of 3 and 1. The ten largest groups are kept, and ties stay in the order the
        // groups were first seen.
        _console.Header("Top Schemas by Category");

        // Get top schemas across all excludable categories
        var topSchemas = result.TempStagingObjects
            .Concat(result.DeprecatedLegacyObjects)
            .Concat(result.TestingObjects)
            .GroupBy(o => (o.Schema, o.Category))
            .Select(g => new { g.Key.Schema, g.Key.Category, Count = g.Count() })
            .OrderByDescending(x => x.Count)
            .Take(10)
            .ToList();

        // The header has already been written by the time this empty check returns.
        if (topSchemas.Count == 0)
            return;

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Schema")
            .AddColumn("Category")
            .AddColumn(new TableColumn("Objects").RightAligned());

        foreach (var item in topSchemas)
        {
            // Names are escaped so that square brackets in a schema name are not parsed as Spectre
            // markup.
            table.AddRow(
                item.Schema.EscapeMarkup(),
                FormatCategory(item.Category),
                item.Count.ToString());
        }

        _console.Write(table);
        _console.Spacing();
    }

    private void WriteVersionConflicts(VersionAnalysisResult versionAnalysis)
    {
        _console.Header("Version Conflicts");
        // This count comes from TotalVersionConflicts, so it can differ from the number of rows
        // listed below.
        _console.MarkupLine($"Found {versionAnalysis.TotalVersionConflicts.ToString().WarningColor()} objects with multiple versions.");

        // Only the five groups with the most versions are listed.
        var topConflicts = versionAnalysis.VersionGroups
            .OrderByDescending(g => g.VersionCount)
            .Take(5)
            .ToList();

        // Even with no rows, the section still ends with spacing so the next header stays
        // separated.
        if (topConflicts.Count == 0)
        {
            _console.Spacing();
            return;
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Base Name")
            .AddColumn(new TableColumn("Versions").RightAligned())
            .AddColumn("Has Production");

        foreach (var conflict in topConflicts)
        {
            // A group shows "Yes" exactly when it has a non-null ProductionVersion.
            table.AddRow(
                conflict.BaseName.EscapeMarkup(),
                conflict.VersionCount.ToString(),
                conflict.ProductionVersion != null ? ConsoleFormatters.SuccessColor("Yes") : ConsoleFormatters.ErrorColor("No"));
        }

        _console.Write(table);
        _console.Spacing();
    }

    private void WriteDuplicates(IReadOnlyList<DuplicateGroup> duplicates)
    {
        _console.Header("Duplicate Objects");
        // This count is the number of duplicate groups, not the number of files.
        _console.MarkupLine($"Found {duplicates.Count.ToString().WarningColor()} objects in multiple files.");

        var topDuplicates = duplicates
            .OrderByDescending(d => d.TotalFiles)
            .Take(5)
            .ToList();

        if (topDuplicates.Count == 0)
        {
            _console.Spacing();
            return;
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Object Name")
            .AddColumn(new TableColumn("Files").RightAligned())
            .AddColumn("Primary File");

        foreach (var dup in topDuplicates)
        {
            // Only the file name of the primary source is shown, because Path.GetFileName strips
            // its directory.
            table.AddRow(dup.FullName.EscapeMarkup(), dup.TotalFiles.ToString(), Path.GetFileName(dup.Primary.SourceFile)
                .EscapeMarkup());
        }

        _console.Write(table);
        _console.Spacing();
    }

    private void WritePotentiallyMisclassified(IReadOnlyDictionary<string, MisclassificationImpact> misclassified)
    {
        _console.Header("Potentially Misclassified Objects");
        // The "3+" threshold is fixed message text, and this method does no filtering by it.
        _console.MarkupLine($"{misclassified.Count.ToString().WarningColor()} deprecated objects are referenced by 3+ normal objects and may need review.");

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Object")
            .AddColumn(new TableColumn("Normal Dependents").RightAligned());

        // The dictionary keys are full object names. The ten entries with the most normal
        // dependents are shown.
        foreach (var (objFullName, impact) in misclassified.OrderByDescending(kv => kv.Value.NormalDependentCount).Take(10))
        {
            table.AddRow(
                objFullName.EscapeMarkup(),
                impact.NormalDependentCount.ToString());
        }

        _console.Write(table);
        _console.Spacing();
    }

    private static string FormatCategory(ExclusionCategory category)
    {
        // Each known category gets its own color, and any other value falls back to plain escaped
        // text.
        return category switch
        {
            ExclusionCategory.TempStaging => ConsoleFormatters.WarningColor(category.ToString()),
            ExclusionCategory.DeprecatedLegacy => ConsoleFormatters.Highlight(category.ToString(), Color.Orange1),
            ExclusionCategory.Testing => ConsoleFormatters.Highlight(category.ToString(), AnsiColor.Blue),
            _ => category.ToString().EscapeMarkup()
        };
    }

    private static string FormatCount(int count, int total)
    {
        // This guard prevents a division by zero when no objects were analyzed.
        if (total == 0)
            return "0 (0.0%)";

        // For example, 3 of 12 is 25.0, which shows as "3 (25.0%)" in red. The value 1 of 12 is
        // 8.3, which is green. The color thresholds test the unrounded value, so 19.96 prints as
        // "20.0%" but is yellow.
        var percent = (count * 100.0) / total;
        var text = $"{count} ({percent:F1}%)";

        return percent switch
        {
            >= 20 => ConsoleFormatters.Highlight(text, AnsiColor.Red),
            >= 10 => ConsoleFormatters.Highlight(text, AnsiColor.Yellow),
            _ => ConsoleFormatters.Highlight(text, AnsiColor.Green)
        };
    }
}
