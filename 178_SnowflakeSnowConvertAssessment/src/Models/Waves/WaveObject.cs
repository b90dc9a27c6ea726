using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

/// <summary>
/// Code unit-level wave ordering metadata.
/// </summary>
public sealed record WaveObject
{
    /// <summary>
    /// Gets the object identifier.
    /// </summary>
    [JsonPropertyOrder(0)]
    public string Id { get; init; } = "";

    /// <summary>
    /// Gets the assigned wave number.
    /// </summary>
    [JsonPropertyOrder(1)]
    public int PartitionNumber { get; init; }

    /// <summary>
    /// Gets the DDL_Assessment object type assigned to the node.
    /// </summary>
    [JsonPropertyOrder(2)]
    public string PartitionType { get; init; } = "";

    /// <summary>
    /// Gets whether the node is represented by a wave seed.
    /// </summary>
    [JsonPropertyOrder(3)]
    public bool IsWaveSeed { get; init; }

    /// <summary>
    /// Gets the deployment priority rank within its wave.
    /// </summary>
    [JsonPropertyOrder(4)]
    public int Rank { get; init; }

    /// <summary>
    /// Gets direct dependency count after wave seeds are merged.
    /// </summary>
    [JsonPropertyOrder(5)]
    public int TotalDirectDependencies { get; init; }

    /// <summary>
    /// Gets direct dependent count after wave seeds are merged.
    /// </summary>
    [JsonPropertyOrder(6)]
    public int TotalDirectDependents { get; init; }

    /// <summary>
    /// Gets total descendant dependency count after wave seeds are merged.
    /// </summary>
    [JsonPropertyOrder(7)]
    public int TotalDependencies { get; init; }

    /// <summary>
    /// Gets total recursive dependent count after wave seeds are merged.
    /// </summary>
    [JsonPropertyOrder(8)]
    public int TotalDependents { get; init; }
}
