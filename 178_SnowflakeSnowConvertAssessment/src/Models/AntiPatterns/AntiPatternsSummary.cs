namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

/// <summary>
/// Aggregated counts for the anti-pattern analysis.
/// </summary>
public sealed record AntiPatternsSummary
{
    /// <summary>
    /// Total number of code units that the analyzer scanned, regardless of
    /// whether any flag fired.
    /// </summary>
    public int TotalCodeUnitsScanned { get; init; }

    /// <summary>
    /// Number of code units with at least one anti-pattern finding.
    /// </summary>
    public int CodeUnitsWithFindings { get; init; }

    /// <summary>
    /// Total number of flags detected; see
    /// <see cref="AntiPatternFlag.TotalOccurrences"/> for raw counts.
    /// </summary>
    public int TotalFlagsDetected { get; init; }

    /// <summary>
    /// Sum of all anti-pattern occurrence counts.
    /// </summary>
    public int TotalOccurrences { get; init; }

    /// <summary>
    /// Breakdown by category bucket.
    /// </summary>
    public required IReadOnlyList<AntiPatternBucketSummary> ByBucket { get; init; }

    /// <summary>
    /// Breakdown by priority level.
    /// </summary>
    public required IReadOnlyList<AntiPatternPrioritySummary> ByPriority { get; init; }
}

/// <summary>
/// Per-bucket aggregate row used by <see cref="AntiPatternsSummary.ByBucket"/>.
/// </summary>
public sealed record AntiPatternBucketSummary
{
    /// <summary>
    /// Identifies which category this row totals; the list holds one row per bucket, and Label is
    /// the display text shown for it.
    /// </summary>
    public required AntiPatternBucket Bucket { get; init; }
    public required string Label { get; init; }
    /// <summary>
    /// Distinct code units with at least one flag in this bucket, so a unit hit by several flags
    /// here counts once.
    /// </summary>
    public int CodeUnitsAffected { get; init; }
    /// <summary>
    /// Sum of occurrence counts over every flag in this bucket.
    /// </summary>
    public int TotalOccurrences { get; init; }
    /// <summary>
    /// Number of different flag codes from this bucket that fired, not how often they fired.
    /// </summary>
    public int DistinctFlags { get; init; }
}

/// <summary>
/// Per-priority aggregate row used by <see cref="AntiPatternsSummary.ByPriority"/>.
/// </summary>
public sealed record AntiPatternPrioritySummary
{
    /// <summary>
    /// Same shape as the bucket row, but grouped by priority level.
    /// </summary>
    public required AntiPatternPriority Priority { get; init; }
    public required string Label { get; init; }
    public int CodeUnitsAffected { get; init; }
    public int TotalOccurrences { get; init; }
    public int DistinctFlags { get; init; }
}
