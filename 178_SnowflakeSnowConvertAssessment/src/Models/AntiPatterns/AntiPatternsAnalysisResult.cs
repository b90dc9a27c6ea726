namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

/// <summary>
/// Result container for anti-pattern analysis. Holds the portfolio summary,
/// per-flag metadata, and the per-code-unit findings.
/// </summary>
public sealed record AntiPatternsAnalysisResult
{
    /// <summary>
    /// Schema version of the produced payload.
    /// </summary>
    public string SchemaVersion { get; init; } = "1.0";

    /// <summary>
    /// Timestamp of when the analysis was generated.
    /// </summary>
    public required string GeneratedAt { get; init; }

    /// <summary>
    /// Project name the analysis was run for.
    /// </summary>
    public required string ProjectName { get; init; }

    /// <summary>
    /// Source dialect described by the catalog.
    /// </summary>
    public required string SourceDialect { get; init; }

    /// <summary>
    /// Aggregated counts.
    /// </summary>
    public required AntiPatternsSummary Summary { get; init; }

    /// <summary>
    /// Metadata and counts for each anti-pattern flag.
    /// </summary>
    public required IReadOnlyList<AntiPatternFlag> Flags { get; init; }

    /// <summary>
    /// Anti-pattern findings per code unit.
    /// </summary>
    public required IReadOnlyList<AntiPatternCodeUnitFinding> CodeUnits { get; init; }
}
