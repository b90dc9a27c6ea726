/*
 * Named telemetry event from the client, with free-form JSON data and string tags, lower-case JSON
 * names, and empty defaults.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace Snowflake.SnowConvert.Jobs.Services.Telemetry.Models;

public class TelemetryMessage
{
    [JsonProperty(PropertyName = "name")]
    public string EventName { get; set; } = string.Empty;

    [JsonProperty(PropertyName = "data")]
    public JObject Data { get; set; } = new JObject();

    [JsonProperty(PropertyName = "tags")]
    public Dictionary<string, string> Tags { get; set; } = new Dictionary<string, string>();
}
