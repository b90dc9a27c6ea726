/*
 * Session connection modes, written to JSON by name through the string converter.
 */
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Services.Session;

[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
public enum SessionMode
{
    None = 0,
    Online = 1,
    Offline = 2,
}
