using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Typed payload of one uncovered branch entry. ProcedureFqn is the registry key the entry was found under; Predicate is the source text of the branch guard.
/// </summary>
public sealed record UncoveredBranch
{
    /// <summary>
    /// Registry key this entry was found under.
    /// </summary>
    [JsonPropertyName("procedure_fqn")]
    public required string ProcedureFqn { get; init; }

    /// <summary>
    /// Registry id for this node.
    /// </summary>
    [JsonPropertyName("node_id")]
    public required string NodeId { get; init; }

    /// <summary>
    /// Classification of the node.
    /// </summary>
    [JsonPropertyName("node_type")]
    public required string NodeType { get; init; }

    /// <summary>
    /// The source text of the node's guard expression.
    /// </summary>
    [JsonPropertyName("predicate")]
    public string? Predicate { get; init; }

    /// <summary>
    /// First line of the node in source.
    /// </summary>
    [JsonPropertyName("line_start")]
    public int LineStart { get; init; }
}
