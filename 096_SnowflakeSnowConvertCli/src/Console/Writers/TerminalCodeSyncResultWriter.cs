/*
 * Prints the outcome of a code sync: a success line, the project path, the source and converted
 * file counts, and then a mapping summary built from the MappingDetails strings. The next-step
 * instructions are printed after the summary in every case, even when every code unit was
 * auto-resolved.
 */
using System.Collections.Generic;
using System.IO;
using Snowflake.SnowConvert.Cli.Commands.Code;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

public sealed class TerminalCodeSyncResultWriter : ISimpleResultWriter<CodeSyncResult>
{
    private readonly IAnsiConsole _console;

    public TerminalCodeSyncResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    public void WriteResults(CodeSyncResult result)
    {
        _console.Success("Code sync completed successfully");
        _console.InfoLine("Project created at", result.ProjectPath);
        _console.InfoLine("Source files", $"{result.SourceFileCount} files");
        _console.InfoLine("Converted files", $"{result.ConvertedFileCount} files");
        WriteMappingSummary(result.MappingDetails, result.MappingFilePath);

        _console.NextSteps(
            $"Review remaining-mappings.yml at {result.MappingFilePath}",
            "For each entry, set action: ignore (exclude from retying), adopt (register as new), or set snowflake_path from possible_matches to resolve",
            "Run 'scai code sync --continue' to apply changes and refresh target names");
    }

    private void WriteMappingSummary(Dictionary<string, string> details, string mappingFilePath)
    {
        // When the details lack a path, it falls back to complete-mappings.yml beside the
        // remaining-mappings file; for example, "out/remaining-mappings.yml" gives
        // "out/complete-mappings.yml".
        var completeMappingsPath = details.GetValueOrDefault(
            "MidwayMapping.CompleteMappingsPath",
            System.IO.Path.Combine(System.IO.Path.GetDirectoryName(mappingFilePath), "complete-mappings.yml"));

        // Only the exact string "True" counts, so a missing key is treated as nothing remaining
        // and takes the early return that skips the counts.
        var hasRemaining = details.GetValueOrDefault("MidwayMapping.HasRemaining") == "True";
        if (!hasRemaining)
        {
            _console.Success("All code units auto-resolved. No manual mapping needed.");
            _console.InfoLine("Complete mappings", completeMappingsPath);
            return;
        }

        // Each count is printed as its stored string, with "0" shown when the key is missing.
        _console.InfoLine("Auto-resolved", details.GetValueOrDefault("MidwayMapping.AutoResolved", "0"));
        _console.InfoLine("Unmatched source", details.GetValueOrDefault("MidwayMapping.UnmatchedSource", "0"));
        _console.InfoLine("Missing target metadata", details.GetValueOrDefault("MidwayMapping.NoTargetInfo", "0"));
        _console.InfoLine("Unmatched snowflake", details.GetValueOrDefault("MidwayMapping.UnmatchedSnowflake", "0"));
        _console.InfoLine("Complete mappings", completeMappingsPath);
        _console.InfoLine("Remaining mappings", mappingFilePath);

        // The warning appears only when NeedsAction parses to a positive integer; a missing or
        // non-numeric value prints nothing.
        if (int.TryParse(details.GetValueOrDefault("MidwayMapping.NeedsAction"), out var needsAction) && needsAction > 0)
        {
            _console.Warning($"{needsAction} entries need a snowflake_path before running sync --continue.");
        }
    }
}
