/*
 * Shows dynamic SQL statistics: a bolded total, then up to two distribution tables. One breaks the
 * total down by status with counts and percentages, the other by category with counts only.
 * WriteResults skips each table when its count dictionary is empty. Each helper lists its entries
 * from the highest count down.
 */
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Terminal writer for SQL dynamic statistics results.
/// Displays total occurrences and distribution tables by status and category.
/// </summary>
public sealed class TerminalSqlDynamicStatsResultWriter : ISimpleResultWriter<DynamicSqlAnalysisStats>
{
    private readonly IAnsiConsole _console;

    public TerminalSqlDynamicStatsResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(DynamicSqlAnalysisStats stats)
    {
        _console.Spacing();
        _console.Header("Dynamic SQL Analysis Statistics");
        _console.MarkupLine($"Total occurrences: {stats.Total.ToString().Bold()}");
        _console.Spacing();

        if (stats.StatusCounts.Count > 0)
        {
            WriteStatusDistribution(stats);
        }

        if (stats.CategoryCounts.Count > 0)
        {
            WriteCategoryDistribution(stats);
        }
    }

    private void WriteStatusDistribution(DynamicSqlAnalysisStats stats)
    {
        _console.Header("Status Distribution");

        var statusTable = ConsoleFormatters
            .CreateTable()
            .AddColumn("Status")
            .AddColumn(new TableColumn("Count").RightAligned())
            .AddColumn(new TableColumn("Percentage").RightAligned());

        // OrderByDescending is a stable sort, so statuses with equal counts keep the dictionary's
        // enumeration order.
        foreach (var (status, count) in stats.StatusCounts.OrderByDescending(kv => kv.Value))
        {
            // Percentages are taken against stats.Total, not against the sum of the status counts.
            // For 3 of 8 occurrences the row reads 37.5%. A zero total gives 0.0% instead of
            // dividing by zero.
            double percentage = stats.Total > 0 ? (count * 100.0 / stats.Total) : 0;
            statusTable.AddRow(
                SqlDynamicFormatters.FormatStatus(status),
                count.ToString(),
                $"{percentage:F1}%");
        }

        _console.Write(statusTable);
        _console.Spacing();
    }

    private void WriteCategoryDistribution(DynamicSqlAnalysisStats stats)
    {
        _console.Header("Category Distribution");

        var categoryTable = ConsoleFormatters
            .CreateTable()
            .AddColumn("Category")
            .AddColumn(new TableColumn("Count").RightAligned());

        foreach (var (category, count) in stats.CategoryCounts.OrderByDescending(kv => kv.Value))
        {
            // Category names are raw strings, so they are escaped here. Statuses in the other
            // table go through FormatStatus instead.
            categoryTable.AddRow(category.EscapeMarkup(), count.ToString());
        }

        _console.Write(categoryTable);
        _console.Spacing();
    }
}
