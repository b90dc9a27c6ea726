/*
 * Turns scanned code units and their matched issue counts into an anti-pattern report, using a
 * catalog keyed by issue code to give each issue its bucket, priority and descriptive text. Each
 * unit's catalog-known issues become sorted flags, and units with at least one flag are ranked by
 * total occurrences. Those flags are then flattened into (unit id, flag) pairs. A per-code
 * inventory and per-bucket and per-priority summaries are all counted from that one pair list, so
 * every view reflects the same filtered set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

/// <summary>
/// Rolls per-code-unit issue occurrences into the two sub-reports:
/// <list type="number">
///   <item><description>The flagged code-unit list — matched issues joined with the catalog
///         by issue code.</description></item>
///   <item><description>The flags inventory — distinct code units affected plus
///         <c>TotalOccurrences</c> per flag.</description></item>
/// </list>
/// </summary>
internal static class AntiPatternsAggregator
{
    /// <summary>
    /// Fixes the row order of the bucket summary; every bucket listed here gets a row even when it
    /// has zero findings, while a flag whose bucket is missing here is left out of these rows but
    /// still counts in the overall totals.
    /// </summary>
    private static readonly AntiPatternBucket[] BucketOrder =
    [
        AntiPatternBucket.PerformanceRisks,
        AntiPatternBucket.ArchitectureSecurity,
        AntiPatternBucket.BehaviorSemantic
    ];

    /// <summary>
    /// Fixes the row order of the priority summary, with the same rule: listed priorities always
    /// get a row, and unlisted ones only reach the overall totals.
    /// </summary>
    private static readonly AntiPatternPriority[] PriorityOrder =
    [
        AntiPatternPriority.Critical,
        AntiPatternPriority.High,
        AntiPatternPriority.Medium,
        AntiPatternPriority.Low
    ];

    /// <summary>
    /// The scanned and project-level values are passed through unchanged; totalCodeUnitsScanned is
    /// not checked against the number of scanned units.
    /// </summary>
    public static AntiPatternsAnalysisResult Build(
        IReadOnlyDictionary<string, AntiPatternCatalogEntry> catalog,
        IReadOnlyList<ScannedCodeUnit> scannedUnits,
        int totalCodeUnitsScanned,
        string projectName,
        string sourceDialect,
        string generatedAtIso)
    {
        var codeUnits = new List<AntiPatternCodeUnitFinding>();

        foreach (var unit in scannedUnits)
        {
            var flags = new List<AntiPatternCodeUnitFlag>();
            foreach (var issue in unit.MatchedIssues)
            {
                // Issues whose code has no catalog entry are skipped, so they add to no count in
                // any part of the result.
                if (!catalog.TryGetValue(issue.Code, out var entry))
                {
                    continue;
                }

                // The code is taken from the catalog entry, not from the issue, so the stored
                // spelling is the catalog's.
                flags.Add(new AntiPatternCodeUnitFlag
                {
                    Code = entry.Code,
                    Count = issue.Count,
                    Bucket = entry.Bucket,
                    Priority = entry.Priority
                });
            }

            // A unit whose issues were all unknown to the catalog yields no finding, so
            // CodeUnitsWithFindings counts only units with at least one flag.
            if (flags.Count == 0)
            {
                continue;
            }

            // Sorted by priority ASC, then by count DESC within priority.
            flags = flags
                .OrderBy(f => f.Priority)
                .ThenByDescending(f => f.Count)
                .ThenBy(f => f.Code, StringComparer.Ordinal)
                .ToList();

            // For example, flags A with count 3 and B with count 2 give TotalOccurrences 5 and
            // DistinctFlags 2; a code that repeats in one unit adds both counts but is counted
            // once, ignoring case.
            codeUnits.Add(new AntiPatternCodeUnitFinding
            {
                Id = unit.Id,
                Name = unit.Name,
                Schema = unit.Schema,
                ObjectType = unit.ObjectType,
                Kind = unit.Kind,
                Wave = unit.Wave,
                TotalOccurrences = flags.Sum(f => f.Count),
                DistinctFlags = flags.Select(f => f.Code).Distinct(StringComparer.OrdinalIgnoreCase).Count(),
                Flags = flags
            });
        }

        // Code-units list: highest TotalOccurrences first, name asc tie-break.
        codeUnits = codeUnits
            .OrderByDescending(u => u.TotalOccurrences)
            .ThenBy(u => u.Name, StringComparer.OrdinalIgnoreCase)
            .ThenBy(u => u.Id, StringComparer.Ordinal)
            .ToList();

        // (unitId, flag) projection for cross-aggregations.
        var pairs = codeUnits
            .SelectMany(u => u.Flags.Select(f => (UnitId: u.Id, Flag: f)))
            .ToList();

        // Flag inventory — flat list sorted by priority asc, then count desc.
        var flagInventory = pairs
            .GroupBy(p => p.Flag.Code, StringComparer.OrdinalIgnoreCase)
            .Select(g =>
            {
                // Looks up the catalog again by the grouped code, which came from a catalog entry
                // in the loop above.
                var entry = catalog[g.Key];
                return new AntiPatternFlag
                {
                    Code = entry.Code,
                    Title = entry.Title,
                    Bucket = entry.Bucket,
                    Priority = entry.Priority,
                    WhatItIs = entry.WhatItIs,
                    WhyFlagged = entry.WhyFlagged,
                    SnowflakeRecommendation = entry.SnowflakeRecommendation,
                    DocUrl = entry.DocUrl,
                    CodeUnitsAffected = g.Select(x => x.UnitId).Distinct(StringComparer.Ordinal).Count(),
                    TotalOccurrences = g.Sum(x => x.Flag.Count)
                };
            })
            .OrderBy(f => f.Priority)
            .ThenByDescending(f => f.TotalOccurrences)
            .ThenBy(f => f.Code, StringComparer.Ordinal)
            .ToList();

        // Buckets summary — in canonical display order (PerformanceRisks, Architecture, Behavior).
        var byBucket = BucketOrder
            .Select(bucket =>
            {
                // A bucket with no pairs gets a row of zeros rather than being dropped.
                var slice = pairs.Where(p => p.Flag.Bucket == bucket).ToList();
                return new AntiPatternBucketSummary
                {
                    Bucket = bucket,
                    Label = bucket.Label(),
                    CodeUnitsAffected = slice.Select(p => p.UnitId).Distinct(StringComparer.Ordinal).Count(),
                    TotalOccurrences = slice.Sum(p => p.Flag.Count),
                    DistinctFlags = slice.Select(p => p.Flag.Code).Distinct(StringComparer.OrdinalIgnoreCase).Count()
                };
            })
            .ToList();

        var byPriority = PriorityOrder
            .Select(priority =>
            {
                // Uses the same pair list as the bucket rows, so one flag counts once in its
                // bucket and once in its priority.
                var slice = pairs.Where(p => p.Flag.Priority == priority).ToList();
                return new AntiPatternPrioritySummary
                {
                    Priority = priority,
                    Label = priority.Label(),
                    CodeUnitsAffected = slice.Select(p => p.UnitId).Distinct(StringComparer.Ordinal).Count(),
                    TotalOccurrences = slice.Sum(p => p.Flag.Count),
                    DistinctFlags = slice.Select(p => p.Flag.Code).Distinct(StringComparer.OrdinalIgnoreCase).Count()
                };
            })
            .ToList();

        // TotalFlagsDetected is the number of distinct codes in the inventory, not the number of
        // flag instances; TotalOccurrences sums every pair, including pairs outside the listed
        // buckets or priorities.
        var summary = new AntiPatternsSummary
        {
            TotalCodeUnitsScanned = totalCodeUnitsScanned,
            CodeUnitsWithFindings = codeUnits.Count,
            TotalFlagsDetected = flagInventory.Count,
            TotalOccurrences = pairs.Sum(p => p.Flag.Count),
            ByBucket = byBucket,
            ByPriority = byPriority
        };

        return new AntiPatternsAnalysisResult
        {
            GeneratedAt = generatedAtIso,
            ProjectName = projectName,
            SourceDialect = sourceDialect,
            Summary = summary,
            Flags = flagInventory,
            CodeUnits = codeUnits
        };
    }
}
