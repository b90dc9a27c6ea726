using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// Bounded top-N heap: keeps the <paramref name="capacity"/> best items by a caller-supplied
/// rank (where the comparer's MAXIMUM is the best). Offering the n-th item costs O(log min(n, capacity)).
/// The internal min-heap's root is the worst kept item, which is the eviction candidate.
/// </summary>
internal sealed class WorkloadInsightsTopK<TItem>
{
    private readonly PriorityQueue<TItem, TItem> _heap;
    private readonly int _capacity;

    public WorkloadInsightsTopK(int capacity, IComparer<TItem> rankComparer)
    {
        // A capacity below 1 throws ArgumentOutOfRangeException, because a full heap with nothing
        // in it would have no worst item to evict.
        ArgumentOutOfRangeException.ThrowIfLessThan(capacity, 1);
        ArgumentNullException.ThrowIfNull(rankComparer);
        _capacity = capacity;
        // The item is its own priority, and PriorityQueue dequeues the smallest first, so the root
        // is the lowest-ranked kept item.
        _heap = new PriorityQueue<TItem, TItem>(capacity, rankComparer);
    }

    public int Count => _heap.Count;

    /// <summary>Offers <paramref name="item"/>; it is kept only if it ranks within the top N so far.</summary>
    public void Offer(TItem item)
    {
        if (_heap.Count < _capacity)
        {
            // Until the capacity is reached every offered item is kept, whatever its rank.
            _heap.Enqueue(item, item);
            return;
        }

        // Full: the new item displaces the worst kept item if it ranks strictly better.
        _heap.EnqueueDequeue(item, item);
    }

    /// <summary>Kept items ordered best-first. Non-destructive: re-enqueues after snapshotting.</summary>
    public List<TItem> SnapshotBestFirst()
    {
        var drained = new List<TItem>(_heap.Count);
        // Drains the whole heap; the later re-enqueue restores it, but calls must not run at the
        // same time as Offer.
        while (_heap.TryDequeue(out var item, out _))
        {
            drained.Add(item);
        }

        // Dequeue order is worst-first; reverse to best-first, then rebuild the heap.
        drained.Reverse();
        foreach (var item in drained)
        {
            _heap.Enqueue(item, item);
        }

        return drained;
    }
}
