/*
 * Serializable lineage graph node; Id, Lane, Label and Kind are required, and the optional fields
 * locate the node and link it to others.
 */
namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

public sealed record DataLineageNode
{
    [JsonPropertyOrder(0)]
    public required string Id { get; init; }

    [JsonPropertyOrder(1)]
    public required string Lane { get; init; }

    [JsonPropertyOrder(2)]
    public required string Label { get; init; }

    [JsonPropertyOrder(3)]
    public required string Kind { get; init; }

    /// <summary>
    /// Null optional strings like this one are left out of the JSON entirely, so readers must treat
    /// a missing key as null.
    /// </summary>
    [JsonPropertyOrder(4)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Platform { get; init; }

    [JsonPropertyOrder(5)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Database { get; init; }

    [JsonPropertyOrder(6)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Schema { get; init; }

    /// <summary>
    /// Holds another id as a plain string; nothing in this record checks that it matches an
    /// existing node.
    /// </summary>
    [JsonPropertyOrder(7)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ParentId { get; init; }

    [JsonPropertyOrder(8)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? CodeUnitId { get; init; }

    /// <summary>
    /// WhenWritingDefault drops the property while it is false, so it appears in the JSON only as
    /// true.
    /// </summary>
    [JsonPropertyOrder(9)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool Inferred { get; init; }
}
