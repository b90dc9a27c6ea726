/*
 * Named integer metric from the client with string tags; the JSON names are lower-case, and a
 * missing value reads as zero.
 */
using Newtonsoft.Json;
namespace Snowflake.SnowConvert.Jobs.Services.Telemetry.Models;

public class TelemetryMetric
{
    [JsonProperty(PropertyName = "name")]
    public string MetricName { get; set; } = string.Empty;

    [JsonProperty(PropertyName = "value")]
    public int Value { get; set; } = 0;

    [JsonProperty(PropertyName = "tags")]
    public Dictionary<string, string> Tags { get; set; } = new Dictionary<string, string>();
}
