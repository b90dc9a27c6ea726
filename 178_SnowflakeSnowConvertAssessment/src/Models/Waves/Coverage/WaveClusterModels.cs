
/*
 * Immutable records hold the inputs to wave clustering and its output artifact; every required
 * member must be set in the object initializer.
 */
namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

/// <summary>
/// Inputs for derived wave clustering.
/// </summary>
public sealed record WaveClusterRequest
{
    public const int DefaultMaxRoots = 550;
    public const int DefaultMaxCases = 100;

    public required string ProjectRoot { get; init; }

    /// <summary>
    /// Uses DefaultMaxRoots, 550, when an initializer omits it; nothing here rejects zero or
    /// negative values.
    /// </summary>
    public int MaxRoots { get; init; } = DefaultMaxRoots;

    public int MaxCases { get; init; } = DefaultMaxCases;

    public string? UseCasesPath { get; init; }

    public required DateTime GeneratedAtUtc { get; init; }
}

/// <summary>
/// Root-file-level wave organization.
/// </summary>
public sealed record WaveClustersArtifact
{
    /// <summary>
    /// Stays 1 unless an initializer sets another version.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;

    public required string GeneratedAt { get; init; }

    public required WaveClustersSummary Summary { get; init; }

    public required IReadOnlyList<WaveBin> Bins { get; init; }

    public required WavePlumbingSummary Plumbing { get; init; }

    public required WaveDataOnlySummary DataOnly { get; init; }
}
