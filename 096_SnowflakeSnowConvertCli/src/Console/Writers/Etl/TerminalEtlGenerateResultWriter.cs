/*
 * Prints the output path of a generate result as plain text, so brackets in it are not read as
 * markup.
 */
using Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Etl;

public sealed class TerminalEtlGenerateResultWriter(IAnsiConsole console)
    : ISimpleResultWriter<EtlGenerateOutput>
{
    public void WriteResults(EtlGenerateOutput value)
        => console.WriteLine(value.Path);
}
