/*
 * Prints aggregate package statistics as fixed labelled lines, then lists each classification with
 * its count in a stable, sorted order.
 */
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Etl;

public sealed class TerminalEtlStatsResultWriter(IAnsiConsole console)
    : ISimpleResultWriter<SsisStats>
{
    public void WriteResults(SsisStats value)
    {
        console.MarkupLine($"Total Packages: {value.TotalPackages}");
        console.MarkupLine($"AI Analysis - Pending: {value.Pending}");
        console.MarkupLine($"AI Analysis - Done:    {value.Done}");
        console.MarkupLine($"Packages with Scripts: {value.WithScripts}");
        console.MarkupLine("Classifications:");
        // Ordinal comparison sorts keys by character code, giving the same order on every run
        // regardless of culture; keys are escaped because they may contain brackets.
        foreach (var (key, count) in value.Classifications.OrderBy(kv => kv.Key, StringComparer.Ordinal))
            console.MarkupLine($"  {Markup.Escape(key)}: {count}");
    }
}
