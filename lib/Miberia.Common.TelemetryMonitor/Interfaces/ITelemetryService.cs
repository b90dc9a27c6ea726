namespace Miberia.Common.TelemetryMonitor.Interfaces;

/// <summary>
/// What the product's code reports telemetry through: events (with string attributes or any
/// object as data), exceptions and integer metrics, each carrying the service's common tags.
/// Tracking never throws; events are kept until <see cref="Flush"/> hands them to the uploader.
/// </summary>
public interface ITelemetryService : IDisposable, IAsyncDisposable
{
    /// <summary>When false, tracked items are dropped.</summary>
    bool IsTelemetryEnabled { get; set; }

    /// <summary>Tags added to every tracked item; callers may change them (lock the dictionary).</summary>
    Dictionary<string, string> CommonTags { get; }

    void TrackEvent(string name, Dictionary<string, string>? attributes);

    void TrackEvent(string name, object? data);

    /// <summary>Tracks an event; <paramref name="tags"/> are added over the common tags.</summary>
    void TrackEvent(string name, object? data, Dictionary<string, string>? tags);

    void TrackException(Exception exception, Dictionary<string, string>? attributes);

    void TrackException(Exception exception, object? data);

    void TrackException(Exception exception, object? data, Dictionary<string, string>? tags);

    void TrackMetric(string name, int value, Dictionary<string, string>? tags);

    /// <summary>Hands the stored items to the uploader and waits for it.</summary>
    void Flush();

    Task FlushAsync();
}
