/*
 * Holds the data-lineage summary counts as plain integers, each defaulting to zero when not set.
 * JsonPropertyOrder fixes their order in the serialized output.
 */
#nullable enable

using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

public sealed record DataLineageSummary
{
    /// <summary>
    /// Order 0 places the system count first in the serialized object.
    /// </summary>
    [JsonPropertyOrder(0)]
    public int Systems { get; init; }

    [JsonPropertyOrder(1)]
    public int Pipelines { get; init; }

    [JsonPropertyOrder(2)]
    public int Reports { get; init; }

    [JsonPropertyOrder(3)]
    public int CodeUnits { get; init; }

    [JsonPropertyOrder(4)]
    public int Edges { get; init; }

    [JsonPropertyOrder(5)]
    public int UnresolvedSource { get; init; }

    [JsonPropertyOrder(6)]
    public int UnresolvedTarget { get; init; }
}
