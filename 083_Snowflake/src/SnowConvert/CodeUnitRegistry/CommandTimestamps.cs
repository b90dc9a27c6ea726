/*
 * Holds optional timestamps, kept as strings, and durations in seconds for the squirrel compile,
 * file dump and library steps; every field may be null, and unknown JSON keys make deserialization
 * throw.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class CommandTimestamps
{
    [JsonPropertyName("squirrel_compile_timestamp")]
    public string? SquirrelCompileTimestamp { get; set; }

    [JsonPropertyName("squirrel_compile_seconds")]
    public double? SquirrelCompileSeconds { get; set; }

    [JsonPropertyName("filedump_timestamp")]
    public string? FiledumpTimestamp { get; set; }

    [JsonPropertyName("filedump_seconds")]
    public double? FiledumpSeconds { get; set; }

    [JsonPropertyName("snow_convert_lib_duration_seconds")]
    public double? SnowConvertLibDurationSeconds { get; set; }
}
