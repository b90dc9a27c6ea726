namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

/// <summary>
/// Catalog metadata for a specific anti-pattern flag.
/// </summary>
public sealed record AntiPatternFlag
{
    /// <summary>
    /// Flag code. Identifier used to cross-link flag definitions with
    /// per-code-unit findings.
    /// </summary>
    public required string Code { get; init; }

    /// <summary>
    /// Short, human-readable title from the catalog.
    /// </summary>
    public required string Title { get; init; }

    /// <summary>
    /// Category bucket from the catalog.
    /// </summary>
    public required AntiPatternBucket Bucket { get; init; }

    /// <summary>
    /// Priority from the catalog.
    /// </summary>
    public required AntiPatternPriority Priority { get; init; }

    /// <summary>
    /// Catalog "What" column. Plain-language description of the anti-pattern.
    /// </summary>
    public required string WhatItIs { get; init; }

    /// <summary>
    /// Catalog "Why" column. Plain-language explanation of why the construct
    /// is flagged.
    /// </summary>
    public required string WhyFlagged { get; init; }

    /// <summary>
    /// Catalog "Snowflake recommends" column. Plain-language recommendation.
    /// </summary>
    public required string SnowflakeRecommendation { get; init; }

    /// <summary>
    /// Catalog "Doc URL" column.
    /// </summary>
    public required string DocUrl { get; init; }

    /// <summary>
    /// Number of distinct code units that triggered this flag.
    /// </summary>
    public int CodeUnitsAffected { get; init; }

    /// <summary>
    /// Total occurrences across all code units.
    /// </summary>
    public int TotalOccurrences { get; init; }
}
