/*
 * Bundles the ranked candidates and their summary counts into one machine-readable output record.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Machine-readable use-case candidate output.
/// </summary>
public sealed record UseCaseCandidatesArtifact
{
    /// <summary>
    /// Unlike the required members, this falls back to 1 when an initializer omits it.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;

    public required string GeneratedAt { get; init; }

    public required UseCaseCandidatesSummary Summary { get; init; }

    public required IReadOnlyList<UseCaseCandidate> Candidates { get; init; }
}
