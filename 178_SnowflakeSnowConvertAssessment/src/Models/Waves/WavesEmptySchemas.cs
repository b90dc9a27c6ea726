/*
 * Report of empty schemas as a count plus a list of entries, each an id and canonical name,
 * written in fixed JSON property order.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

public sealed record WavesEmptySchemas
{
    [JsonPropertyOrder(0)]
    public int TotalCount { get; init; }

    [JsonPropertyOrder(1)]
    public IReadOnlyList<WaveEmptySchema> CodeUnits { get; init; } = [];
}

public sealed record WaveEmptySchema
{
    [JsonPropertyOrder(0)]
    public string Id { get; init; } = "";

    [JsonPropertyOrder(1)]
    public string CanonicalName { get; init; } = "";
}
