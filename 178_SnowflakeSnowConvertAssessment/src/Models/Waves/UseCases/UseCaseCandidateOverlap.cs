namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Shared database objects between a use-case candidate and an existing wave.
/// </summary>
public sealed record UseCaseCandidateOverlap
{
    /// <summary>
    /// Use-case candidate identifier.
    /// </summary>
    public required string CandidateId { get; init; }

    /// <summary>
    /// Human-readable label.
    /// </summary>
    public required string Label { get; init; }

    /// <summary>
    /// Number of shared database objects with that candidate.
    /// </summary>
    public required int SharedObjects { get; init; }
}
