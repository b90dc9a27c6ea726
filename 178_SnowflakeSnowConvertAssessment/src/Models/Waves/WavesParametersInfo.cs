/*
 * Parameter values recorded in the output metadata: size bounds, prioritize patterns and the
 * category-waves flag, in fixed JSON order.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

public sealed record WavesParametersInfo
{
    /// <summary>
    /// MinSize and MaxSize both default to 0 when unset.
    /// </summary>
    [JsonPropertyOrder(0)]
    public int MinSize { get; init; }

    [JsonPropertyOrder(1)]
    public int MaxSize { get; init; }

    [JsonPropertyOrder(2)]
    public IReadOnlyList<string> PrioritizePatterns { get; init; } = [];

    [JsonPropertyOrder(3)]
    public bool CategoryWavesEnabled { get; init; }
}
