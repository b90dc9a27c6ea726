/*
 * Keeps four concurrent maps: error table to base table, keyed by symbol key and by
 * case-insensitive name, plus two sets of flagged base tables. Register and FlagBaseTable fill
 * them, and the query methods check the symbol key first and the name second. Clear empties all
 * four as post-transformation cleanup. Store writes copies into a repository under fixed item
 * names, and Restore merges them back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.Utils
{
    /// <summary>
    /// Tracks the error tables generated for error logging together with their base tables,
    /// and the base tables flagged for error logging, by symbol key and by name.
    /// The state can be stored to and restored from a lineage checkpoint.
    /// </summary>
    [Export]
    [Export(typeof(IPostTransformationCleanup))]
    [Export(typeof(ILineageCheckpointState))]
    public class ErrorTableNamesRegistry : IPostTransformationCleanup, ILineageCheckpointState
    {
        /// <summary>
        /// Store and Restore must use the same string for each item, because a checkpoint holds the
        /// data only under these names.
        /// </summary>
        public const string BaseBySymbolKeyItemName = "Lineage/ErrorTables/BaseBySymbolKey";
        public const string BaseByNameItemName = "Lineage/ErrorTables/BaseByName";
        public const string FlaggedSymbolKeysItemName = "Lineage/ErrorTables/FlaggedSymbolKeys";
        public const string FlaggedNamesItemName = "Lineage/ErrorTables/FlaggedNames";

        /// <summary>
        /// A null base table value is allowed and means the error table is known but its base is
        /// not.
        /// </summary>
        private readonly ConcurrentDictionary<ISymbolKey, string> errorTableToBaseBySymbolKey = new();
        private readonly ConcurrentDictionary<string, string> errorTableToBaseByName = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// The byte values are dummies and only the keys matter, so these two dictionaries act as
        /// concurrent sets.
        /// </summary>
        private readonly ConcurrentDictionary<ISymbolKey, byte> flaggedBaseTableSymbolKeys = new();
        private readonly ConcurrentDictionary<string, byte> flaggedBaseTableNames = new(StringComparer.OrdinalIgnoreCase);

        [ImportingConstructor]
        public ErrorTableNamesRegistry() { }

        /// <summary>
        /// Sums both sets, so a table flagged both by symbol and by name counts twice.
        /// </summary>
        public int FlaggedBaseTableCount => flaggedBaseTableSymbolKeys.Count + flaggedBaseTableNames.Count;

        public void Register(IDdlSymbol errorTableSymbol, string errorTableName, string baseTableName)
        {
            var errorTableKey = errorTableSymbol?.Key;
            if (errorTableKey is not null)
            {
                // AddOrUpdate keeps an existing non-null base and only fills in a null one, so the
                // first known base wins. For example, registering E with null, then with B, then
                // with C leaves B.
                if (baseTableName is not null)
                    errorTableToBaseBySymbolKey.AddOrUpdate(errorTableKey, baseTableName,
                        (_, existing) => existing ?? baseTableName);
                else
                    errorTableToBaseBySymbolKey.TryAdd(errorTableKey, null);
            }

            // Null, empty or whitespace names are not recorded, so such tables can be found only
            // by symbol key.
            if (!string.IsNullOrWhiteSpace(errorTableName))
            {
                if (baseTableName is not null)
                    errorTableToBaseByName.AddOrUpdate(errorTableName, baseTableName,
                        (_, existing) => existing ?? baseTableName);
                else
                    errorTableToBaseByName.TryAdd(errorTableName, null);
            }
        }

        public void FlagBaseTable(IDdlSymbol baseTableSymbol, string baseTableName)
        {
            var key = baseTableSymbol?.Key;
            if (key is not null) flaggedBaseTableSymbolKeys.TryAdd(key, 0);
            if (!string.IsNullOrWhiteSpace(baseTableName)) flaggedBaseTableNames.TryAdd(baseTableName, 0);
        }

        public bool IsErrorTable(IDdlSymbol symbol, string name)
        {
            var key = symbol?.Key;
            // A symbol-key match wins, and the name lookup that follows ignores case.
            if (key is not null && errorTableToBaseBySymbolKey.ContainsKey(key))
                return true;
            return name is not null && errorTableToBaseByName.ContainsKey(name);
        }

        public bool TryGetBaseTable(IDdlSymbol symbol, string name, out string baseTable)
        {
            var key = symbol?.Key;
            // A key hit whose stored base is null still returns true, with baseTable null.
            if (key is not null && errorTableToBaseBySymbolKey.TryGetValue(key, out baseTable))
                return true;
            // Reached when the key is null or not registered; baseTable must be assigned before
            // the method can return false on a null name.
            baseTable = null;
            return name is not null && errorTableToBaseByName.TryGetValue(name, out baseTable);
        }

        public bool IsBaseTableForErrorLogging(IDdlSymbol symbol, string tableName)
        {
            var key = symbol?.Key;
            // With neither key nor name, nothing can match.
            if (key is null && string.IsNullOrEmpty(tableName)) return false;

            if (key is not null && flaggedBaseTableSymbolKeys.ContainsKey(key)) return true;
            if (tableName is not null && flaggedBaseTableNames.ContainsKey(tableName)) return true;
            // The scans below compare against a name, so an unflagged table without a name stops
            // here.
            if (string.IsNullOrEmpty(tableName)) return false;

            // A table also counts as a base when any registered error table maps to it. Both maps
            // are scanned linearly, ignoring case.
            foreach (var baseTable in errorTableToBaseByName.Values)
                if (baseTable is not null && string.Equals(baseTable, tableName, StringComparison.OrdinalIgnoreCase))
                    return true;

            foreach (var baseTable in errorTableToBaseBySymbolKey.Values)
                if (baseTable is not null && string.Equals(baseTable, tableName, StringComparison.OrdinalIgnoreCase))
                    return true;

            return false;
        }

        public void Clear()
        {
            errorTableToBaseBySymbolKey.Clear();
            errorTableToBaseByName.Clear();
            flaggedBaseTableSymbolKeys.Clear();
            flaggedBaseTableNames.Clear();
        }

        public void Store(Repository repository)
        {
            // Stores plain Dictionary and List copies of the concurrent collections.
            repository.Store(BaseBySymbolKeyItemName,
                new Dictionary<ISymbolKey, string>(errorTableToBaseBySymbolKey));
            repository.Store(BaseByNameItemName,
                new Dictionary<string, string>(errorTableToBaseByName));
            repository.Store(FlaggedSymbolKeysItemName, new List<ISymbolKey>(flaggedBaseTableSymbolKeys.Keys));
            repository.Store(FlaggedNamesItemName, new List<string>(flaggedBaseTableNames.Keys));
        }

        public void Restore(Repository repository)
        {
            // Restore merges. Stored entries overwrite current ones with the same key, even with a
            // null base, and other current entries stay. An item is skipped when TryRetrieve
            // reports failure.
            if (LineageCheckpoint.TryRetrieve<Dictionary<ISymbolKey, string>>(repository, BaseBySymbolKeyItemName, out var bySymbol))
                foreach (var (key, value) in bySymbol)
                    errorTableToBaseBySymbolKey[key] = value;
            if (LineageCheckpoint.TryRetrieve<Dictionary<string, string>>(repository, BaseByNameItemName, out var byName))
                foreach (var (key, value) in byName)
                    errorTableToBaseByName[key] = value;
            LineageCheckpoint.RestoreKeys<ISymbolKey>(repository, FlaggedSymbolKeysItemName, flaggedBaseTableSymbolKeys);
            LineageCheckpoint.RestoreKeys<string>(repository, FlaggedNamesItemName, flaggedBaseTableNames);
        }
    }
}
