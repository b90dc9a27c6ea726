using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// Funnel counts and distributions for <c>analyze waves --candidates</c>.
/// </summary>
public sealed record UseCaseCandidatesSummary
{
    /// <summary>
    /// Largest downstream object count among single-sink use cases.
    /// </summary>
    public required int MaxDownstream { get; init; }

    /// <summary>
    /// Keyed by tier name as a string; the required modifier makes the dictionary itself mandatory,
    /// but it may still be empty.
    /// </summary>
    public required IReadOnlyDictionary<string, int> SinksByTier { get; init; }

    public required int Isolated { get; init; }

    public required int WithoutDependencies { get; init; }

    public required int Technical { get; init; }

    public required int Undeployable { get; init; }

    public required int Grouped { get; init; }

    public required int Considered { get; init; }

    /// <summary>
    /// Count of entries in the returned candidate list, which can be smaller than Considered when
    /// Truncated is set.
    /// </summary>
    public required int Returned { get; init; }

    /// <summary>
    /// Same string tier keys as SinksByTier, but counting only the returned candidates.
    /// </summary>
    public required IReadOnlyDictionary<string, int> ReturnedByTier { get; init; }

    /// <summary>Whether the returned candidates were capped.</summary>
    public required bool Truncated { get; init; }
}
