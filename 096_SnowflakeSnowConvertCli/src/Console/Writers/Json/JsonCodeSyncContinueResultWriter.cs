/*
 * Reads the midway-resync counters from the result's string dictionary, parses them to integers
 * and hands a flat object of counts plus an all-resolved flag to the envelope sink.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Cli.Commands.Code;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Emit-on-complete envelope writer for <c>scai code sync --continue</c>.
/// </summary>
public sealed class JsonCodeSyncContinueResultWriter : ISimpleResultWriter<CodeSyncContinueResult>
{
    private readonly IJsonEnvelopeWriter _envelope;

    public JsonCodeSyncContinueResultWriter(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    public void WriteResults(CodeSyncContinueResult result)
    {
        // A missing key defaults to "0"; an unparseable value also yields 0, because TryParse sets
        // the out value to 0 on failure and its return value is ignored, so "abc" becomes 0.
        int.TryParse(result.ResyncDetails.GetValueOrDefault("MidwayResync.Applied", "0"), out var applied);
        int.TryParse(result.ResyncDetails.GetValueOrDefault("MidwayResync.Remaining", "0"), out var remaining);
        int.TryParse(result.ResyncDetails.GetValueOrDefault("MidwayResync.Orphans", "0"), out var orphans);
        int.TryParse(result.ResyncDetails.GetValueOrDefault("MidwayResync.Ignored", "0"), out var ignored);
        int.TryParse(result.ResyncDetails.GetValueOrDefault("MidwayResync.Adopted", "0"), out var adopted);
        // Exact, case-sensitive match: a missing key gives null and "true" in lower case, both of
        // which yield false.
        var allResolved = result.ResyncDetails.GetValueOrDefault("MidwayResync.AllResolved") == "True";

        var envelope = new
        {
            applied,
            remaining,
            orphans,
            ignored,
            adopted,
            allResolved
        };

        _envelope.SetResult(envelope);
    }
}
