/*
 * Resolves an issue code to its catalog severity by reading the JSON catalog once into a
 * case-insensitive index and answering later calls from that cached result. The constructor only
 * captures its dependencies in a deferred factory, so the path is read and the file loaded on the
 * first Lookup. The default Lazy mode lets concurrent first callers share one build. A load
 * failure is cached like a success, so later lookups repeat the same error without retrying the
 * read.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Default <see cref="IIssueSeverityLookupService"/>. Loads
/// IssueResources.json lazily on first <see cref="Lookup"/> call and
/// memoizes the result. A missing or unparseable file makes every
/// lookup return a Failure; an empty or unknown code yields "Unknown".
/// </summary>
public sealed class IssueSeverityLookupService : IIssueSeverityLookupService
{
    /// <summary>
    /// Also used for catalog entries whose Severity is absent or not a JSON string.
    /// </summary>
    private const string UnknownSeverity = "Unknown";

    private readonly Lazy<Result<Dictionary<string, EtlIssueLookup>>>
        _index;

    public IssueSeverityLookupService(
        IIssueResourcesPathProvider pathProvider,
        IFileSystemService fileSystem,
        ILogger<IssueSeverityLookupService> logger)
    {
        // Checked eagerly because the lambda would otherwise defer a null dependency until the
        // first lookup.
        ArgumentNullException.ThrowIfNull(pathProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);

        _index = new Lazy<Result<Dictionary<string, EtlIssueLookup>>>(
            () => BuildIndex(pathProvider.Path, fileSystem, logger));
    }

    /// <inheritdoc />
    public Result<EtlIssueLookup> Lookup(string code)
    {
        // First access runs BuildIndex; every later call reuses the stored Result, including a
        // stored Failure.
        var builtIndexResult = _index.Value;
        if (!builtIndexResult.Ok)
        {
            return Result<EtlIssueLookup>.Failure(builtIndexResult.Error);
        }

        var index = builtIndexResult.Data
            ?? throw new InvalidOperationException(
                "Index returned Ok but Data is null");

        // This check comes after the index check, so an empty code still fails when the catalog
        // could not be loaded.
        if (string.IsNullOrEmpty(code))
        {
            return Result<EtlIssueLookup>.Success(new EtlIssueLookup(UnknownSeverity));
        }

        // The index ignores case, so "ssc-ewi-0030" finds an entry stored as "SSC-EWI-0030".
        if (!index.TryGetValue(code, out var hit))
        {
            // Unknown code: still a success, with unknown severity.
            return Result<EtlIssueLookup>.Success(new EtlIssueLookup(UnknownSeverity));
        }

        return Result<EtlIssueLookup>.Success(hit);
    }

    /// <summary>
    /// Parses IssueResources.json into a
    /// code → EtlIssueLookup map. Returns a Failure when the file
    /// is missing, lacks the top-level "Issues" array, or cannot be read
    /// or parsed.
    /// </summary>
    private static Result<Dictionary<string, EtlIssueLookup>> BuildIndex(
        string path,
        IFileSystemService fileSystem,
        ILogger logger)
    {
        try
        {
            if (!fileSystem.FileExists(path))
            {
                return Result<Dictionary<string, EtlIssueLookup>>
                    .Failure(
                        "ASM0020",
                        $"IssueResources.json not found at '{path}'.");
            }

            // Lines are rejoined with '\n'; the JSON parser treats this as whitespace, so the
            // parsed content is unaffected.
            var text = string.Join(
                '\n',
                fileSystem.ReadAllLines(path));

            // Disposal releases the document's pooled buffers once the index has been copied out.
            using var doc = JsonDocument.Parse(text);

            // The entries must sit in a top-level "Issues" array.
            if (!doc.RootElement.TryGetProperty(
                    "Issues",
                    out var issuesElement) ||
                issuesElement.ValueKind != JsonValueKind.Array)
            {
                return Result<Dictionary<string, EtlIssueLookup>>
                    .Failure(
                        "ASM0020",
                        $"IssueResources.json at '{path}' is missing " +
                        "the top-level 'Issues' array.");
            }

            var index = new Dictionary<string, EtlIssueLookup>(
                StringComparer.OrdinalIgnoreCase);

            foreach (var entry in issuesElement.EnumerateArray())
            {
                // Entries without a Code are skipped rather than failing the whole load.
                if (!entry.TryGetProperty("Code", out var codeElement))
                {
                    continue;
                }

                // A Code that is a number or object makes GetString throw, and the catch below
                // turns this into a load Failure; a JSON null gives null and is skipped.
                var code = codeElement.GetString();
                if (string.IsNullOrEmpty(code))
                {
                    continue;
                }

                var severity = entry.TryGetProperty(
                        "Severity",
                        out var severityElement) &&
                    severityElement.ValueKind == JsonValueKind.String
                    ? severityElement.GetString() ?? UnknownSeverity
                    : UnknownSeverity;

                // Duplicate codes, including ones that differ only in case, keep the last entry's
                // severity.
                index[code] = new EtlIssueLookup(severity);
            }

            // The count is taken after duplicates collapse, so it can be lower than the array
            // length.
            logger.LogInformation(
                "Loaded {Count} issue catalog entries from {Path}.",
                index.Count,
                path);

            return Result<Dictionary<string, EtlIssueLookup>>.Success(index);
        }
        catch (Exception ex)
        {
            // Read and parse errors become a Failure carrying the exception message, and this
            // Failure is cached for all later lookups.
            return Result<Dictionary<string, EtlIssueLookup>>
                .Failure(
                    "ASM0020",
                    $"Failed to load IssueResources.json from '{path}': {ex.Message}");
        }
    }
}
