namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

/// <summary>
/// Outcome of persisting and/or evaluating a Wave's drafted plan.
/// </summary>
public sealed record WaveCoverageOutcome
{
    /// <summary>
    /// Where the drafted plan's coverage artifact was written; Artifact holds the same content in
    /// memory.
    /// </summary>
    public required string OutputPath { get; init; }

    public required WaveCoverageArtifact Artifact { get; init; }
}
