/*
 * Run details attached to a waves result: GeneratedAt text plus tool and parameter sub-records,
 * each defaulting to empty rather than null.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

public sealed record WavesMetadata
{
    [JsonPropertyOrder(0)]
    public string GeneratedAt { get; init; } = "";

    [JsonPropertyOrder(1)]
    public WavesToolInfo Tool { get; init; } = new();

    [JsonPropertyOrder(2)]
    public WavesParametersInfo Parameters { get; init; } = new();
}
