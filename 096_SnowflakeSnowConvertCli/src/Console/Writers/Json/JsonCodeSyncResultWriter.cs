/*
 * Builds the JSON result for code sync from the result's paths and file counts plus string
 * counters in MappingDetails, which are parsed to integers. Whether anything remains unresolved
 * decides both allResolved and whether the confirmation file path is reported.
 */
using System.Collections.Generic;
using System.IO;
using Snowflake.SnowConvert.Cli.Commands.Code;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Emit-on-complete envelope writer for <c>scai code sync</c>. In <c>--output json</c>
/// mode the envelope is taken from the sync result directly — no incremental progress events.
/// </summary>
public sealed class JsonCodeSyncResultWriter : ISimpleResultWriter<CodeSyncResult>
{
    private readonly IJsonEnvelopeWriter _envelope;

    public JsonCodeSyncResultWriter(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    public void WriteResults(CodeSyncResult result)
    {
        var details = result.MappingDetails;
        // Only the exact string "True" counts as unresolved; a missing key means everything is
        // resolved.
        var hasUnresolved = details.GetValueOrDefault("MidwayMapping.HasRemaining") == "True";
        // The fallback is built before the lookup, even when the key exists:
        // "/proj/sync/mappings.yml" gives "/proj/sync/complete-mappings.yml".
        var completePath = details.GetValueOrDefault("MidwayMapping.CompleteMappingsPath",
            Path.Combine(Path.GetDirectoryName(result.MappingFilePath)!, "complete-mappings.yml"));

        // A missing or unparseable counter ends up 0, since the TryParse result is ignored.
        int.TryParse(details.GetValueOrDefault("MidwayMapping.AutoResolved", "0"), out var autoResolved);
        int.TryParse(details.GetValueOrDefault("MidwayMapping.UnmatchedSource", "0"), out var unmatchedSource);
        int.TryParse(details.GetValueOrDefault("MidwayMapping.UnmatchedSnowflake", "0"), out var unmatchedSnowflake);
        int.TryParse(details.GetValueOrDefault("MidwayMapping.NoTargetInfo", "0"), out var noTargetInfo);

        // When serialized with JsonEnvelopeWriter.SerializerOptions, members equal to their
        // default (null, 0, false) are left out, so confirmationFilePath appears only when
        // something is unresolved.
        var envelope = new
        {
            projectPath = result.ProjectPath,
            sourceFileCount = result.SourceFileCount,
            convertedFileCount = result.ConvertedFileCount,
            autoResolved,
            unmatchedSource,
            unmatchedSnowflake,
            noTargetInfo,
            allResolved = !hasUnresolved,
            confirmationFilePath = hasUnresolved ? result.MappingFilePath : null,
            completeMappingsPath = completePath
        };

        _envelope.SetResult(envelope);
    }
}
