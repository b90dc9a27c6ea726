/*
 * Serializable run metadata, with fields written in the declared order.
 */
namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

public sealed record DataLineageMetadata
{
    [JsonPropertyOrder(0)]
    public string GeneratedAt { get; init; } = "";

    /// <summary>
    /// Defaults to a new instance, so it serializes as an object even when never set.
    /// </summary>
    [JsonPropertyOrder(1)]
    public DataLineageToolInfo Tool { get; init; } = new();

    [JsonPropertyOrder(2)]
    public DataLineageInputsInfo Inputs { get; init; } = new();
}
