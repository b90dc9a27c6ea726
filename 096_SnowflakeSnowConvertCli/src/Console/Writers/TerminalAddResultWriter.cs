/*
 * Prints a next-step hint to run code conversion after an add command, but only when the result
 * says the engine ran; otherwise nothing is written.
 */
using Snowflake.SnowConvert.Cli.Commands.Code;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public sealed class TerminalAddResultWriter : ISimpleResultWriter<AddCommandResult>
{
    private readonly IAnsiConsole _console;

    public TerminalAddResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(AddCommandResult result)
    {
        if (result.EngineRan)
        {
            _console.NextSteps("Run 'scai code convert' to convert your code to Snowflake.");
        }
    }
}
