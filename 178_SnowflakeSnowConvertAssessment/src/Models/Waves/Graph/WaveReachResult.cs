using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// Everything an object transitively reaches through its outgoing DDL edges —
/// the work that must travel with it.
/// </summary>
public sealed record WaveReachResult
{
    public required WaveObjectSummary Object { get; init; }
    /// <summary>
    /// Everything reached through outgoing edges, kept in a bounded list, so a long chain may come
    /// back cut short.
    /// </summary>
    public required WaveBoundedList<WaveObjectSummary> Units { get; init; }
}
