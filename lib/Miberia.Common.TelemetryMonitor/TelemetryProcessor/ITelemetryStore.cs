namespace Miberia.Common.TelemetryMonitor.TelemetryProcessor;

/// <summary>Where a telemetry client keeps items until they are sent.</summary>
internal interface ITelemetryStore : IDisposable
{
    void Add(string payload);

    /// <summary>The oldest items, at most <paramref name="max"/>.</summary>
    IReadOnlyList<TelemetryDataItem<string>> GetPending(int max);

    void Remove(IReadOnlyCollection<long> ids);

    /// <summary>Counts one more failed attempt for each item; items that reached
    /// <paramref name="maxAttempts"/> are removed.</summary>
    void MarkFailed(IReadOnlyCollection<long> ids, int maxAttempts);
}
