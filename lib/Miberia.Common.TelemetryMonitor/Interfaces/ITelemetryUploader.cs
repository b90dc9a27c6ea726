using Miberia.Common.TelemetryMonitor.TelemetryProcessor;

namespace Miberia.Common.TelemetryMonitor.Interfaces;

/// <summary>
/// Sends stored telemetry items somewhere and says, item by item, which ones arrived; items that
/// did not arrive stay in the store for the next flush.
/// </summary>
public interface ITelemetryUploader : IAsyncDisposable
{
    Task<List<TelemetryUploadResult>> UploadItems(IEnumerable<TelemetryDataItem<IEvent>> items);
}
