using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.TelemetryProcessor;

namespace Miberia.Common.TelemetryMonitor.Transports;

/// <summary>
/// Uploads telemetry items through a transport. While the transport is not ready, or when it
/// fails, every item of the batch is reported as not sent, so it stays queued.
/// </summary>
public sealed class TransportTelemetryUploader : ITelemetryUploader
{
    private readonly ITelemetryTransport transport;

    public TransportTelemetryUploader(ITelemetryTransport transport)
    {
        this.transport = transport ?? throw new ArgumentNullException(nameof(transport));
    }

    public async Task<List<TelemetryUploadResult>> UploadItems(IEnumerable<TelemetryDataItem<IEvent>> items)
    {
        var batch = items.ToList();
        if (batch.Count == 0)
            return new List<TelemetryUploadResult>();
        if (!transport.IsReady)
            return TelemetryUploadResult.ForAll(batch, false, "The telemetry transport is not ready.");

        try
        {
            await transport.SendAsync(batch.Select(i => i.Item.ToJson()).ToList()).ConfigureAwait(false);
            return TelemetryUploadResult.ForAll(batch, true);
        }
        catch (Exception ex)
        {
            return TelemetryUploadResult.ForAll(batch, false, ex.Message);
        }
    }

    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}
