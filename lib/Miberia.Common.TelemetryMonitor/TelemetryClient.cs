/*
 * Keeps serialized telemetry items in a bounded local store and, on flush, reads them back in
 * batches, hands them to an uploader and removes the ones reported as sent. Track drops items by
 * enablement and kind, fills in product and key defaults, and stores JSON. FlushAsync is
 * serialized by a semaphore and stops at the first batch that has failures. DisposeAsync flushes
 * once, then closes the store and only the uploader this client built itself. Errors are caught
 * and logged, not thrown.
 */
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.TelemetryProcessor;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.TelemetryMonitor;

/// <summary>
/// Keeps the items of one session in a local store (the SQLite file
/// <see cref="ITelemetryConfiguration.PathForLocalStorage"/>, else memory) and, on flush, hands
/// them in batches to the uploader: the configured one, else the telemetry API when its URL is an
/// http(s) address, else none (items then wait in the store). Items the uploader accepts are
/// removed; the others stay, up to <see cref="MaxAttempts"/> failed attempts. Nothing here throws
/// to the caller: failures are logged, when a logger was given.
/// </summary>
public class TelemetryClient : ITelemetryClient
{
    /// <summary>Most items kept in the store; the oldest are dropped beyond it.</summary>
    public const int MaxStoredItems = 5000;

    /// <summary>Failed uploads after which an item is dropped.</summary>
    public const int MaxAttempts = 20;

    /// <summary>
    /// For example, 450 pending items go out as uploads of 200, 200 and 50 when every batch
    /// succeeds.
    /// </summary>
    private const int BatchSize = 200;

    private readonly ITelemetryConfiguration configuration;
    private readonly ILogger? logger;
    private readonly ITelemetryStore store;
    /// <summary>
    /// Only this uploader, built from the API URL, is disposed here; an uploader given through the
    /// configuration is left to whoever supplied it.
    /// </summary>
    private readonly ITelemetryUploader? ownUploader;
    private readonly SemaphoreSlim flushGate = new(1, 1);
    private bool disposed;

    public TelemetryClient(string sessionId, ITelemetryConfiguration configuration, ILogger? logger = null)
    {
        SessionId = sessionId;
        this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        this.logger = logger ?? configuration.Logger;
        // Copied once, so later changes to the configuration's flag do not reach this client.
        IsTelemetryEnabled = configuration.IsTelemetryEnabled;
        store = CreateStore(configuration.PathForLocalStorage);

        if (configuration.Uploader == null && TelemetryUploader.IsUsableUrl(configuration.TelemetryApiUrl))
        {
            ownUploader = new TelemetryUploader(
                configuration.HttpClient ?? new Wrappers.HttpClient(),
                configuration.TelemetryApiUrl,
                configuration.TelemetryApiToken);
        }
    }

    public string SessionId { get; }

    public bool IsTelemetryEnabled { get; set; }

    /// <summary>
    /// The configured uploader is looked up on each use, so one set on the configuration after
    /// construction is used on the next flush.
    /// </summary>
    private ITelemetryUploader? Uploader => configuration.Uploader ?? ownUploader;

    public void Track(TelemetryEvent telemetryEvent)
    {
        if (!IsTelemetryEnabled || disposed || telemetryEvent == null)
            return;
        if (telemetryEvent.Kind == TelemetryEvent.EventKind && !configuration.SendGenericEvents)
            return;
        if (telemetryEvent.Kind == TelemetryEvent.ExceptionKind && !configuration.SendExceptions)
            return;

        try
        {
            // Defaults fill only fields the event left null, and the key only when the
            // configuration has a non-empty one.
            telemetryEvent.Product ??= configuration.ProductName;
            if (!string.IsNullOrEmpty(configuration.InstrumentationKey))
                telemetryEvent.InstrumentationKey ??= configuration.InstrumentationKey;
            store.Add(telemetryEvent.ToJson());
        }
        catch (Exception ex)
        {
            TryLogWarning(ex, "Could not store a telemetry item.");
        }
    }

