namespace Miberia.Common.TelemetryMonitor.Transports;

/// <summary>A channel that can carry serialized telemetry items when it is ready.</summary>
public interface ITelemetryTransport
{
    /// <summary>False while the channel can't carry anything (items then wait in the store).</summary>
    bool IsReady { get; }

    Task SendAsync(IReadOnlyList<string> payloads, CancellationToken cancellationToken = default);
}
