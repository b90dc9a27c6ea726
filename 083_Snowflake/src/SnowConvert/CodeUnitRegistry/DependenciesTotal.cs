/*
 * Holds dependency counts per category as nullable ints, so an absent category reads as null
 * rather than zero; unknown JSON keys make deserialization throw.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>Stored counts of every persisted dependency field per category.</summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class DependenciesTotal
{
    [JsonPropertyName("tables")]
    public int? Tables { get; set; }

    [JsonPropertyName("views")]
    public int? Views { get; set; }

    [JsonPropertyName("procedures")]
    public int? Procedures { get; set; }

    [JsonPropertyName("functions")]
    public int? Functions { get; set; }

    [JsonPropertyName("others")]
    public int? Others { get; set; }
}
