/*
 * Prints one line per workflow with its name and relative path, both escaped so brackets are not
 * parsed as Spectre markup.
 */
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Etl;

public sealed class TerminalInformaticaPendingResultWriter(IAnsiConsole console)
    : ISimpleResultWriter<InformaticaWorkflow>
{
    public void WriteResults(InformaticaWorkflow value)
        => console.MarkupLine(
            $"Name: {Markup.Escape(value.Name)}" +
            $" | Relative Path: {Markup.Escape(value.Path)}");
}
