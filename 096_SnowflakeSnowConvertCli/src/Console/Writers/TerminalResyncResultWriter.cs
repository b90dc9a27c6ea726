/*
 * Prints the code units a resync changed. When there are none, it writes a warning and stops.
 * Otherwise it writes a table of code unit ID, path and file type, followed by a success line that
 * gives the count.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry.Models;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public sealed class TerminalResyncResultWriter : ISimpleResultWriter<ResyncResult>
{
    private readonly IAnsiConsole _console;

    public TerminalResyncResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(ResyncResult result)
    {
        var codeUnits = result.ResyncedCodeUnits;

        // The early return means an empty result shows only the warning, with no table or success
        // message.
        if (codeUnits.Count == 0)
        {
            _console.MarkupLine(ConsoleFormatters.WarningColor("No modified files found to resync."));
            return;
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Code Unit ID")
            .AddColumn("Path")
            .AddColumn("File Type");

        foreach (var codeUnit in codeUnits)
        {
            table.AddSafeRow(codeUnit.CodeUnitId, codeUnit.Path, codeUnit.FileType);
        }

        _console.Write(table);
        _console.MarkupLine(ConsoleFormatters.SuccessColor($"Successfully resynced {codeUnits.Count} code unit(s)."));
    }
}
