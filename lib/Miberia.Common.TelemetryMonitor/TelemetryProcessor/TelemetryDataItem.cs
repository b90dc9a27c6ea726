namespace Miberia.Common.TelemetryMonitor.TelemetryProcessor;

/// <summary>A stored telemetry item: its store id, the item, and how often sending it failed.</summary>
public sealed class TelemetryDataItem<T>
{
    public TelemetryDataItem(long id, T item, int attempts = 0)
    {
        Id = id;
        Item = item;
        Attempts = attempts;
    }

    public long Id { get; }

    public T Item { get; }

    public int Attempts { get; }
}
