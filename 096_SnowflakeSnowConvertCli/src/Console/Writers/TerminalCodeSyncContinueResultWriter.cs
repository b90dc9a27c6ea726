/*
 * Summarises a sync-continue result read from the string-keyed ResyncDetails dictionary. It always
 * prints a success line and the applied count. Ignored and adopted counts are printed only when
 * positive. It then prints either an all-resolved message or the remaining counts with next steps.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Cli.Commands.Code;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public sealed class TerminalCodeSyncContinueResultWriter : ISimpleResultWriter<CodeSyncContinueResult>
{
    private readonly IAnsiConsole _console;

    public TerminalCodeSyncContinueResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(CodeSyncContinueResult result)
    {
        var details = result.ResyncDetails;
        _console.Success("Sync-apply complete");
        // Applied and Remaining are printed as stored strings without parsing, defaulting to "0"
        // when the key is absent.
        var applied = details.GetValueOrDefault("MidwayResync.Applied", "0");
        _console.InfoLine("Entries applied", applied);
        // A missing, non-numeric or zero value fails this test, so the line is skipped.
        if (int.TryParse(details.GetValueOrDefault("MidwayResync.Ignored"), out var ignored) && ignored > 0)
        {
            _console.InfoLine("Entries ignored", ignored.ToString());
        }
        if (int.TryParse(details.GetValueOrDefault("MidwayResync.Adopted"), out var adopted) && adopted > 0)
        {
            _console.InfoLine("Entries adopted", adopted.ToString());
        }
        // This is an exact, case-sensitive match, so "true" or a missing key takes the else
        // branch.
        if (details.GetValueOrDefault("MidwayResync.AllResolved") == "True")
        {
            _console.Success("All entries resolved. Remaining mappings file removed.");
        }
        else
        {
            var remaining = details.GetValueOrDefault("MidwayResync.Remaining", "0");
            _console.InfoLine("Remaining entries", remaining);
            if (int.TryParse(details.GetValueOrDefault("MidwayResync.Orphans"), out var orphans) && orphans > 0)
            {
                _console.InfoLine("Snowflake-only orphans", orphans.ToString());
            }
            // Next steps appear only when Remaining parses to a positive number; a missing key
            // yields "0", so none are shown.
            if (int.TryParse(remaining, out var remainingCount) && remainingCount > 0)
            {
                _console.NextSteps(
                    "Review remaining-mappings.yml: set snowflake_path to resolve, action: ignore to exclude, or action: adopt to register new snowflake objects",
                    "Run 'scai code sync --continue' again to apply changes");
            }
        }
    }
}
