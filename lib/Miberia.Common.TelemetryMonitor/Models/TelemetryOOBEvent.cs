using Newtonsoft.Json;

namespace Miberia.Common.TelemetryMonitor.Models;

/// <summary>
/// An out-of-band telemetry event: a type, a value object and tags, serialized (with
/// Newtonsoft.Json) as <c>{"type":...,"value":...,"tags":{...}}</c>.
/// </summary>
public sealed class TelemetryOOBEvent
{
    public TelemetryOOBEvent(string type, object value)
    {
        Type = type;
        Value = value;
    }

    [JsonProperty("type")]
    public string Type { get; }

    [JsonProperty("value")]
    public object Value { get; }

    [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
    public Dictionary<string, string>? Tags { get; set; }
}
