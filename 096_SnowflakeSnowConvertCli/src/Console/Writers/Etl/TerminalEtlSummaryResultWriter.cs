/*
 * Writes the summary text as it is, through plain WriteLine so any brackets in it print literally
 * instead of as markup.
 */
using Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Etl;

public sealed class TerminalEtlSummaryResultWriter(IAnsiConsole console)
    : ISimpleResultWriter<EtlSectionedText>
{
    public void WriteResults(EtlSectionedText value)
        => console.WriteLine(value.Text);
}
