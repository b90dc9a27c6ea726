using Snowflake.SnowConvert.Assessment.Models.Waves.Planning;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Planning;

/// <summary>The output of one planning pass.</summary>
internal sealed record WavePlannerResult(
    IReadOnlyList<PlannedWave> Waves,
    /// <summary>Code ID to the <c>(WaveId, Rank)</c> it was placed at.</summary>
    IReadOnlyDictionary<string, (int WaveId, int Rank)> Placement,
    /// <summary>Selected units that fit in no wave.</summary>
    IReadOnlyList<string> PendingIds)
{
    /// <summary>
    /// Drops PendingIds, so callers that deconstruct into two values see only the waves and
    /// placements.
    /// </summary>
    public void Deconstruct(
        out IReadOnlyList<PlannedWave> waves,
        out IReadOnlyDictionary<string, (int WaveId, int Rank)> placement)
    {
        waves = Waves;
        placement = Placement;
    }
}
