using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>
/// One step within a planned wave: every object at that rank.
/// </summary>
public sealed record WaveRankStage
{
    /// <summary>Rank of this stage.</summary>
    public required int Rank { get; init; }

    /// <summary>Objects at this rank.</summary>
    public required IReadOnlyList<WaveObjectSummary> Objects { get; init; }
}
