using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

/// <summary>
/// Repository and wave graph statistics.
/// </summary>
public sealed record WaveGraphSummary
{
    /// <summary>
    /// Gets the number of represented objects in the analyzed graph.
    /// </summary>
    [JsonPropertyOrder(0)]
    public int Nodes { get; init; }

    /// <summary>
    /// Gets the number of represented dependency relationships in the analyzed graph.
    /// </summary>
    [JsonPropertyOrder(1)]
    public int Edges { get; init; }

    /// <summary>
    /// Gets the total graph density, calculated as dependencies divided by total graph objects.
    /// </summary>
    [JsonPropertyOrder(2)]
    public double AverageDependenciesPerNode { get; init; }

    /// <summary>
    /// Gets graph connectivity by connected component.
    /// </summary>
    [JsonPropertyOrder(3)]
    public WaveConnectivity Connectivity { get; init; } = new();

    /// <summary>
    /// Gets statistical indicators for repository migration order complexity.
    /// </summary>
    [JsonPropertyOrder(4)]
    public WaveGraphStatistics Statistics { get; init; } = new();
}
