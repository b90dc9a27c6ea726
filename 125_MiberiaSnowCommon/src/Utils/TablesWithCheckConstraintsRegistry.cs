namespace Miberia.Snow.Common.Utils;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

/// <summary>
/// Checkpoint-backed registry of tables that were declared with at least one
/// <c>CONSTRAINT ... CHECK (...)</c>. This is populated in the snow visitor (which is
/// the only visitor that recognizes the constraint) and read by the lineage layer when
/// rewriting column references inside INSERT...SELECT to bind constraint-referenced
/// columns to the target table. Lives in Common so both the Snow visitor and the
/// Lineage project can see it.
/// </summary>
[Export]
[Export(typeof(ILineageCheckpointState))]
public class TablesWithCheckConstraintsRegistry : ILineageCheckpointState
{
    /// <summary>
    /// These item names are the checkpoint keys. Renaming them means a checkpoint stored earlier no
    /// longer restores into this registry.
    /// </summary>
    public const string KeysItemName = "Lineage/TablesWithCheckConstraints/Keys";
    public const string NamesItemName = "Lineage/TablesWithCheckConstraints/Names";

    /// <summary>
    /// Concurrent dictionaries are used as sets, and the byte value is ignored. TryAdd makes a
    /// repeated Add a no-op.
    /// </summary>
    private readonly ConcurrentDictionary<ISymbolKey, byte> tableSymbolKeys = new();
    /// <summary>
    /// Name matching ignores case ordinally, unlike SnowflakeIdentifierComparer, so "T" and T count
    /// as the same table here.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> tableNames = new(StringComparer.OrdinalIgnoreCase);

    [ImportingConstructor]
    public TablesWithCheckConstraintsRegistry()
    {
    }

    /// <summary>
    /// The symbol key and the name are recorded independently. A null symbol or a blank name skips
    /// only that half.
    /// </summary>
    public void Add(ITableSymbol symbol, string tableName)
    {
        var key = symbol?.Key;
        if (key is not null)
        {
            tableSymbolKeys.TryAdd(key, 0);
        }

        if (!string.IsNullOrWhiteSpace(tableName))
        {
            tableNames.TryAdd(tableName, 0);
        }
    }

    /// <summary>
    /// Tries the symbol key first, then the exact name, then the name with a leading applied-schema
    /// qualifier removed.
    /// </summary>
    public bool Contains(ITableSymbol? symbol, string? tableName, string? appliedSchema = null)
    {
        var key = symbol?.Key;
        if (key is not null && tableSymbolKeys.ContainsKey(key))
        {
            return true;
        }

        if (string.IsNullOrWhiteSpace(tableName))
        {
            return false;
        }

        if (tableNames.ContainsKey(tableName))
        {
            return true;
        }

        // Retry the lookup without a leading applied schema qualifier.
        var normalizedTableName = CommonUtils.StripLeadingSchemaQualifier(tableName, appliedSchema);
        // The second lookup runs only when stripping actually changed the name, which avoids
        // repeating the same lookup.
        if (!string.Equals(normalizedTableName, tableName, StringComparison.Ordinal) &&
            tableNames.ContainsKey(normalizedTableName))
        {
            return true;
        }

        return false;
    }

    public void Store(Repository repository)
    {
        // Keys are copied to lists so that the stored value is a snapshot rather than a live view
        // of the dictionary.
        repository.Store(KeysItemName, tableSymbolKeys.Keys.ToList());
        repository.Store(NamesItemName, tableNames.Keys.ToList());
    }

    public void Restore(Repository repository)
    {
        // Restores into the existing dictionaries, so the name comparer set in the field
        // initializer still applies.
        LineageCheckpoint.RestoreKeys(repository, KeysItemName, tableSymbolKeys);
        LineageCheckpoint.RestoreKeys(repository, NamesItemName, tableNames);
    }
}
