/*
 * Prints aggregate workflow statistics as labelled lines, then a blank line and each
 * classification with its count.
 */
using Snowflake.SnowConvert.Assessment.Services.Informatica;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Etl;

public sealed class TerminalInformaticaStatsResultWriter(IAnsiConsole console)
    : ISimpleResultWriter<InformaticaStats>
{
    public void WriteResults(InformaticaStats value)
    {
        console.MarkupLine($"Total Workflows: {value.TotalWorkflows}");
        console.MarkupLine($"AI Analysis - Pending: {value.Pending}");
        console.MarkupLine($"AI Analysis - Done: {value.Done}");
        console.MarkupLine($"With Custom Transforms: {value.WithCustomTransforms}");
        console.WriteLine();
        console.MarkupLine("Classifications:");
        // Keys come out in the collection's own enumeration order, not sorted; each key is escaped
        // since it may contain brackets.
        foreach (var (key, count) in value.Classifications)
            console.MarkupLine($"  {Markup.Escape(key)}: {count}");
    }
}
