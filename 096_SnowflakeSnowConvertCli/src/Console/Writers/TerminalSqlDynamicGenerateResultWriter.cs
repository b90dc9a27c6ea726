/*
 * Renders the metadata of a dynamic SQL analysis result as a two-column Metric/Value table, framed
 * by spacing and a header. WriteResults reads only result.Metadata, so the occurrences themselves
 * are not listed here.
 */
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Terminal writer for the SQL dynamic Generate operation results.
/// Displays a summary table with metadata about the analysis.
/// </summary>
public sealed class TerminalSqlDynamicGenerateResultWriter : ISimpleResultWriter<DynamicSqlAnalysisResult>
{
    private readonly IAnsiConsole _console;

    public TerminalSqlDynamicGenerateResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(DynamicSqlAnalysisResult result)
    {
        _console.Spacing();
        _console.Header("Dynamic SQL Analysis Summary");

        var summaryTable = ConsoleFormatters
            .CreateTable()
            .AddColumn("Metric")
            .AddColumn(new TableColumn("Value").RightAligned());

        // The filter code is escaped because Spectre reads square brackets as markup. The numeric
        // rows need no escaping.
        summaryTable.AddRow("Filter code", result.Metadata.FilterCode.EscapeMarkup());
        summaryTable.AddRow("Total code units", result.Metadata.TotalCodeUnits.ToString());
        summaryTable.AddRow("Total occurrences", result.Metadata.TotalOccurrences.ToString());
        // "UTC" is literal text in the format pattern. The timestamp is printed as stored, with no
        // time-zone conversion.
        summaryTable.AddRow("Generated at", result.Metadata.GeneratedAt.ToString("yyyy-MM-dd HH:mm:ss UTC"));

        _console.Write(summaryTable);
        _console.Spacing();
    }
}
