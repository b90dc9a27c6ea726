using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

/// <summary>
/// A directed dependency between two lineage nodes, expressed as stable ids:
/// a source feeds the target.
/// </summary>
public sealed record DataLineageEdge
{
    /// <summary>Stable id of the upstream (source) node.</summary>
    [JsonPropertyOrder(0)]
    public required string From { get; init; }

    /// <summary>Stable id of the downstream (target) node.</summary>
    [JsonPropertyOrder(1)]
    public required string To { get; init; }

    /// <summary>Link popularity, used to weight edge thickness.</summary>
    [JsonPropertyOrder(2)]
    public int Weight { get; init; }
}
