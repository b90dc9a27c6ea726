using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

/// <summary>
/// Wave metadata.
/// </summary>
public sealed record WavePartition
{
    /// <summary>
    /// Gets the wave number.
    /// </summary>
    [JsonPropertyOrder(0)]
    public int PartitionNumber { get; init; }

    /// <summary>
    /// Gets the number of objects assigned to the wave.
    /// </summary>
    [JsonPropertyOrder(1)]
    public int Size { get; init; }

    /// <summary>
    /// Gets the object identifiers sorted by deployment priority.
    /// </summary>
    [JsonPropertyOrder(2)]
    public IReadOnlyList<string> DeploymentOrder { get; init; } = [];
}
