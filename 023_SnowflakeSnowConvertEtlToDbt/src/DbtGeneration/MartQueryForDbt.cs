using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
///     Mart-query artifact emitted by the dbt consolidator. Carries the consolidated AST and
///     the transformation it was derived from so per-target inspection (Multi-Target assessment,
///     etc.) keeps working after dbt emission.
/// </summary>
public record MartQueryForDbt(
    ICompound SqlQueryAst,
    string TransformationName,
    Transformation Transformation,
    DbtArtifactMetadata Metadata,
    string? Alias = null
) : IMartQueryForDbt
{
    /// <summary>
    /// Settable after construction, unlike the other members, so it can be filled in later without
    /// rebuilding the record.
    /// </summary>
    public string? SourceElementOutput { get; set; }

    public string? RawContentsOverride { get; init; }

    public string? JinjaConfigPreamble { get; init; }

    /// <summary>
    /// Deduplication keys on this same name, so two marts sharing a transformation name are treated
    /// as copies.
    /// </summary>
    public string Name => TransformationName;
}

/// <summary>
/// Deduplicates mart artifacts for multi-target pipelines, keeping only the final
/// consolidated version of each mart.
/// </summary>
public static class MultiTargetMartArtifactDeduplicator
{
    /// <summary>
    /// Deduplicates mart queries by TransformationName, keeping only the LAST occurrence
    /// (which is the fully consolidated version incorporating all targets).
    /// </summary>
    /// <typeparam name="TContext">The context type for view queries.</typeparam>
    /// <param name="queries">List of dbt queries to deduplicate.</param>
    /// <param name="logger">Optional logger for deduplication diagnostics.</param>
    /// <returns>Deduplicated list with only the last occurrence of each mart.</returns>
    /// <exception cref="ArgumentNullException">If queries is null.</exception>
    public static List<(ISqlQueryForDbt Query, TContext Context)> KeepLastMartPerName<TContext>(
        List<(ISqlQueryForDbt Query, TContext Context)> queries,
        ILogger? logger = null)
    {
        ArgumentNullException.ThrowIfNull(queries);

        // Case-insensitive keys, so marts whose names differ only in letter case count as the same
        // mart and only the last of them survives.
        var martToLastIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        // Phase 1: Identify last occurrence of each mart name
        for (int i = 0; i < queries.Count; i++)
        {
            if (queries[i].Query is MartQueryForDbt mart)
            {
                // Later indices overwrite earlier ones, so after the loop each name maps to its
                // final position; e.g. names A, B, A at 0, 1, 2 give A→2, B→1.
                martToLastIndex[mart.TransformationName] = i;
            }
        }

        // Phase 2: Build result list, keeping only last occurrence of each mart
        var result = new List<(ISqlQueryForDbt Query, TContext Context)>(queries.Count);
        // Counts dropped entries only; zero means the output would equal the input element for
        // element.
        int removedCount = 0;

        for (int i = 0; i < queries.Count; i++)
        {
            if (queries[i].Query is MartQueryForDbt mart)
            {
                // Check if this is the last occurrence
                if (martToLastIndex.TryGetValue(mart.TransformationName, out var lastIndex) && i != lastIndex)
                {
                    // This is not the last occurrence, skip it
                    removedCount++;
                    if (logger != null)
                    {
                        logger.LogDebug(
                            "Multi-target consolidation: removing intermediate artifact {MartName} at index {Index} (keeping final consolidated version at index {LastIndex})",
                            mart.TransformationName, i, lastIndex);
                    }
                    continue;
                }
            }

            // Non-mart queries always pass through, and relative order of all kept entries is
            // preserved.
            result.Add(queries[i]);
        }

        if (removedCount == 0)
        {
            // Returns the caller's own list instance, not a copy, when nothing was removed;
            // callers that mutate the result also mutate their input in that case.
            return queries; // No deduplication needed
        }

        if (logger != null)
        {
            logger.LogInformation(
                "Multi-target consolidation: removed {RemovedCount} intermediate mart artifacts, kept final consolidated versions",
                removedCount);
        }

        return result;
    }
}
