/*
 * Holds one ranked row of use-case candidate output as an immutable record. Every property is
 * required, so an object initializer must set all of them and none can change afterward. Reads,
 * Writes and Loaders use the bounded-list wrapper, while Seeds and Overlaps are plain read-only
 * lists.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>
/// One rank row in the output of
/// <c>analyze waves --candidates</c>.
/// </summary>
public sealed record UseCaseCandidate
{
    public required int Position { get; init; }

    public required string Id { get; init; }

    public required string Label { get; init; }

    public required string Tier { get; init; }

    public required int Score { get; init; }

    /// <summary>
    /// Each signal explains part of why this candidate was inferred and carries its own weight.
    /// </summary>
    public required IReadOnlyList<UseCaseCandidateSignal> Signals { get; init; }

    public required IReadOnlyList<WaveObjectSummary> Seeds { get; init; }

    public required int DownstreamCount { get; init; }

    public required int NewObjects { get; init; }

    public required WaveSliceMetrics Metrics { get; init; }

    public required WaveConversionHealth Conversion { get; init; }

    public required WaveBoundedList<WaveObjectSummary> Reads { get; init; }

    public required WaveBoundedList<WaveObjectSummary> Writes { get; init; }

    public required WaveBoundedList<WaveObjectSummary> Loaders { get; init; }

    public required IReadOnlyList<UseCaseCandidateOverlap> Overlaps { get; init; }
}
