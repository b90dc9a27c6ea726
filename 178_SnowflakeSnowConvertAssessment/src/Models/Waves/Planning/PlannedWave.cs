using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>
/// One wave of a migration plan.
/// </summary>
public sealed record PlannedWave
{
    /// <summary>Wave number.</summary>
    public required int WaveNumber { get; init; }

    /// <summary>Why this wave exists and which object anchors it.</summary>
    public required WaveSeed Seed { get; init; }

    /// <summary>Objects placed into this wave.</summary>
    public required int ObjectCount { get; init; }

    /// <summary>Number of ranks in this wave.</summary>
    public required int RankCount { get; init; }

    /// <summary>Pending object count; null when not computed.</summary>
    public int? PendingObjectCount { get; init; }

    /// <summary>Count of objects shared with other waves.</summary>
    public required int SharedObjectCount { get; init; }

    /// <summary>Graph statistics for this wave.</summary>
    public required WaveSliceMetrics Metrics { get; init; }

    /// <summary>Conversion-outcome health for this wave.</summary>
    public required WaveConversionHealth Conversion { get; init; }

    /// <summary>Ranks, each holding the object summaries for that step.</summary>
    public required IReadOnlyList<WaveRankStage> Ranks { get; init; }

    /// <summary>Ids referenced but absent from the graph.</summary>
    public required IReadOnlyList<string> MissingIds { get; init; }
}
