/*
 * Keeps thread-safe sets of table identities, each made from a symbol's database, schema and
 * object names upper-cased, with empty parts turned into null. The Flag methods only add to these
 * sets. The query methods combine the sets through the private RequiresScRowUid rule at call time,
 * so an answer can change when later flags arrive. Clear empties all six collections. Store writes
 * the state under three repository items, and Restore merges them back with TryAdd, so restoring
 * into a registry that already holds data gives the union of both.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.Json;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Process-lifetime registry of table symbols that need a row-uid locator column. Tables are
/// flagged as consuming a whole row, as injectable creates, or as unsupported locator sites;
/// a table requires the column only when it is flagged, injectable and not unsupported.
/// The registry also tracks row-id insert captures per variable and audit VARCHAR widenings,
/// is cleared after transformation, and is stored to and restored from lineage checkpoints.
/// </summary>
[Export]
[Export(typeof(IPostTransformationCleanup))]
[Export(typeof(ILineageCheckpointState))]
public class RowIdLocatorTablesRegistry : IPostTransformationCleanup, ILineageCheckpointState
{
    /// <summary>
    /// Repository item names shared by Store and Restore; changing one breaks reading checkpoints
    /// written under the old name.
    /// </summary>
    public const string TablesItemName = "Lineage/RowIdLocatorTables/Tables";
    public const string InsertCaptureTargetsItemName = "Lineage/RowIdLocatorTables/InsertCaptureTargets";
    public const string InsertCaptureConsumersItemName = "Lineage/RowIdLocatorTables/InsertCaptureConsumers";

    /// <summary>
    /// Value equality of this record is what lets two different symbol instances with the same
    /// normalized names hit the same dictionary entry.
    /// </summary>
    private readonly record struct ResolvedTableIdentity(
        string? Database, string? Schema, string Object);

    /// <summary>
    /// Tables flagged through FlagBaseTable. The byte values are unused placeholders, so each
    /// dictionary here acts as a concurrent set.
    /// </summary>
    private readonly ConcurrentDictionary<ResolvedTableIdentity, byte> flaggedTables = new();

    // Table definitions that can carry the row-uid column. A table requires the column only
    // when it is also flagged as consumed and not marked as unsupported.
    private readonly ConcurrentDictionary<ResolvedTableIdentity, byte> injectableCreates = new();

    // Tables consumed by a locator at an unsupported site; these never require the column.
    private readonly ConcurrentDictionary<ResolvedTableIdentity, byte> unsupportedLocatorTables = new();

    // Variable -> every target table whose row id is captured into that variable.
    private readonly ConcurrentDictionary<ISymbolKey, ConcurrentDictionary<ResolvedTableIdentity, byte>> rowIdInsertCaptureTargets = new();
    /// <summary>
    /// Variables whose captured row id is later used. A variable only counts as converted when it
    /// appears here and in rowIdInsertCaptureTargets.
    /// </summary>
    private readonly ConcurrentDictionary<ISymbolKey, byte> consumedRowIdInsertCaptureVariables = new();

    // Target table -> column name (case-insensitive) -> source tables for audit VARCHAR widening.
    private readonly ConcurrentDictionary<ResolvedTableIdentity, ConcurrentDictionary<string, ConcurrentDictionary<ResolvedTableIdentity, byte>>>
        auditWidenColumns = new();

    [ImportingConstructor]
    public RowIdLocatorTablesRegistry()
    {
    }

    public void FlagBaseTable(IDdlSymbol? baseTableSymbol)
    {
        // A null symbol or one with an empty object name yields no identity and is ignored without
        // error.
        var identity = TryIdentity(baseTableSymbol);
        if (identity is null)
        {
            return;
        }

        // TryAdd makes flagging the same table twice a no-op.
        flaggedTables.TryAdd(identity.Value, 0);
    }

    public void FlagInjectableCreate(IDdlSymbol? baseTableSymbol)
    {
        var identity = TryIdentity(baseTableSymbol);
        if (identity is null)
        {
            return;
        }

        injectableCreates.TryAdd(identity.Value, 0);
    }

    public bool RequiresScRowUid(IDdlSymbol? symbol)
    {
        var identity = TryIdentity(symbol);
        // A symbol that cannot be resolved to an identity never requires the column.
        return identity is not null && RequiresScRowUid(identity.Value);
    }

    public void FlagUnsupportedLocatorTable(IDdlSymbol? tableSymbol)
    {
        var identity = TryIdentity(tableSymbol);
        if (identity is null)
        {
            return;
        }

        unsupportedLocatorTables.TryAdd(identity.Value, 0);
    }

    public void FlagRowIdInsertCapture(ILocalVariableSymbol? variableSymbol, IDdlSymbol? targetTableSymbol)
    {
        var identity = TryIdentity(targetTableSymbol);
        if (identity is null)
        {
            return;
        }

        // One variable can collect several target tables. GetOrAdd creates its inner set only on
        // first use.
        var targets = rowIdInsertCaptureTargets.GetOrAdd(
            variableSymbol!.Key,
            _ => new ConcurrentDictionary<ResolvedTableIdentity, byte>());
        targets.TryAdd(identity.Value, 0);
    }

    public void FlagRowIdInsertCaptureConsumer(ILocalVariableSymbol? variableSymbol)
    {
        consumedRowIdInsertCaptureVariables.TryAdd(variableSymbol!.Key, 0);
    }

    public bool HasConvertedRowIdInsertCapture(ILocalVariableSymbol? variableSymbol)
    {
        var key = variableSymbol?.Key;
        return key is not null &&
               consumedRowIdInsertCaptureVariables.ContainsKey(key) &&
               rowIdInsertCaptureTargets.TryGetValue(key, out var targets) &&
               targets.Keys.Any(RequiresScRowUid);
    }

    public void FlagAuditVarcharWiden(IDdlSymbol? targetTableSymbol, string columnName, IDdlSymbol? sourceTableSymbol)
    {
        var target = TryIdentity(targetTableSymbol);
        var source = TryIdentity(sourceTableSymbol);
        // Skips the entry when either table cannot be resolved or the column name is blank or
        // whitespace.
        if (target is null || source is null || string.IsNullOrWhiteSpace(columnName))
        {
            return;
        }

        // The column level uses an OrdinalIgnoreCase comparer, so "Name" and "NAME" share one set
        // of source tables.
        auditWidenColumns
            .GetOrAdd(target.Value, _ => new ConcurrentDictionary<string, ConcurrentDictionary<ResolvedTableIdentity, byte>>(
                StringComparer.OrdinalIgnoreCase))
            .GetOrAdd(columnName, _ => new ConcurrentDictionary<ResolvedTableIdentity, byte>())
            .TryAdd(source.Value, 0);
    }

    public bool ShouldWidenAuditVarchar(IDdlSymbol? targetTableSymbol, string columnName)
    {
        var target = TryIdentity(targetTableSymbol);
        // Widening applies when any source table recorded for this target and column currently
        // requires the row-uid column.
        return target is not null &&
               auditWidenColumns.TryGetValue(target.Value, out var columns) &&
               columns.TryGetValue(columnName, out var sources) &&
               sources.Keys.Any(RequiresScRowUid);
    }

    public void Clear()
    {
        // Clearing the outer capture and widen dictionaries also drops their nested sets.
        flaggedTables.Clear();
        injectableCreates.Clear();
        unsupportedLocatorTables.Clear();
        rowIdInsertCaptureTargets.Clear();
        consumedRowIdInsertCaptureVariables.Clear();
        auditWidenColumns.Clear();
    }

    public void Store(Repository repository)
    {
        // Flattens the two-level widen map into one StoredWiden for each target and column pair.
        var auditWidens = auditWidenColumns
            .SelectMany(target => target.Value.Select(column => new StoredWiden(
                target.Key, column.Key, column.Value.Keys.ToList())))
            .ToList();
        var stored = new StoredTables(
            flaggedTables.Keys.ToList(),
            injectableCreates.Keys.ToList(),
            unsupportedLocatorTables.Keys.ToList(),
            auditWidens);
        // The three table sets and the widens are written together as one JSON string.
        repository.Store(TablesItemName, JsonSerializer.Serialize(stored));
        // Capture targets are stored as a dictionary from variable key to a JSON list of that
        // variable's tables.
        repository.Store(
            InsertCaptureTargetsItemName,
            rowIdInsertCaptureTargets.ToDictionary(
                capture => capture.Key,
                capture => JsonSerializer.Serialize(capture.Value.Keys.ToList())));
        repository.Store(InsertCaptureConsumersItemName, consumedRowIdInsertCaptureVariables.Keys.ToList());
    }

    public void Restore(Repository repository)
    {
        // Each item is read only if it was stored; a missing item leaves the matching collections
        // as they are.
        if (LineageCheckpoint.TryRetrieve(repository, TablesItemName, out string? tablesJson))
        {
            var stored = JsonSerializer.Deserialize<StoredTables>(tablesJson!);
            if (stored is not null)
            {
                // Adds the stored identities to the current sets rather than replacing them.
                AddAll(flaggedTables, stored.Flagged);
                AddAll(injectableCreates, stored.InjectableCreates);
                AddAll(unsupportedLocatorTables, stored.Unsupported);
                foreach (var widen in stored.AuditWidens)
                {
                    // Rebuilds the nested widen map with the same case-insensitive column comparer
                    // that FlagAuditVarcharWiden uses, so lookups behave the same after a restore.
                    AddAll(
                        auditWidenColumns
                            .GetOrAdd(widen.Target, _ => new ConcurrentDictionary<string, ConcurrentDictionary<ResolvedTableIdentity, byte>>(
                                StringComparer.OrdinalIgnoreCase))
                            .GetOrAdd(widen.Column, _ => new ConcurrentDictionary<ResolvedTableIdentity, byte>()),
                        widen.Sources);
                }
            }
        }

        if (LineageCheckpoint.TryRetrieve(
                repository,
                InsertCaptureTargetsItemName,
                out Dictionary<ISymbolKey, string>? captureTargetsJson))
        {
            foreach (var (key, targetsJson) in captureTargetsJson!)
            {
                AddAll(
                    rowIdInsertCaptureTargets.GetOrAdd(
                        key,
                        _ => new ConcurrentDictionary<ResolvedTableIdentity, byte>()),
                    JsonSerializer.Deserialize<List<ResolvedTableIdentity>>(targetsJson) ?? []);
            }
        }

        // Consumer variable keys are loaded into the consumed set by the LineageCheckpoint helper.
        LineageCheckpoint.RestoreKeys(
            repository,
            InsertCaptureConsumersItemName,
            consumedRowIdInsertCaptureVariables);
    }

    /// <summary>
    /// Unsupported wins over the other two flags. Flagged and injectable gives true, flagged alone
    /// gives false, and all three gives false.
    /// </summary>
    private bool RequiresScRowUid(ResolvedTableIdentity identity) =>
        !unsupportedLocatorTables.ContainsKey(identity) &&
        flaggedTables.ContainsKey(identity) &&
        injectableCreates.ContainsKey(identity);

    /// <summary>
    /// Example: database "sales", schema "" and object "orders" give (SALES, null, ORDERS).
    /// Upper-casing makes name matching ignore case.
    /// </summary>
    private static ResolvedTableIdentity? TryIdentity(IDdlSymbol? symbol)
    {
        if (symbol is null || string.IsNullOrEmpty(symbol.ObjectName))
        {
            return null;
        }

        return new ResolvedTableIdentity(
            NormalizePart(symbol.DatabaseName),
            NormalizePart(symbol.SchemaName),
            symbol.ObjectName.ToUpperInvariant());
    }

    private static void AddAll(
        ConcurrentDictionary<ResolvedTableIdentity, byte> set,
        IEnumerable<ResolvedTableIdentity> identities)
    {
        foreach (var identity in identities)
        {
            set.TryAdd(identity, 0);
        }
    }

    /// <summary>
    /// Null and empty parts both become null, so they compare equal inside an identity.
    /// </summary>
    private static string? NormalizePart(string? part) =>
        string.IsNullOrEmpty(part) ? null : part!.ToUpperInvariant();

    /// <summary>
    /// Serializable shape of one widen entry, used only inside the tables item.
    /// </summary>
    private sealed record StoredWiden(
        ResolvedTableIdentity Target,
        string Column,
        List<ResolvedTableIdentity> Sources);

    /// <summary>
    /// Serializable shape of the tables item; Restore reads its lists in the same groups as Store
    /// writes them.
    /// </summary>
    private sealed record StoredTables(
        List<ResolvedTableIdentity> Flagged,
        List<ResolvedTableIdentity> InjectableCreates,
        List<ResolvedTableIdentity> Unsupported,
        List<StoredWiden> AuditWidens);
}
