using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

public interface IIssueCatalog
{
    /// <summary>
    /// Looks up an issue by its code (case-insensitive). Returns success(null) when the code
    /// has no entry in IssueResources.json — the caller decides what to surface. Returns
    /// failure(ASM0046) if the catalog can't be loaded (file missing, malformed JSON,
    /// missing array).
    /// </summary>
    Result<IssueCatalogEntry?> Find(string code);
}

/// <summary>
/// Indexes <c>IssueResources.json</c> by issue code (case-insensitive). Its location is
/// resolved via <see cref="Etl.IIssueResourcesPathProvider"/>.
/// Lazy-loaded on first lookup so a missing file only fails the runs that actually need
/// catalog data. Failure-as-data: a missing/corrupt catalog is returned as a failure
/// keyed at ASM0046 rather than letting an exception escape assessment.
/// </summary>
public sealed class IssueCatalog : IIssueCatalog
{
    private const string UnknownSeverity = "Unknown";

    private readonly Lazy<Result<Dictionary<string, IssueCatalogEntry>>> _index;

    public IssueCatalog(
        Etl.IIssueResourcesPathProvider pathProvider,
        IFileSystemService fileSystem,
        ILogger<IssueCatalog> logger)
    {
        ArgumentNullException.ThrowIfNull(pathProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);

        // Lazy's default mode is thread-safe, so concurrent first lookups share one load, and a
        // failed load is cached as a failure too.
        _index = new Lazy<Result<Dictionary<string, IssueCatalogEntry>>>(
            () => BuildIndex(pathProvider.Path, fileSystem, logger));
    }

    public Result<IssueCatalogEntry?> Find(string code)
    {
        // A failed load is kept for good: every later Find reports the same ASM0046 error without
        // reading the file again.
        var indexResult = _index.Value;
        if (!indexResult.Ok)
        {
            return Result<IssueCatalogEntry?>.Failure(indexResult.Error);
        }
        var index = indexResult.Data ?? throw new InvalidOperationException("Index returned Ok but Data is null");
        // A null or empty code counts as "not in the catalog", not as an error.
        if (string.IsNullOrEmpty(code) || !index.TryGetValue(code, out var entry))
        {
            return Result<IssueCatalogEntry?>.Success(null);
        }
        return Result<IssueCatalogEntry?>.Success(entry);
    }

    private static Result<Dictionary<string, IssueCatalogEntry>> BuildIndex(
        string path,
        IFileSystemService fileSystem,
        ILogger logger)
    {
        try
        {
            if (!fileSystem.FileExists(path))
            {
                return Result<Dictionary<string, IssueCatalogEntry>>.Failure(
                    "ASM0046",
                    $"IssueResources.json not found at '{path}'.");
            }

            // Reading lines and joining with '\n' drops the original line endings, which JSON
            // parsing does not need.
            var contents = string.Join('\n', fileSystem.ReadAllLines(path));
            using var doc = JsonDocument.Parse(contents);
            // An array under another property name, or a root that is not an object, also ends up
            // here as ASM0046.
            if (!doc.RootElement.TryGetProperty("Issues", out var issues)
                || issues.ValueKind != JsonValueKind.Array)
            {
                return Result<Dictionary<string, IssueCatalogEntry>>.Failure(
                    "ASM0046",
                    $"IssueResources.json at '{path}' is missing the top-level 'Issues' array.");
            }

            // Lookups ignore case, so "ssc-ewi-0001" finds the "SSC-EWI-0001" entry.
            var index = new Dictionary<string, IssueCatalogEntry>(StringComparer.OrdinalIgnoreCase);
            foreach (var issue in issues.EnumerateArray())
            {
                // Entries without a Code are skipped quietly rather than failing the whole
                // catalog.
                if (!issue.TryGetProperty("Code", out var codeEl)) continue;
                // A Code that is not a JSON string makes GetString throw, which the catch turns
                // into ASM0046 for the whole load.
                var code = codeEl.GetString();
                if (string.IsNullOrEmpty(code)) continue;

                var friendlyName = ReadString(issue, "FriendlyName");
                var severity = ReadString(issue, "Severity");
                var description = ReadString(issue, "Description") ?? "";

                // Duplicate codes: the last entry wins.
                index[code] = new IssueCatalogEntry(
                    Code: code,
                    FriendlyName: string.IsNullOrEmpty(friendlyName) ? code : friendlyName,
                    Severity: string.IsNullOrEmpty(severity) ? UnknownSeverity : severity,
                    DescriptionTemplate: description);
            }

            logger.LogInformation(
                "Loaded {Count} conversion-issue catalog entries from {Path}.",
                index.Count,
                path);
            return Result<Dictionary<string, IssueCatalogEntry>>.Success(index);
        }
        catch (Exception ex)
        {
            return Result<Dictionary<string, IssueCatalogEntry>>.Failure(
                "ASM0046",
                $"Failed to load IssueResources.json from '{path}': {ex.Message}");
        }
    }

    private static string? ReadString(JsonElement el, string name)
    {
        if (!el.TryGetProperty(name, out var prop)) return null;
        // A non-string value such as a number or null is treated as absent, so the caller uses its
        // fallback instead of throwing.
        if (prop.ValueKind != JsonValueKind.String) return null;
        return prop.GetString();
    }
}

/// <summary>Catalog row for a conversion issue (IssueResources.json entry). Description echoes the catalog template verbatim.</summary>
public sealed record IssueCatalogEntry(
    string Code,
    string FriendlyName,
    string Severity,
    string DescriptionTemplate);
