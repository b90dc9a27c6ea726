/*
 * Stores postponed projections, each naming a source object, a target object and columns to
 * ignore. It also counts, per file and target key, how many are still outstanding. Enqueue adds an
 * item and raises its target's count. TakeAll drains the queue into a batch sorted by file and
 * sequence. Each taken item is then either completed, which lowers the count but not below zero,
 * or returned, which requeues it and leaves the count as it was. ReadsPendingTarget lets a caller
 * hold back a projection whose source is still a pending target.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public sealed record DeferredWildcardProjection(
    string FileName,
    int Sequence,
    string TargetName,
    string TargetObjectName,
    string SourceName,
    string SourceObjectName,
    System.Collections.Immutable.ImmutableHashSet<string> IgnoredColumns);

public sealed class DeferredWildcardProjectionQueue
{
    private readonly SqlSymbolKeyFactory keyFactory;
    private readonly ConcurrentQueue<DeferredWildcardProjection> projections = new();
    /// <summary>
    /// The file name is part of the key, so the same object name in two files is counted
    /// separately. The value is the number of enqueued projections into that target that have not
    /// yet been completed.
    /// </summary>
    private readonly ConcurrentDictionary<(string FileName, ISymbolKey Key), int> pendingTargets = new();

    public DeferredWildcardProjectionQueue(SqlSymbolKeyFactory keyFactory)
    {
        this.keyFactory = keyFactory ?? throw new ArgumentNullException(nameof(keyFactory));
    }

    public void Enqueue(DeferredWildcardProjection projection)
    {
        pendingTargets.AddOrUpdate(
            GetTableKey(projection.FileName, projection.TargetObjectName),
            1,
            (_, count) => count + 1);
        projections.Enqueue(projection);
    }

    public bool IsPendingTarget(string fileName, string objectName)
    {
        // A target whose projections were all completed keeps an entry with count 0, which reads
        // as not pending.
        return pendingTargets.TryGetValue(GetTableKey(fileName, objectName), out var count) && count > 0;
    }

    public bool ReadsPendingTarget(DeferredWildcardProjection projection, bool readsOwnFileTable)
    {
        var sourceKey = GetTableKey(projection.FileName, projection.SourceObjectName);
        if (!readsOwnFileTable)
        {
            // For a source read from another file, only pending targets with the same object key
            // in other files count. Targets in the projection's own file are ignored.
            return pendingTargets.Any(pending =>
                pending.Value > 0 &&
                pending.Key.Key.Equals(sourceKey.Key) &&
                !string.Equals(pending.Key.FileName, projection.FileName, StringComparison.Ordinal));
        }

        if (!pendingTargets.TryGetValue(sourceKey, out var pendingCount))
        {
            return false;
        }

        // When a projection reads and writes the same table in its own file, its own enqueue is in
        // the count and is discounted. A count of 1 becomes 0 and gives false; a count of 2 gives
        // true because another projection still targets it.
        if (sourceKey.Equals(GetTableKey(projection.FileName, projection.TargetObjectName)))
        {
            pendingCount--;
        }

        return pendingCount > 0;
    }

    public List<DeferredWildcardProjection> TakeAll()
    {
        var result = new List<DeferredWildcardProjection>();
        // Items enqueued after the last successful dequeue are left for the next call.
        while (projections.TryDequeue(out var projection))
        {
            result.Add(projection);
        }

        // Ordinal comparison keeps file order independent of culture. Sequence then orders items
        // within one file.
        return result
            .OrderBy(projection => projection.FileName, StringComparer.Ordinal)
            .ThenBy(projection => projection.Sequence)
            .ToList();
    }

    public void Complete(DeferredWildcardProjection projection)
    {
        // A target never enqueued is recorded as 0 rather than going negative.
        pendingTargets.AddOrUpdate(
            GetTableKey(projection.FileName, projection.TargetObjectName),
            0,
            (_, count) => Math.Max(0, count - 1));
    }

    public void Return(DeferredWildcardProjection projection)
    {
        // The count is not raised again because it was never lowered for this item, so the target
        // stays pending.
        projections.Enqueue(projection);
    }

    private (string FileName, ISymbolKey Key) GetTableKey(string fileName, string objectName)
    {
        return (fileName, keyFactory.CreateKey(objectName));
    }
}
