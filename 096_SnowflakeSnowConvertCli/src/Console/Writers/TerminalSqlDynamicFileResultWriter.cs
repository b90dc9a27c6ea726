/*
 * Writes a header for one file and its code unit count. It then hands each code unit to the
 * injected code unit writer, which does all of the per-unit rendering.
 */
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;
using Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public sealed class TerminalSqlDynamicFileResultWriter : ISimpleResultWriter<SqlDynamicFileView>
{
    private readonly IAnsiConsole _console;
    private readonly ISimpleResultWriter<SqlDynamicCodeUnitView> _codeUnitWriter;

    public TerminalSqlDynamicFileResultWriter(
        IAnsiConsole console,
        ISimpleResultWriter<SqlDynamicCodeUnitView> codeUnitWriter)
    {
        _console = console;
        _codeUnitWriter = codeUnitWriter;
    }

    public void WriteResults(SqlDynamicFileView view)
    {
        _console.Spacing();
        _console.Header($"File: {view.Filename}");
        _console.MarkupLine($"Code units: {view.CodeUnits.Count.ToString().Bold()}");
        _console.Spacing();

        foreach (var codeUnit in view.CodeUnits)
        {
            // Each unit is wrapped in a new view that carries the file's IncludeCode flag, so
            // whether source is printed follows the file-level setting.
            _codeUnitWriter.WriteResults(new SqlDynamicCodeUnitView(codeUnit, view.IncludeCode));
        }
    }
}
