/*
 * Turns a finished code-extraction result into one result object and hands it to the JSON envelope
 * sink through SetResult; WriteOptions and WriteProgressStatus add nothing. WriteResults sorts
 * each extracted object file into success, skipped, or failed (neither success nor skipped). It
 * counts them overall and per object type, lists the skipped and failed files, and attaches
 * per-database summaries and the run duration.
 */
using System;
using System.Linq;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// Emit-on-complete envelope writer for <c>scai code extract</c>. In <c>--output json</c>
/// mode it populates the envelope with the job result.
/// </summary>
public sealed class JsonCodeExtractionWriter : IResultWriter<CodeExtractionOptions, CodeExtractionResult>
{
    /// <summary>
    /// Sink that receives the finished object; this writer only ever calls SetResult on it.
    /// </summary>
    private readonly IJsonEnvelopeWriter _envelope;

    public string JobTitle => "Code Extraction";

    public bool SupportsProgressBar => false;

    public JsonCodeExtractionWriter(IJsonEnvelopeWriter envelope)
    {
        _envelope = envelope;
    }

    public void WriteOptions(CodeExtractionOptions options)
    {
        // No-op — input echo is intentionally omitted from the JSON envelope.
    }

    public void WriteResults(CodeExtractionResult result)
    {
        // Counts every entry whatever its outcome, so it is the grand total: 5 entries with 3
        // successes, 1 skip and 1 neither give extracted 5, success 3, skipped 1, failed 1.
        var extracted = result.ExtractedObjectFiles.Count;
        var success = result.ExtractedObjectFiles.Count(r => r.Success);
        var skipped = result.ExtractedObjectFiles.Count(r => r.Skipped);
        // Failure is not a flag of its own: it is derived as an entry that is neither Success nor
        // Skipped, and the per-type and failed-list queries below use the same test.
        var failed = result.ExtractedObjectFiles.Count(r => !r.Success && !r.Skipped);

        // Groups by the string form of ObjectType, giving one element per distinct type in order
        // of first appearance.
        var perType = result.ExtractedObjectFiles
            .GroupBy(r => r.ObjectType.ToString())
            .Select(g => new
            {
                type = g.Key,
                success = g.Count(r => r.Success),
                skipped = g.Count(r => r.Skipped),
                failed = g.Count(r => !r.Success && !r.Skipped)
            })
            .ToList();

        // Every skipped entry gets the same fixed reason text; no reason is read from the entry
        // itself.
        var skippedEntries = result.ExtractedObjectFiles
            .Where(r => r.Skipped)
            .Select(r => new
            {
                name = r.ObjectName,
                type = r.ObjectType.ToString(),
                path = r.FilePath,
                reason = "File already exists (use --overwrite to replace)"
            })
            .ToList();

        // A null ErrorMessage is reported as "Unknown error", so each failed entry carries an
        // error string.
        var failedEntries = result.ExtractedObjectFiles
            .Where(r => !r.Success && !r.Skipped)
            .Select(r => new
            {
                name = r.ObjectName,
                type = r.ObjectType.ToString(),
                error = r.ErrorMessage ?? "Unknown error"
            })
            .ToList();

        // Fractional seconds between StartTime and EndTime, for example 90.5 for a run of one and
        // a half minutes.
        var duration = (result.EndTime - result.StartTime).TotalSeconds;

        // The null-conditional leaves this null when DatabaseSummaries is null; the Select is not
        // materialized, so it is enumerated only when the envelope is serialized.
        var databases = result.DatabaseSummaries?
            .Select(summary => new
            {
                name = summary.Database,
                discovered = summary.Discovered,
                extracted = summary.Extracted,
                skipped = summary.Skipped,
                failed = summary.Failed,
                error = summary.Error
            });

        // The success member here is hard-coded true, whatever the failed count.
        var envelope = new
        {
            totals = new
            {
                extracted,
                success,
                skipped,
                failed
            },
            extractedByType = perType,
            skippedFiles = skippedEntries,
            failedFiles = failedEntries,
            databaseSummaries = databases,
            success = true,
            durationS = duration
        };

        // With JsonEnvelopeWriter only the first SetResult of a run is kept.
        _envelope.SetResult(envelope);
    }

    /// <summary>
    /// Returns an empty status, since SupportsProgressBar is false.
    /// </summary>
    public string WriteProgressStatus(string currentAction)
    {
        // No progress bar in JSON mode.
        return string.Empty;
    }
}
