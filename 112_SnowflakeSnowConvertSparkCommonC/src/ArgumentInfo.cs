/*
 * Describes one argument as a parameter name plus optional type and regex text; null ParamType or
 * IsRegex values are omitted when serialized to JSON.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.SparkCommon.Contracts;

public class ArgumentInfo
{
    public string ParamName { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string ParamType { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string IsRegex { get; set; }
}
