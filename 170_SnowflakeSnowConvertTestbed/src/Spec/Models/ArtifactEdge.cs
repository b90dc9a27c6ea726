using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Represents an edge in the artifact representation graph.
/// Edges define relationships between nodes (e.g., join explanations).
/// </summary>
public sealed record ArtifactEdge(
    [property: JsonPropertyName("leftTable")] string LeftTable,
    [property: JsonPropertyName("leftColumns")] IReadOnlyList<string> LeftColumns,
    [property: JsonPropertyName("rightTable")] string RightTable,
    [property: JsonPropertyName("rightColumns")] IReadOnlyList<string> RightColumns,
    [property: JsonPropertyName("joinType"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? JoinType = null,
    [property: JsonPropertyName("isAnti"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)] bool IsAnti = false,
    [property: JsonPropertyName("leftColumnDefinitions"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyList<ArtifactColumnDefinition>? LeftColumnDefinitions = null,
    [property: JsonPropertyName("rightColumnDefinitions"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyList<ArtifactColumnDefinition>? RightColumnDefinitions = null
);
