using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.TelemetryProcessor;

namespace Miberia.Common.TelemetryMonitor;

/// <summary>
/// Turns track calls into telemetry items of one session, stamped with the common tags (plus the
/// call's own tags, which win), and hands them to the client. Tracking never throws.
/// </summary>
public class TelemetryService : ITelemetryService
{
    private readonly string sessionId;
    private readonly ITelemetryClient client;

    public TelemetryService(string sessionId, ITelemetryClient client, Dictionary<string, string>? commonTags = null)
    {
        this.sessionId = sessionId;
        this.client = client ?? throw new ArgumentNullException(nameof(client));
        CommonTags = commonTags ?? new Dictionary<string, string>();
    }

    public bool IsTelemetryEnabled
    {
        get => client.IsTelemetryEnabled;
        set => client.IsTelemetryEnabled = value;
    }

    public Dictionary<string, string> CommonTags { get; }

    public void TrackEvent(string name, Dictionary<string, string>? attributes)
        => Track(tags => TelemetryEvent.CreateEvent(sessionId, name, attributes, null, tags), null);

    public void TrackEvent(string name, object? data)
        => TrackEvent(name, data, null);

    public void TrackEvent(string name, object? data, Dictionary<string, string>? tags)
        => Track(t => TelemetryEvent.CreateEvent(sessionId, name, null, data, t), tags);

    public void TrackException(Exception exception, Dictionary<string, string>? attributes)
        => Track(tags => TelemetryEvent.CreateException(sessionId, exception, attributes, null, tags), null);

    public void TrackException(Exception exception, object? data)
        => TrackException(exception, data, null);

    public void TrackException(Exception exception, object? data, Dictionary<string, string>? tags)
        => Track(t => TelemetryEvent.CreateException(sessionId, exception, null, data, t), tags);

    public void TrackMetric(string name, int value, Dictionary<string, string>? tags)
        => Track(t => TelemetryEvent.CreateMetric(sessionId, name, value, t), tags);

    public void Flush() => client.Flush();

    public Task FlushAsync() => client.FlushAsync();

    public void Dispose()
    {
        client.Dispose();
        GC.SuppressFinalize(this);
    }

    public async ValueTask DisposeAsync()
    {
        await client.DisposeAsync().ConfigureAwait(false);
        GC.SuppressFinalize(this);
    }

    private void Track(Func<IReadOnlyDictionary<string, string>, TelemetryEvent> create, Dictionary<string, string>? tags)
    {
        if (!IsTelemetryEnabled)
            return;
        try
        {
            Dictionary<string, string> merged;
            lock (CommonTags)
            {
                merged = new Dictionary<string, string>(CommonTags);
            }
            if (tags != null)
            {
                foreach (var kv in tags)
                    merged[kv.Key] = kv.Value;
            }
            client.Track(create(merged));
        }
        catch
        {
            // telemetry is best effort
        }
    }
}
