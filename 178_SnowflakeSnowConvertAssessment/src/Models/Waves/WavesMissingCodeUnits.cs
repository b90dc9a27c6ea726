/*
 * Summary of missing code units: two totals, a string-keyed count map and the entry list, in fixed
 * JSON order.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

public sealed record WavesMissingCodeUnits
{
    [JsonPropertyOrder(0)]
    public int TotalCount { get; init; }

    [JsonPropertyOrder(1)]
    public int TotalReferences { get; init; }

    /// <summary>
    /// Defaults to an empty dictionary, written as an empty JSON object.
    /// </summary>
    [JsonPropertyOrder(2)]
    public IReadOnlyDictionary<string, int> RelationTypes { get; init; } = new Dictionary<string, int>();

    [JsonPropertyOrder(3)]
    public IReadOnlyList<WaveMissingCodeUnit> CodeUnits { get; init; } = [];
}
