/*
 * Keeps a concurrent, case-insensitive set of RUN caller basenames and saves it to or loads it
 * from a repository under ItemName. RecordRunCaller ignores null, empty and duplicate names, and
 * ContainsRunCaller answers lookups against the set. Store writes a list of the current keys.
 * Restore merges stored names through RecordRunCaller, so it adds to the current set rather than
 * replacing it.
 */
using Zenletia.Common.Store;
using Miberia.Snow.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.Lineage;

/// <summary>
/// Collects the basenames of every RUN caller file and persists them onto the
/// lineage checkpoint, restoring them from it on demand.
/// </summary>
[Export(typeof(IBteqRunChainIndex))]
[Export(typeof(ILineageCheckpointState))]
public sealed class BteqRunChainIndex : IBteqRunChainIndex, ILineageCheckpointState
{
    public const string ItemName = "Lineage/BteqRunCallers";

    /// <summary>
    /// Only the keys are read, so the dictionary serves as a thread-safe set; "Run.btq" and
    /// "RUN.BTQ" count as one entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> runCallerBasenames =
        new(StringComparer.OrdinalIgnoreCase);

    public void RecordRunCaller(string callerBasename)
    {
        if (!string.IsNullOrEmpty(callerBasename))
        {
            // TryAdd on a key that is already present leaves the set unchanged, so repeated
            // callers are harmless.
            runCallerBasenames.TryAdd(callerBasename, 0);
        }
    }

    public bool ContainsRunCaller(string basename)
        => !string.IsNullOrEmpty(basename) && runCallerBasenames.ContainsKey(basename);

    public void Store(Repository repository)
        => repository.Store(ItemName, runCallerBasenames.Keys.ToList());

    public void Restore(Repository repository)
    {
        // When retrieval fails, the set keeps whatever it already holds.
        if (LineageCheckpoint.TryRetrieve<List<string>>(repository, ItemName, out var callers))
        {
            foreach (var caller in callers!)
            {
                RecordRunCaller(caller);
            }
        }
    }
}
