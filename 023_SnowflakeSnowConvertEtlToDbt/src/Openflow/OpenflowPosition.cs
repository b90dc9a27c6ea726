/*
 * Holds an x and y coordinate pair read from JSON.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

internal sealed record OpenflowPosition(
    [property: JsonPropertyName("x")] double X,
    [property: JsonPropertyName("y")] double Y);
