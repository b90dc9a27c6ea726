/*
 * Keeps a shared, case-insensitive registry of tables that may be error logging tables, with the
 * usage signals, LOG ERRORS base tables and column signature gathered for each. The Mark,
 * Register, Add and Record calls create entries on demand and only set information, while the Is
 * and Has queries read entries without creating them. IsViewCandidate and IsInsertOnlyWriter
 * combine these signals into a decision. Store and Restore carry the whole registry to and from a
 * repository as JSON under ItemName. The dictionary handles concurrent access to the map, and each
 * entry's Bases list is guarded by locking that list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;
using Zenletia.Common.Store;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Tracks tables that are candidates for error logging tables
/// and collects the usage signals that decide how each candidate is handled.
/// </summary>
[Export]
[Export(typeof(IPostTransformationCleanup))]
[Export(typeof(ILineageCheckpointState))]
public class OraErrorTablePendingRegistry
    : IPostTransformationCleanup, ILineageCheckpointState
{
    /// <summary>
    /// Entries are created lazily by any recording call, so an entry can exist without
    /// IsRegistered. The Mark methods only ever set flags to true, and only Restore can set them
    /// back to false.
    /// </summary>
    private sealed class PendingEntry
    {
        public bool IsRegistered { get; set; }
        public bool HasDmlRef { get; set; }
        public bool HasDmlTarget { get; set; }
        public bool HasLogErrorsRef { get; set; }
        public bool HasNonInsertWrite { get; set; }
        public bool HasDelete { get; set; }
        public bool HasNonUnionRead { get; set; }

        /// <summary>
        /// The column signature recorded by <c>RecordDefinition</c>
        /// (if any).
        /// </summary>
        public IReadOnlyList<OraErrorTableColumn>? Columns { get; set; }

        /// <summary>
        /// Table names reaching this error table through LOG ERRORS
        /// INTO clauses, along with whether they are in-scope.
        /// </summary>
        public List<(string Name, bool IsInScope)> Bases { get; } = new();
    }

    /// <summary>
    /// Keys compare ignoring case, so "ERR$_T" and "err$_t" share one entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, PendingEntry> entries = new(StringComparer.OrdinalIgnoreCase);

    public const string ItemName = "Lineage/OraPendingErrorTables";

    [ImportingConstructor]
    public OraErrorTablePendingRegistry()
    {
    }

    /// <summary>
    /// Marks an error table as pending.
    /// </summary>
    public void RegisterPending(string errorTableName)
    {
        GetOrCreateEntry(errorTableName).IsRegistered = true;
    }

    /// <summary>
    /// True when the table was registered as pending.
    /// </summary>
    public bool IsPending(string errorTableName)
    {
        // A missing entry yields false, and no entry is created, which holds for every query
        // method here.
        return entries.TryGetValue(errorTableName, out var v) && v.IsRegistered;
    }

    public void MarkHasDmlRef(string errorTableName)
    {
        GetOrCreateEntry(errorTableName).HasDmlRef = true;
    }

    public bool HasDmlRef(string errorTableName)
    {
        return entries.TryGetValue(errorTableName, out var v) && v.HasDmlRef;
    }

    public void MarkHasDmlTarget(string errorTableName)
    {
        GetOrCreateEntry(errorTableName).HasDmlTarget = true;
    }

    public bool HasDmlTarget(string errorTableName)
    {
        return entries.TryGetValue(errorTableName, out var v) && v.HasDmlTarget;
    }

    public void MarkHasLogErrorsRef(string errorTableName)
    {
        GetOrCreateEntry(errorTableName).HasLogErrorsRef = true;
    }

    public bool HasLogErrorsRef(string errorTableName)
    {
        return entries.TryGetValue(errorTableName, out var v) && v.HasLogErrorsRef;
    }

    public void MarkHasNonInsertWrite(string errorTableName)
    {
        GetOrCreateEntry(errorTableName).HasNonInsertWrite = true;
    }

    public void MarkHasDelete(string errorTableName)
    {
        GetOrCreateEntry(errorTableName).HasDelete = true;
    }

    /// <summary>
    /// Any table name can be marked this way, not just registered candidates, because it goes into
    /// the same map.
    /// </summary>
    public void MarkHasNonUnionRead(string tableName)
    {
        GetOrCreateEntry(tableName).HasNonUnionRead = true;
    }

    public bool HasNonUnionRead(string errorTableName)
    {
        return entries.TryGetValue(errorTableName, out var v) && v.HasNonUnionRead;
    }

    /// <summary>
    /// Records the specific base table that a table logs errors from.
    /// </summary>
    public void AddLogErrorsBase(string errorTableName, string baseTableName, bool isInScope)
    {
        var entry = GetOrCreateEntry(errorTableName);
        // List is not thread-safe, so every read and write of Bases in this class takes this same
        // lock.
        lock (entry.Bases)
        {
            // Names match ignoring case, and the in-scope state is sticky. For example, ("T",
            // false) then ("t", true) leaves a single ("T", true), and a later ("T", false) does
            // not downgrade it.
            var index = entry.Bases.FindIndex(b => string.Equals(b.Name, baseTableName, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                entry.Bases.Add((baseTableName, isInScope));
            }
            else if (isInScope)
            {
                entry.Bases[index] = (entry.Bases[index].Name, true);
            }
        }
    }

    /// <summary>
    /// Records the column signature of a candidate's CREATE TABLE.
    /// </summary>
    public void RecordDefinition(string errorTableName, IReadOnlyList<OraErrorTableColumn> columns)
    {
        // A later call replaces the earlier signature.
        GetOrCreateEntry(errorTableName).Columns = columns;
    }

    public bool IsViewCandidate(string errorTableName)
    {
        // A view candidate is logged only from in-scope bases and is never a DML target. For
        // example, LOG ERRORS from one in-scope base with recorded columns and no DML target gives
        // true.
        return entries.TryGetValue(errorTableName, out var v)
            && IsLoggedFromInScopeBases(v)
            && !v.HasDmlTarget;
    }

    public bool IsInsertOnlyWriter(string errorTableName)
    {
        // This is the same base test as IsViewCandidate, but the table must be a DML target whose
        // writes are never non-insert writes or deletes.
        return entries.TryGetValue(errorTableName, out var v)
            && IsLoggedFromInScopeBases(v)
            && v.HasDmlTarget
            && !v.HasNonInsertWrite
            && !v.HasDelete;
    }

    /// <summary>
    /// Provides the captured shape for a view candidate, if its columns have been recorded.
    /// </summary>
    public bool TryGetProjectionSources(
        string errorTableName,
        [NotNullWhen(true)] out IReadOnlyList<OraErrorTableColumn>? columns,
        [NotNullWhen(true)] out IReadOnlyList<string>? baseTableNames)
    {
        // The outputs are nulled first, so every false return leaves both null.
        columns = null;
        baseTableNames = null;
        if (!entries.TryGetValue(errorTableName, out var v) || v.Columns == null)
        {
            return false;
        }

        lock (v.Bases)
        {
            // Columns alone are not enough, because at least one base is required.
            if (v.Bases.Count == 0) return false;
            // The names are copied inside the lock, so the caller's list does not change with
            // later AddLogErrorsBase calls.
            baseTableNames = v.Bases.Select(b => b.Name).ToList();
        }

        columns = v.Columns;
        return true;
    }

    public void Clear()
    {
        entries.Clear();
    }

    private static bool IsLoggedFromInScopeBases(PendingEntry entry)
    {
        // This needs a LOG ERRORS reference, recorded columns, at least one base, and every base
        // in scope. A single out-of-scope base among several makes it false.
        if (!entry.HasLogErrorsRef || entry.Columns == null) return false;
        lock (entry.Bases)
        {
            return entry.Bases.Count > 0 && entry.Bases.All(b => b.IsInScope);
        }
    }

    /// <summary>
    /// Bases are converted to named records because System.Text.Json serializes properties by
    /// default and not the fields of a value tuple.
    /// </summary>
    private sealed record StoredBase(string Name, bool IsInScope);

    private sealed record StoredEntry(
        bool IsRegistered,
        bool HasDmlRef,
        bool HasDmlTarget,
        bool HasLogErrorsRef,
        bool HasNonInsertWrite,
        bool HasDelete,
        bool HasNonUnionRead,
        List<OraErrorTableColumn>? Columns,
        List<StoredBase> Bases);

    public void Store(Repository repository)
    {
        // The snapshot takes each entry's Bases lock while copying, so a concurrent
        // AddLogErrorsBase cannot change the list mid-copy.
        var stored = entries.ToDictionary(
            entry => entry.Key,
            entry =>
            {
                lock (entry.Value.Bases)
                {
                    return new StoredEntry(
                        entry.Value.IsRegistered,
                        entry.Value.HasDmlRef,
                        entry.Value.HasDmlTarget,
                        entry.Value.HasLogErrorsRef,
                        entry.Value.HasNonInsertWrite,
                        entry.Value.HasDelete,
                        entry.Value.HasNonUnionRead,
                        entry.Value.Columns == null ? null : entry.Value.Columns.ToList(),
                        entry.Value.Bases.Select(b => new StoredBase(b.Name, b.IsInScope)).ToList());
                }
            });

        // The JSON is a dictionary from table name to StoredEntry.
        repository.Store(ItemName, JsonSerializer.Serialize(stored));
    }

    public void Restore(Repository repository)
    {
        // When nothing was stored, the registry is left as it is.
        if (!LineageCheckpoint.TryRetrieve(repository, ItemName, out string? json)) return;
        var stored = JsonSerializer.Deserialize<Dictionary<string, StoredEntry>>(json!);
        if (stored == null) return;

        // Restore merges into any existing entries: the flags and Columns are overwritten from the
        // stored values. Keys pass through GetOrCreateEntry, so case-insensitive matching applies
        // again.
        foreach (var (name, entry) in stored)
        {
            var pending = GetOrCreateEntry(name);
            pending.IsRegistered = entry.IsRegistered;
            pending.HasDmlRef = entry.HasDmlRef;
            pending.HasDmlTarget = entry.HasDmlTarget;
            pending.HasLogErrorsRef = entry.HasLogErrorsRef;
            pending.HasNonInsertWrite = entry.HasNonInsertWrite;
            pending.HasDelete = entry.HasDelete;
            pending.HasNonUnionRead = entry.HasNonUnionRead;
            pending.Columns = entry.Columns;
            lock (pending.Bases)
            {
                // Bases are appended as stored, without the name check that AddLogErrorsBase
                // applies.
                pending.Bases.AddRange(entry.Bases.Select(b => (b.Name, b.IsInScope)));
            }
        }
    }

    private PendingEntry GetOrCreateEntry(string errorTableName)
    {
        // Under contention the factory may run more than once, but only one PendingEntry is kept
        // per key.
        return entries.GetOrAdd(errorTableName, _ => new PendingEntry());
    }
}
