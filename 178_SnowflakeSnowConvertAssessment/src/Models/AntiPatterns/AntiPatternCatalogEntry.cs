#nullable enable

namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

/// <summary>
/// A rules-catalog entry — the static source of "what" each anti-pattern is.
/// </summary>
public sealed record AntiPatternCatalogEntry
{
    /// <summary>
    /// Every member is required, so an entry cannot be created without all catalog text and
    /// classification.
    /// </summary>
    public required string Code { get; init; }

    public required string Title { get; init; }

    public required AntiPatternBucket Bucket { get; init; }

    public required AntiPatternPriority Priority { get; init; }

    public required string WhatItIs { get; init; }

    public required string WhyFlagged { get; init; }

    public required string SnowflakeRecommendation { get; init; }

    public required string DocUrl { get; init; }
}
