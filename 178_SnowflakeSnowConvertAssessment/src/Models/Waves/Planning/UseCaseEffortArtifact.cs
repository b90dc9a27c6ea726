namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>
/// Root for the structure-based effort estimate artifact.
/// This contract is a prototype separate from EffortEstimateArtifact_v1.
/// </summary>
public sealed record UseCaseEffortArtifact
{
    /// <summary>
    /// Defaults to 1 when a producer leaves it unset; raise it only when the shape of this record
    /// changes incompatibly.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;

    /// <summary>
    /// Held as a string, so this record keeps whatever timestamp text the producer wrote and does
    /// no date parsing.
    /// </summary>
    public required string GeneratedAt { get; init; }

    /// <summary>
    /// Free text with no fixed set of values defined here.
    /// </summary>
    public required string Status { get; init; }

    /// <summary>
    /// Optional source dialect (sqlserver, oracle, bteq, redshift).
    /// </summary>
    public string? SourceDialect { get; init; }

    /// <summary>
    /// Short description of the effort model applied.
    /// </summary>
    public string? EffortModel { get; init; }

    /// <summary>
    /// Per-use-case effort estimates for applied waves.
    /// </summary>
    public required IReadOnlyList<UseCaseEffort> UseCases { get; init; }

    /// <summary>
    /// Per-use-case effort estimates for waves not yet applied.
    /// </summary>
    public required IReadOnlyList<UseCaseEffort> PendingWaves { get; init; }
}
