/*
 * Prints every field of one dynamic SQL occurrence, along with the code unit it belongs to, as a
 * Field/Value table. The view pairs the occurrence with its code unit. SqlDynamicFormatters turns
 * the status, category and optional values into display text.
 */
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Terminal writer for a single SQL dynamic occurrence.
/// Displays all fields of the occurrence in a detailed table.
/// </summary>
public sealed class TerminalSqlDynamicOccurrenceResultWriter : ISimpleResultWriter<SqlDynamicOccurrenceView>
{
    private readonly IAnsiConsole _console;

    public TerminalSqlDynamicOccurrenceResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(SqlDynamicOccurrenceView view)
    {
        DynamicSqlOccurrence occurrence = view.Occurrence;
        DynamicSqlCodeUnit codeUnit = view.CodeUnit;

        _console.Spacing();
        _console.Header($"Occurrence #{occurrence.Id}");

        var detailTable = ConsoleFormatters
            .CreateTable()
            .AddColumn("Field")
            .AddColumn("Value");

        // Numeric fields are printed with plain ToString. Status, category, complexity and
        // classification go through the shared formatters, so they read the same as in the other
        // dynamic SQL writers.
        detailTable.AddRow("ID", occurrence.Id.ToString());
        detailTable.AddRow("Line", occurrence.Line.ToString());
        detailTable.AddRow("Status", SqlDynamicFormatters.FormatStatus(occurrence.Status));
        detailTable.AddRow("Category", SqlDynamicFormatters.FormatCategory(occurrence.Category));
        detailTable.AddRow("Complexity", SqlDynamicFormatters.FormatOptional(occurrence.Complexity));
        detailTable.AddRow("SQL Classification", SqlDynamicFormatters.FormatOptional(occurrence.SqlClassification));
        // Code unit ID, procedure name and file name are free text, so each is escaped. Brackets
        // in identifiers or paths then print literally instead of being parsed as Spectre markup.
        detailTable.AddRow("Code Unit", codeUnit.CodeUnitId.EscapeMarkup());
        detailTable.AddRow("Procedure", codeUnit.ProcedureName.EscapeMarkup());
        detailTable.AddRow("File", codeUnit.FileName.EscapeMarkup());

        // Notes and generated SQL get a row only when non-empty. A null or empty value leaves that
        // row out of the table rather than showing a blank value.
        if (!string.IsNullOrEmpty(occurrence.Notes))
        {
            detailTable.AddRow("Notes", occurrence.Notes.EscapeMarkup());
        }

        if (!string.IsNullOrEmpty(occurrence.GeneratedSql))
        {
            detailTable.AddRow("Generated SQL", occurrence.GeneratedSql.EscapeMarkup());
        }

        _console.Write(detailTable);
        _console.Spacing();
    }
}
