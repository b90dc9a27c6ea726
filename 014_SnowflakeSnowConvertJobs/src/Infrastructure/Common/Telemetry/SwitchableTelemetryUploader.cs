using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.TelemetryProcessor;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;

/// <summary>
/// A telemetry uploader that delegates to a switchable inner uploader.
/// Allows the telemetry context to be created at startup (before CLI mode is determined)
/// and then switched to the correct uploader once the CLI mode is known.
/// </summary>
public sealed class SwitchableTelemetryUploader : ITelemetryUploader, IAsyncDisposable
{
    private volatile ITelemetryUploader _inner;

    /// <summary>
    /// Initializes the switchable uploader with an initial uploader.
    /// The initial uploader buffers events until <see cref="SwitchTo"/> is called.
    /// </summary>
    /// <param name="initial">Initial uploader (typically the temp file buffer).</param>
    public SwitchableTelemetryUploader(ITelemetryUploader initial)
    {
        // Rejects null up front so UploadItems and DisposeAsync never have to check _inner.
        _inner = initial ?? throw new ArgumentNullException(nameof(initial));
    }

    /// <summary>
    /// Switches all future uploads to the specified uploader.
    /// Thread-safe: the volatile field ensures visibility across threads.
    /// </summary>
    /// <param name="uploader">The new uploader to use.</param>
    public void SwitchTo(ITelemetryUploader uploader)
    {
        // Only the current inner uploader is replaced; the previous one is not disposed here and
        // events already handed to it stay with it.
        _inner = uploader ?? throw new ArgumentNullException(nameof(uploader));
    }

    /// <inheritdoc />
    public Task<List<TelemetryUploadResult>> UploadItems(
        IEnumerable<TelemetryDataItem<IEvent>> items)
    {
        // Reads _inner once per call, so a batch goes wholly to whichever uploader is current at
        // that moment.
        return _inner.UploadItems(items);
    }

    /// <inheritdoc />
    public ValueTask DisposeAsync()
    {
        // Disposes only the uploader current at disposal time.
        return _inner.DisposeAsync();
    }
}
