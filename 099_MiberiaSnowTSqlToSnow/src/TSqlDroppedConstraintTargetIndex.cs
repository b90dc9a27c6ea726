/*
 * Keeps a thread-safe index of tables created by converted CREATE TABLE statements and the
 * constraint names attached to them, so that later DROP CONSTRAINT statements can be checked
 * against it. RegisterCreateTable and RegisterAlterTable fill four concurrent maps that share one
 * identifier comparer: created table keys, emitted names per table, listed names per table, and a
 * reverse index from a simple table name to every full key registered under it. TryGetMissingNames
 * and IsListedInTableConstraints widen the looked-up table through that reverse index before
 * reading the maps. Store writes each map to a repository as plain lists, Restore merges them
 * back, and Clear empties all four.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// TSQL index of created tables and their named constraints, used to resolve DROP CONSTRAINT targets.
    /// </summary>
    [Export(typeof(ITSqlDroppedConstraintTargetIndex))]
    [Export(typeof(IPostTransformationCleanup))]
    [Export(typeof(ILineageCheckpointState))]
    public sealed class TSqlDroppedConstraintTargetIndex :
        ITSqlDroppedConstraintTargetIndex, IPostTransformationCleanup, ILineageCheckpointState
    {
        /// <summary>
        /// Restore looks up items by these same strings, so a checkpoint stored under one value is
        /// not found under another.
        /// </summary>
        public const string CreatedTablesItemName =
            "Lineage/TSqlDroppedConstraintTargets/CreatedTables";
        public const string EmittedNamesItemName =
            "Lineage/TSqlDroppedConstraintTargets/EmittedNames";
        public const string TableKeysItemName =
            "Lineage/TSqlDroppedConstraintTargets/TableKeys";
        public const string ListedNamesItemName =
            "Lineage/TSqlDroppedConstraintTargets/ListedNames";

        /// <summary>
        /// Both masks are tested with a bitwise AND in GetNamedConstraints; a constraint is
        /// collected when its kind shares any bit with the mask.
        /// </summary>
        private const SqlConstraintType NamedInSnowflake = (SqlConstraintType)60;
        private const SqlConstraintType ListedInTableConstraints = (SqlConstraintType)44;

        /// <summary>
        /// Canonical schema-qualified keys of created tables; the byte values are unused, so the
        /// dictionary serves as a concurrent set.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte> createdTables;
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>
            emittedNamesByTable;
        /// <summary>
        /// Reverse index from a canonical simple table name to every full table key registered with
        /// it, read by CompatibleKeys.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>
            tableKeysBySimpleName;
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>
            listedNamesByTable;
        /// <summary>
        /// One comparer backs every outer map and inner set and also does all canonicalizing, so
        /// stored keys and later lookups compare the same way.
        /// </summary>
        private readonly IdentifierNameComparer nameComparer = new(TSqlSymbolKeyFactory.Instance);

        [ImportingConstructor]
        public TSqlDroppedConstraintTargetIndex()
        {
            createdTables = new ConcurrentDictionary<string, byte>(nameComparer);
            emittedNamesByTable =
                new ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>(nameComparer);
            tableKeysBySimpleName =
                new ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>(nameComparer);
            listedNamesByTable =
                new ConcurrentDictionary<string, ConcurrentDictionary<string, byte>>(nameComparer);
        }

        /// <summary>
        /// Records successfully converted CREATE TABLE targets and named constraints emitted with them.
        /// </summary>
        public void RegisterCreateTable(SqlCreateTable node)
        {
            // A null table name canonicalizes to an empty string, and then nothing is recorded.
            var createdTable = CanonicalName(node.TableName);
            if (string.IsNullOrEmpty(createdTable)) return;

            // The table is recorded even with no named constraints, because createdTables alone
            // decides whether TryGetMissingNames answers; AddEmittedNames then leaves an empty
            // inner set.
            var emittedConstraintNames = GetNamedConstraints(
                node.DescendentCompounds(false), NamedInSnowflake);
            createdTables[createdTable] = 0;
            IndexSimpleName(node.TableName, createdTable);
            AddEmittedNames(createdTable, emittedConstraintNames);
            AddNames(listedNamesByTable, createdTable, GetNamedConstraints(
                node.DescendentCompounds(false), ListedInTableConstraints), nameComparer);
        }

        /// <summary>
        /// Records named constraints added by successfully converted ALTER TABLE ... ADD statements.
        /// </summary>
        public void RegisterAlterTable(SqlAlterTableStatement node)
        {
            // Only the first entry of TableName is used as the altered table.
            var tableName = node.TableName.FirstOrDefault();
            var alteredTable = CanonicalName(tableName);
            if (string.IsNullOrEmpty(alteredTable)) return;

            // Materialized because the compounds are scanned twice, once per constraint mask.
            var alterCompounds = node.AlterTableAction.SelectMany(action =>
                action.DescendentCompounds(false)).ToList();
            var namedConstraintNames = GetNamedConstraints(
                alterCompounds, NamedInSnowflake);

            // An ALTER with no constraint matching NamedInSnowflake leaves every map untouched,
            // the simple-name index included; ALTER never adds to createdTables.
            if (namedConstraintNames.Count == 0) return;

            IndexSimpleName(tableName, alteredTable);
            AddEmittedNames(alteredTable, namedConstraintNames);
            AddNames(listedNamesByTable, alteredTable, GetNamedConstraints(
                alterCompounds, ListedInTableConstraints), nameComparer);
        }

        /// <summary>
        /// Produces the DROP constraint names that were not emitted, only for a known created table.
        /// </summary>
        public bool TryGetMissingNames(
            ISqlName tableName,
            SqlDropTableConstraintDefinition drop,
            string defaultSchema,
            out string names)
        {
            // Every false return leaves names empty.
            names = string.Empty;

            var keyTable = CanonicalName(tableName);
            // Same format IndexSimpleName stores, so it can be looked up in tableKeysBySimpleName.
            var simpleTableName = tableName?.GetName(NameFormat.None) ?? string.Empty;
            var simpleKeyTable = nameComparer.Canonicalize(simpleTableName);
            if (string.IsNullOrEmpty(keyTable) || string.IsNullOrEmpty(simpleKeyTable))
            {
                return false;
            }

            // Lets a target without a schema match a table registered as defaultSchema.table.
            string normalizedDefaultSchemaKey = string.Empty;
            if (!string.IsNullOrEmpty(defaultSchema))
            {
                normalizedDefaultSchemaKey =
                    nameComparer.Canonicalize(defaultSchema + "." + simpleTableName);
            }

            var tableKeys = CompatibleKeys(keyTable, simpleKeyTable, normalizedDefaultSchemaKey);
            // Returns false unless a compatible key is a created table, so tables only seen
            // through ALTER never produce names.
            if (!tableKeys.Any(key => createdTables.ContainsKey(key)))
            {
                return false;
            }

            // Keeps each non-empty DROP name that no compatible key lists as emitted; with DROP A,
            // B and only A emitted, names is "B" and the result is true.
            names = string.Join(", ", drop.ConstraintName
                .Select(name => name.GetName(NameFormat.None))
                .Where(name => !string.IsNullOrEmpty(name) && !IsEmitted(tableKeys, name)));
            return names.Length != 0;
        }

        /// <summary>
        /// Returns true when the named DROP refers to a known table-constraint name.
        /// </summary>
        public bool IsListedInTableConstraints(
            string schemaName, string tableName, string constraintName, string defaultSchema)
        {
            // Canonicalized before the checks below; an empty schema still produces the key
            // ".table", which the guard then rejects.
            var keyTable = nameComparer.Canonicalize(schemaName + "." + tableName);
            var simpleKeyTable = nameComparer.Canonicalize(tableName);
            // Missing schema, table or constraint name gives false.
            if (string.IsNullOrEmpty(schemaName) ||
                string.IsNullOrEmpty(simpleKeyTable) ||
                string.IsNullOrEmpty(constraintName))
            {
                return false;
            }

            string normalizedDefaultSchemaKey = string.Empty;
            if (!string.IsNullOrEmpty(defaultSchema))
            {
                normalizedDefaultSchemaKey =
                    nameComparer.Canonicalize(defaultSchema + "." + tableName);
            }

            // Unlike TryGetMissingNames, this needs no entry in createdTables; a listed name under
            // any compatible key is enough, compared with nameComparer.
            return CompatibleKeys(keyTable, simpleKeyTable, normalizedDefaultSchemaKey)
                .Any(key => listedNamesByTable.TryGetValue(key, out var names)
                    && names.ContainsKey(constraintName));
        }

        public void Clear()
        {
            createdTables.Clear();
            emittedNamesByTable.Clear();
            tableKeysBySimpleName.Clear();
            listedNamesByTable.Clear();
        }

        /// <summary>
        /// Each inner set is flattened into a List&lt;string&gt; under its table or simple-name
        /// key, matching the Dictionary&lt;string, List&lt;string&gt;&gt; shape Restore asks for.
        /// </summary>
        public void Store(Repository repository)
        {
            repository.Store(
                CreatedTablesItemName,
                createdTables.Keys.ToList());
            repository.Store(
                EmittedNamesItemName,
                emittedNamesByTable.ToDictionary(
                    table => table.Key,
                    table => table.Value.Keys.ToList()));
            repository.Store(
                TableKeysItemName,
                tableKeysBySimpleName.ToDictionary(
                    name => name.Key,
                    name => name.Value.Keys.ToList()));
            repository.Store(
                ListedNamesItemName,
                listedNamesByTable.ToDictionary(
                    table => table.Key,
                    table => table.Value.Keys.ToList()));
        }

        /// <summary>
        /// Merges into the current contents instead of replacing them; an item that TryRetrieve
        /// does not find is skipped and the matching map is left as is.
        /// </summary>
        public void Restore(Repository repository)
        {
            LineageCheckpoint.RestoreKeys(
                repository,
                CreatedTablesItemName,
                createdTables);

            if (LineageCheckpoint.TryRetrieve<Dictionary<string, List<string>>>(
                repository,
                EmittedNamesItemName,
                out var emittedNames))
            {
                foreach (var (tableKey, names) in emittedNames)
                {
                    // Goes through AddEmittedNames, which creates an inner set even for an empty
                    // list, matching what RegisterCreateTable leaves behind.
                    AddEmittedNames(tableKey, names);
                }
            }

            if (LineageCheckpoint.TryRetrieve<Dictionary<string, List<string>>>(
                repository,
                TableKeysItemName,
                out var tableKeys))
            {
                foreach (var (simpleName, keys) in tableKeys)
                {
                    // Rebuilt with nameComparer so restored keys compare the same as freshly
                    // registered ones.
                    var indexedKeys = tableKeysBySimpleName.GetOrAdd(
                        simpleName,
                        _ => new ConcurrentDictionary<string, byte>(nameComparer));
                    foreach (var key in keys)
                    {
                        indexedKeys[key] = 0;
                    }
                }
            }

            if (LineageCheckpoint.TryRetrieve<Dictionary<string, List<string>>>(
                repository,
                ListedNamesItemName,
                out var listedNames))
            {
                foreach (var (tableKey, names) in listedNames)
                {
                    AddNames(listedNamesByTable, tableKey, names, nameComparer);
                }
            }
        }

        /// <summary>
        /// An empty list creates no inner set, so a table without listed names has no key here;
        /// duplicate names collapse into one entry.
        /// </summary>
        private static void AddNames(
            ConcurrentDictionary<string, ConcurrentDictionary<string, byte>> namesByTable,
            string tableKey,
            List<string> names,
            IdentifierNameComparer comparer)
        {
            if (names.Count == 0) return;

            var tableNames = namesByTable.GetOrAdd(
                tableKey,
                _ => new ConcurrentDictionary<string, byte>(comparer));
            foreach (var name in names)
            {
                tableNames[name] = 0;
            }
        }

        /// <summary>
        /// Unlike AddNames, the inner set is created even when names is empty.
        /// </summary>
        private void AddEmittedNames(string tableKey, List<string> names)
        {
            var emittedNames = emittedNamesByTable.GetOrAdd(
                tableKey,
                _ => new ConcurrentDictionary<string, byte>(nameComparer));
            foreach (var name in names)
            {
                emittedNames[name] = 0;
            }
        }

        /// <summary>
        /// Links the table's simple name to its full key; a name with no simple form is not
        /// indexed.
        /// </summary>
        private void IndexSimpleName(ISqlName name, string tableKey)
        {
            var simpleName = SimpleName(name);
            if (string.IsNullOrEmpty(simpleName)) return;

            var keys = tableKeysBySimpleName.GetOrAdd(
                simpleName,
                _ => new ConcurrentDictionary<string, byte>(nameComparer));
            keys[tableKey] = 0;
        }

        /// <summary>
        /// Always starts with tableKey. With no indexed simple name the result is just that key. A
        /// target with no schema part (full key equals simple key) whose default-schema key is
        /// indexed gets only that key added. Otherwise a schema-less target gains every indexed
        /// key, and a qualified one only keys equal to the simple key. With s.T and x.T indexed:
        /// target T with default schema s gives [T, s.T]; without it, [T, s.T, x.T]; target x.T
        /// gives [x.T].
        /// </summary>
        private List<string> CompatibleKeys(
            string tableKey, string simpleKey, string defaultSchemaKey)
        {
            var keys = new List<string> { tableKey };
            if (!tableKeysBySimpleName.TryGetValue(simpleKey, out var indexedKeys))
            {
                return keys;
            }

            var targetIsSimpleName = nameComparer.Equals(tableKey, simpleKey);
            if (targetIsSimpleName &&
                !string.IsNullOrEmpty(defaultSchemaKey) &&
                indexedKeys.ContainsKey(defaultSchemaKey))
            {
                keys.Add(defaultSchemaKey);
                return keys;
            }

            foreach (var key in indexedKeys.Keys)
            {
                // Skips tableKey, already first in the list.
                if (nameComparer.Equals(key, tableKey)) continue;
                if (targetIsSimpleName || nameComparer.Equals(key, simpleKey))
                {
                    keys.Add(key);
                }
            }
            return keys;
        }

        /// <summary>
        /// True when any compatible key's emitted set has the name, compared with nameComparer.
        /// </summary>
        private bool IsEmitted(List<string> tableKeys, string constraintName)
        {
            return tableKeys.Any(key =>
                emittedNamesByTable.TryGetValue(key, out var names) &&
                names.ContainsKey(constraintName));
        }

        /// <summary>
        /// Full key in SchemaTableName format, used for createdTables and the per-table maps.
        /// </summary>
        private string CanonicalName(ISqlName name)
        {
            return CanonicalName(name, NameFormat.SchemaTableName);
        }

        /// <summary>
        /// Key in NameFormat.None, used only for the reverse index.
        /// </summary>
        private string SimpleName(ISqlName name)
        {
            return CanonicalName(name, NameFormat.None);
        }

        private string CanonicalName(ISqlName name, NameFormat format)
        {
            // Callers treat the empty string as "nothing to record or look up".
            if (name == null) return string.Empty;
            return nameComparer.Canonicalize(name.GetName(format));
        }

        /// <summary>
        /// Collects names in node order, duplicates kept, from the two constraint node kinds only;
        /// every other compound is skipped.
        /// </summary>
        private static List<string> GetNamedConstraints(
            IEnumerable<ICompound> nodes, SqlConstraintType kinds)
        {
            var constraintNames = new List<string>();
            foreach (var node in nodes)
            {
                SqlConstraintNameDefinition definition;
                SqlConstraintType kind;
                switch (node)
                {
                    case SqlTableConstraintDefinition tableConstraint:
                        (definition, kind) = (
                            tableConstraint.ConstraintNameDefinition.Value,
                            tableConstraint.TableConstraint.GetConstraintInfo().Item1);
                        break;
                    case SqlColumnConstraint columnConstraint:
                        (definition, kind) = (
                            columnConstraint.NameDefinition.Value,
                            columnConstraint.GetConstraintType());
                        break;
                    default:
                        continue;
                }

                // An unnamed constraint yields null or empty here and is dropped.
                var constraintName = definition?.Name?.GetName(NameFormat.None);
                if ((kind & kinds) != 0 && !string.IsNullOrEmpty(constraintName))
                {
                    constraintNames.Add(constraintName);
                }
            }
            return constraintNames;
        }
    }
}
