using Miberia.Common.TelemetryMonitor.TelemetryProcessor;

namespace Miberia.Common.TelemetryMonitor.Interfaces;

/// <summary>
/// Keeps tracked telemetry items in the local store of one session and uploads them on flush.
/// </summary>
public interface ITelemetryClient : IDisposable, IAsyncDisposable
{
    string SessionId { get; }

    /// <summary>When false, <see cref="Track"/> drops the item.</summary>
    bool IsTelemetryEnabled { get; set; }

    /// <summary>Stores one item for the next flush.</summary>
    void Track(TelemetryEvent telemetryEvent);

    void Flush();

    Task FlushAsync();
}
