using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

/// <summary>
/// Root of a lineage payload: a set of nodes and the directed edges
/// between them.
/// </summary>
public sealed record DataLineageCanvas
{
    /// <summary>All objects participating in the lineage.</summary>
    [JsonPropertyOrder(0)]
    public IReadOnlyList<DataLineageNode> Nodes { get; init; } = [];

    /// <summary>Directed dependency edges between the nodes.</summary>
    [JsonPropertyOrder(1)]
    public IReadOnlyList<DataLineageEdge> Edges { get; init; } = [];
}
