using System.Text.Json;
using System.Text.Json.Nodes;
using Miberia.Common.TelemetryMonitor.Interfaces;

namespace Miberia.Common.TelemetryMonitor.TelemetryProcessor;

/// <summary>
/// A telemetry item: an event, an exception or a metric, with its session, tags and payload.
/// It is kept and sent as one JSON object.
/// </summary>
public sealed class TelemetryEvent : IEvent
{
    public const string EventKind = "event";
    public const string ExceptionKind = "exception";
    public const string MetricKind = "metric";

    private static readonly JsonSerializerOptions DataSerializerOptions = new()
    {
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.IgnoreCycles,
        MaxDepth = 16,
    };

    private readonly JsonObject json;

    private TelemetryEvent(JsonObject json)
    {
        this.json = json;
    }

    public string Kind => (string?)json["kind"] ?? EventKind;

    public string Name => (string?)json["name"] ?? string.Empty;

    public DateTimeOffset Timestamp =>
        DateTimeOffset.TryParse((string?)json["timestamp"], System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.RoundtripKind, out var t) ? t : DateTimeOffset.MinValue;

    /// <summary>Product name; the client fills it in when it is not set.</summary>
    public string? Product
    {
        get => (string?)json["product"];
        set => json["product"] = value;
    }

    /// <summary>Instrumentation key; the client fills it in when it is not set.</summary>
    public string? InstrumentationKey
    {
        get => (string?)json["instrumentationKey"];
        set => json["instrumentationKey"] = value;
    }

    public string ToJson() => json.ToJsonString();

    /// <summary>Reads an item written by <see cref="ToJson"/>.</summary>
    public static TelemetryEvent FromJson(string text)
        => new(JsonNode.Parse(text) as JsonObject ?? throw new FormatException("A telemetry item must be a JSON object."));

    public static TelemetryEvent CreateEvent(string sessionId, string name, IReadOnlyDictionary<string, string>? properties,
        object? data, IReadOnlyDictionary<string, string> tags)
    {
        var e = Create(EventKind, sessionId, name, tags);
        if (properties != null)
            e.json["properties"] = ToJsonObject(properties);
        if (data != null)
            e.json["data"] = SerializeData(data);
        return e;
    }

    public static TelemetryEvent CreateException(string sessionId, Exception exception, IReadOnlyDictionary<string, string>? properties,
        object? data, IReadOnlyDictionary<string, string> tags)
    {
        var e = Create(ExceptionKind, sessionId, exception?.GetType().FullName ?? "Exception", tags);
        var ex = new JsonObject
        {
            ["type"] = exception?.GetType().FullName,
            ["message"] = exception?.Message,
            ["stackTrace"] = exception?.StackTrace,
        };
        if (exception?.InnerException != null)
        {
            ex["innerType"] = exception.InnerException.GetType().FullName;
            ex["innerMessage"] = exception.InnerException.Message;
        }
        e.json["exception"] = ex;
        if (properties != null)
            e.json["properties"] = ToJsonObject(properties);
        if (data != null)
            e.json["data"] = SerializeData(data);
        return e;
    }

    public static TelemetryEvent CreateMetric(string sessionId, string name, int value, IReadOnlyDictionary<string, string> tags)
    {
        var e = Create(MetricKind, sessionId, name, tags);
        e.json["value"] = value;
        return e;
    }

    private static TelemetryEvent Create(string kind, string sessionId, string name, IReadOnlyDictionary<string, string> tags)
    {
        return new TelemetryEvent(new JsonObject
        {
            ["kind"] = kind,
            ["name"] = name,
            ["timestamp"] = DateTimeOffset.UtcNow.ToString("O", System.Globalization.CultureInfo.InvariantCulture),
            ["sessionId"] = sessionId,
            ["tags"] = ToJsonObject(tags),
        });
    }

    private static JsonObject ToJsonObject(IEnumerable<KeyValuePair<string, string>> values)
    {
        var o = new JsonObject();
        foreach (var kv in values)
            o[kv.Key] = kv.Value;
        return o;
    }

    /// <summary>
    /// The data object as JSON; a value that can't be serialized is kept as its text.
    /// </summary>
    private static JsonNode? SerializeData(object data)
    {
        try
        {
            return JsonSerializer.SerializeToNode(data, data.GetType(), DataSerializerOptions);
        }
        catch (Exception ex) when (ex is NotSupportedException or JsonException or InvalidOperationException)
        {
            return JsonValue.Create(data.ToString());
        }
    }
}
