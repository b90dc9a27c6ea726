/*
 * Carries coverage metrics for a drafted wave plan as one immutable record: planned and pending
 * counts, a percentage, pending counts keyed by reason, and bounded lists of unknown ids, contract
 * problems and top uncovered roots. Every property is required, so each one must be set at
 * construction.
 */
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;

/// <summary>
/// Coverage metrics for a drafted wave plan.
/// </summary>
public sealed record WaveDraftCoverage
{
    public required string Path { get; init; }

    public required int UseCases { get; init; }

    public required WaveBoundedList<string> UnknownIds { get; init; }

    public required WaveBoundedList<string> ContractProblems { get; init; }

    public required int Planned { get; init; }

    public required double Pct { get; init; }

    public required int Pending { get; init; }

    public required IReadOnlyDictionary<string, int> PendingByReason { get; init; }

    public required double PendingPlumbingShare { get; init; }

    public required int UncoveredMeaningfulRoots { get; init; }

    public required bool MeetsTarget { get; init; }

    public required WaveBoundedList<WaveObjectSummary> TopUncoveredRoots { get; init; }
}
