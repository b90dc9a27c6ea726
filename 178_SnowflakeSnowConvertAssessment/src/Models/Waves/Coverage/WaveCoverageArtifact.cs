/*
 * Immutable record pairing a required workload size and timestamp string with optional draft
 * coverage.
 */
namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

public sealed record WaveCoverageArtifact
{
    /// <summary>
    /// Defaults to 1 when an initializer leaves it unset.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;

    public required string GeneratedAt { get; init; }

    public required WaveWorkloadSize Workload { get; init; }

    public WaveDraftCoverage? Draft { get; init; }
}
