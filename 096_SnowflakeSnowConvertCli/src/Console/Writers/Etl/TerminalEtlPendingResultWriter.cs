/*
 * Prints one line per package with its name and relative path, both escaped so square brackets
 * print literally instead of being parsed as Spectre markup.
 */
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Etl;

public sealed class TerminalEtlPendingResultWriter(IAnsiConsole console)
    : ISimpleResultWriter<SsisPackage>
{
    public void WriteResults(SsisPackage value)
        => console.MarkupLine(
            $"Name: {Markup.Escape(value.Name)}" +
            $" | Relative Path: {Markup.Escape(value.Path)}");
}
