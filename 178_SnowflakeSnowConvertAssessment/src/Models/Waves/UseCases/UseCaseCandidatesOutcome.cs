namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Result of running use-case candidate detection inside an assessment.
/// </summary>
public sealed record UseCaseCandidatesOutcome
{
    /// <summary>
    /// Path to the generated use-case candidates artifact.
    /// </summary>
    public required string OutputPath { get; init; }

    /// <summary>
    /// Generated candidates payload.
    /// </summary>
    public required UseCaseCandidatesArtifact Artifact { get; init; }
}
