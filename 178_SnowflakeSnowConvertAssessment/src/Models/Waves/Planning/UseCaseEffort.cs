using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>
/// Effort estimate for one wave / use-case group.
/// </summary>
public sealed record UseCaseEffort
{
    /// <summary>
    /// Identifies the wave or use-case group within one artifact.
    /// </summary>
    public required string Id { get; init; }

    public required string Name { get; init; }

    /// <summary>
    /// The same group can appear under applied or pending waves, so identity rests on this number
    /// together with the id.
    /// </summary>
    public required int WaveNumber { get; init; }

    /// <summary>
    /// Total objects assigned to this wave.
    /// </summary>
    public required int ObjectCount { get; init; }

    public required RepetitionParametersArtifact Repetition { get; init; }

    public required EffortSummary Summary { get; init; }

    public required IReadOnlyList<TopIssue> TopIssues { get; init; }

    /// <summary>
    /// Per-priority workload breakdown (High, Medium, Low).
    /// </summary>
    public required IReadOnlyList<CalculatorRow> CalculatorRows { get; init; }

    /// <summary>
    /// Stored as given; nothing here keeps it in step with the calculator rows.
    /// </summary>
    public required double TotalEstimatedHours { get; init; }
}
