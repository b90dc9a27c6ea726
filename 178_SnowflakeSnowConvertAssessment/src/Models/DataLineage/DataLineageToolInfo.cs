/*
 * Names the tool and command behind a lineage artifact, defaulting to "scai" and "assessment
 * data-lineage".
 */
#nullable enable

using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

public sealed record DataLineageToolInfo
{
    [JsonPropertyOrder(0)]
    public string Name { get; init; } = "scai";

    [JsonPropertyOrder(1)]
    public string Command { get; init; } = "assessment data-lineage";
}
