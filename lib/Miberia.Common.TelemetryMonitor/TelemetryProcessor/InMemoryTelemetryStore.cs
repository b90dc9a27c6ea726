namespace Miberia.Common.TelemetryMonitor.TelemetryProcessor;

/// <summary>Keeps items in memory, up to a maximum count (the oldest go first).</summary>
internal sealed class InMemoryTelemetryStore : ITelemetryStore
{
    private readonly object gate = new();
    private readonly LinkedList<(long Id, string Payload, int Attempts)> items = new();
    private readonly int capacity;
    private long nextId = 1;

    public InMemoryTelemetryStore(int capacity)
    {
        this.capacity = capacity;
    }

    public void Add(string payload)
    {
        lock (gate)
        {
            items.AddLast((nextId++, payload, 0));
            while (items.Count > capacity)
                items.RemoveFirst();
        }
    }

    public IReadOnlyList<TelemetryDataItem<string>> GetPending(int max)
    {
        lock (gate)
        {
            return items.Take(max).Select(i => new TelemetryDataItem<string>(i.Id, i.Payload, i.Attempts)).ToList();
        }
    }

    public void Remove(IReadOnlyCollection<long> ids)
    {
        var set = ids.ToHashSet();
        lock (gate)
        {
            for (var node = items.First; node != null;)
            {
                var next = node.Next;
                if (set.Contains(node.Value.Id))
                    items.Remove(node);
                node = next;
            }
        }
    }

    public void MarkFailed(IReadOnlyCollection<long> ids, int maxAttempts)
    {
        var set = ids.ToHashSet();
        lock (gate)
        {
            for (var node = items.First; node != null;)
            {
                var next = node.Next;
                if (set.Contains(node.Value.Id))
                {
                    var attempts = node.Value.Attempts + 1;
                    if (attempts >= maxAttempts)
                        items.Remove(node);
                    else
                        node.Value = (node.Value.Id, node.Value.Payload, attempts);
                }
                node = next;
            }
        }
    }

    public void Dispose()
    {
    }
}
