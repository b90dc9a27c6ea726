/*
 * Writes the details of one dynamic SQL code unit. It starts with a field/value table of the
 * unit's metadata. When the unit has occurrences, it adds a table listing each one with its line,
 * status, category and complexity. The procedure source is added only when the view asks for it.
 * The file-level writer calls this once for each code unit.
 */
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public sealed class TerminalSqlDynamicCodeUnitResultWriter : ISimpleResultWriter<SqlDynamicCodeUnitView>
{
    private readonly IAnsiConsole _console;

    public TerminalSqlDynamicCodeUnitResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(SqlDynamicCodeUnitView view)
    {
        var codeUnit = view.CodeUnit;
        _console.Header(codeUnit.ProcedureName);
        var infoTable = ConsoleFormatters.CreateTable()
            .AddColumn("Field")
            .AddColumn("Value")
            .AddRow("Code Unit ID", codeUnit.CodeUnitId.EscapeMarkup())
            .AddRow("Procedure", codeUnit.ProcedureName.EscapeMarkup())
            .AddRow("File", codeUnit.FileName.EscapeMarkup())
            .AddRow("Start Line", codeUnit.CodeUnitStartLine.ToString())
            .AddRow("Lines of Code", codeUnit.LinesOfCode.ToString())
            .AddRow("Occurrences", codeUnit.Occurrences.Count.ToString());

        _console.Write(infoTable);
        _console.Spacing();

        if (codeUnit.Occurrences.Count > 0)
        {
            var occurrencesTable = ConsoleFormatters.CreateTable()
                .AddColumn("ID")
                .AddColumn("Line")
                .AddColumn("Status")
                .AddColumn("Category")
                .AddColumn("Complexity");

            foreach (var occurrence in codeUnit.Occurrences)
            {
                occurrencesTable.AddRow(
                    occurrence.Id.ToString(),
                    occurrence.Line.ToString(),
                    SqlDynamicFormatters.FormatStatus(occurrence.Status),
                    SqlDynamicFormatters.FormatCategory(occurrence.Category),
                    SqlDynamicFormatters.FormatOptional(occurrence.Complexity)
                );
            }

            _console.Write(occurrencesTable);
            _console.Spacing();
        }

        // The source is printed dimmed, and only when IncludeCode is set and the procedure text is
        // neither null nor empty.
        if (view.IncludeCode && !string.IsNullOrEmpty(codeUnit.Procedure))
        {
            _console.Header("Procedure Source");
            _console.DimLine(codeUnit.Procedure);
            _console.Spacing();
        }
    }
}