    public void Flush() => FlushAsync().GetAwaiter().GetResult();

    public async Task FlushAsync()
    {
        var uploader = Uploader;
        // A disposed client returns without waiting on the gate.
        if (uploader == null || disposed)
            return;

        await flushGate.WaitAsync().ConfigureAwait(false);
        try
        {
            // Ids handled earlier in this flush are skipped, so an item the store returns again is
            // not uploaded twice, and a batch made only of such ids ends the loop.
            var seen = new HashSet<long>();
            while (true)
            {
                var pending = store.GetPending(BatchSize).Where(i => !seen.Contains(i.Id)).ToList();
                if (pending.Count == 0)
                    return;
                foreach (var p in pending)
                    seen.Add(p.Id);

                var items = new List<TelemetryDataItem<IEvent>>();
                var unreadable = new List<long>();
                foreach (var p in pending)
                {
                    try
                    {
                        items.Add(new TelemetryDataItem<IEvent>(p.Id, TelemetryEvent.FromJson(p.Item), p.Attempts));
                    }
                    catch (Exception)
                    {
                        // Items whose JSON cannot be read are removed rather than retried, since
                        // they would fail the same way on every flush.
                        unreadable.Add(p.Id);
                    }
                }
                store.Remove(unreadable);

                // A null result counts as nothing sent, so every item in the batch is marked
                // failed.
                var results = await uploader.UploadItems(items).ConfigureAwait(false) ?? new List<TelemetryUploadResult>();
                var sent = results.Where(r => r.IsSuccess).Select(r => r.Id).ToHashSet();
                store.Remove(sent);
                // Any item without a success result counts as failed, including items the uploader
                // did not report on at all.
                var failed = items.Select(i => i.Id).Where(id => !sent.Contains(id)).ToList();
                if (failed.Count > 0)
                {
                    // The limit goes to the store with the ids, so it can drop items that reach
                    // MaxAttempts failures.
                    store.MarkFailed(failed, MaxAttempts);
                    // Only the first error is logged, as a sample reason for the whole batch.
                    var reason = results.FirstOrDefault(r => !r.IsSuccess)?.Error;
                    TryLogDebug($"{failed.Count} telemetry item(s) were not sent and stay queued. {reason}");
                    // The uploader refused this batch; later batches would fare the same.
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            // Items already removed stay removed; everything else remains in the store for the
            // next flush.
            TryLogWarning(ex, "Telemetry flush failed.");
        }
        finally
        {
            flushGate.Release();
        }
    }

    public void Dispose()
    {
        DisposeAsync().AsTask().GetAwaiter().GetResult();
    }

    public async ValueTask DisposeAsync()
    {
        if (disposed)
            return;
        // The flush must run before disposed is set, because FlushAsync returns at once on a
        // disposed client.
        await FlushAsync().ConfigureAwait(false);
        disposed = true;
        store.Dispose();
        if (ownUploader != null)
        {
            try
            {
                await ownUploader.DisposeAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                TryLogWarning(ex, "Could not dispose the telemetry uploader.");
            }
        }
        GC.SuppressFinalize(this);
    }

    private ITelemetryStore CreateStore(string? path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            try
            {
                // If the SQLite file cannot be opened, the client falls back to an in-memory
                // store, with the same item limit, that is lost at dispose.
                return new SqliteTelemetryStore(path, MaxStoredItems);
            }
            catch (Exception ex)
            {
                TryLogWarning(ex, $"Telemetry will use in-memory storage; could not open '{path}'.");
            }
        }
        return new InMemoryTelemetryStore(MaxStoredItems);
    }

    private void TryLogWarning(Exception ex, string details)
    {
        // A logger that throws is swallowed here, so logging can never make tracking or flushing
        // fail.
        try
        {
            logger?.LogWarning(ex, details);
        }
        catch
        {
            // logging must not make telemetry throw
        }
    }

    private void TryLogDebug(string message)
    {
        try
        {
            logger?.LogDebug(message);
        }
        catch
        {
            // logging must not make telemetry throw
        }
    }
}
