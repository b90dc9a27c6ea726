/*
 * Collects the DEFAULT constraints that ALTER TABLE ADD statements attach to tables, keyed by
 * canonical database, schema and object name, so defaults declared in one file can be found when a
 * table is handled in another. RegisterAlterTable fills the shared dictionary, and
 * GetDefaultsFromOtherFiles reads from it. Clear empties it, and Store and Restore save and reload
 * it in a repository under ItemName. Every access to the dictionary is taken under the gate lock.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlCrossFileDefaultConstraintIndex))]
[Export(typeof(IPostTransformationCleanup))]
[Export(typeof(ILineageCheckpointState))]
public sealed class TSqlCrossFileDefaultConstraintIndex : ITSqlCrossFileDefaultConstraintIndex, IPostTransformationCleanup, ILineageCheckpointState
{
    public const string ItemName = "Lineage/TSqlCrossFileDefaultConstraints";
    private static readonly System.StringComparer FileNameComparer = System.StringComparer.OrdinalIgnoreCase;
    private readonly object gate = new();
    private readonly IdentifierNameComparer nameComparer = new(TSqlSymbolKeyFactory.Instance);
    private readonly Dictionary<string, List<TSqlCrossFileDefaultConstraint>> defaultsByTable = new(System.StringComparer.Ordinal);

    public void RegisterAlterTable(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        var definitions = GetAddedDefaults(node);
        var targetName = node.TableName.FirstOrDefault();
        // Returns without registering anything when no default is added, there is no target name,
        // there is no current file, or the name does not resolve to a table symbol.
        if (definitions.Count == 0 || targetName is null || ctx.ItemInstance is null
            || ctx.SymbolResolver?.GetSymbol<ITableSymbol>(targetName, false) is not { } targetSymbol)
        {
            return;
        }

        var tableKey = TableKey(targetSymbol);
        var alterTableTarget = targetName.GetName(NameFormat.LongNameRaw);
        var fileName = ctx.ItemInstance.Name;
        // This query is lazy, so it only builds its entries when AddRange runs inside the lock.
        // Each entry keeps the raw long target name and the registering file's name.
        var entries = definitions.Select(definition => new TSqlCrossFileDefaultConstraint(definition, alterTableTarget, fileName));
        lock (gate)
        {
            if (!defaultsByTable.TryGetValue(tableKey, out var existing))
            {
                existing = [];
                defaultsByTable[tableKey] = existing;
            }

            existing.AddRange(entries);
        }
    }

    public IReadOnlyList<TSqlCrossFileDefaultConstraint> GetDefaultsFromOtherFiles(ITableSymbol table, string fileName)
    {
        var tableKey = TableKey(table);
        lock (gate)
        {
            if (!defaultsByTable.TryGetValue(tableKey, out var entries))
            {
                return [];
            }

            // Drops the caller's own file, ignoring case. The entries are then ordered by file
            // name ignoring case, with ordinal order breaking ties, so "B.sql" sorts before
            // "b.sql". OrderBy is stable, so entries from one file keep their registration order.
            return entries
                .Where(entry => !FileNameComparer.Equals(entry.FileName, fileName))
                .OrderBy(entry => entry.FileName, FileNameComparer)
                .ThenBy(
                    entry => entry.FileName,
                    System.StringComparer.Ordinal)
                .ToList();
        }
    }

    public void Clear()
    {
        lock (gate)
        {
            defaultsByTable.Clear();
        }
    }

    public void Store(Repository repository)
    {
        lock (gate)
        {
            repository.Store(
                ItemName,
                defaultsByTable.ToDictionary(table => table.Key, table => table.Value.ToList()));
        }
    }

    public void Restore(Repository repository)
    {
        // If nothing can be retrieved, the current contents stay untouched.
        if (!LineageCheckpoint.TryRetrieve<Dictionary<string, List<TSqlCrossFileDefaultConstraint>>>(
                repository,
                ItemName,
                out var restoredAssessment))
        {
            return;
        }

        lock (gate)
        {
            foreach (var (tableKey, entries) in restoredAssessment)
            {
                // Restored keys replace any existing list for that key wholesale. Keys missing
                // from the checkpoint are kept.
                defaultsByTable[tableKey] = entries;
            }
        }
    }

    private string TableKey(ITableSymbol table)
    {
        return string.Join(
            '\u0001',
            nameComparer.Canonicalize(table.DatabaseName),
            nameComparer.Canonicalize(table.SchemaName),
            nameComparer.Canonicalize(table.ObjectName));
    }

    /// <summary>
    /// Keeps only ADD elements whose table constraint is a default definition and skips every other
    /// action. The result is empty when there are none.
    /// </summary>
    private static List<TSqlDefaultConstraintDefinition> GetAddedDefaults(SqlAlterTableStatement node)
    {
        var definitions = new List<TSqlDefaultConstraintDefinition>();
        foreach (var action in node.AlterTableAction)
        {
            if (action is not SqlAddTableElement addTableElement)
            {
                continue;
            }

            foreach (var addColumnElement in addTableElement.Elements)
            {
                if (addColumnElement is SqlAddColumnTableElement
                    {
                        Element: SqlTableConstraintDefinition
                        {
                            TableConstraint: TSqlDefaultConstraintDefinition definition
                        }
                    })
                {
                    definitions.Add(definition);
                }
            }
        }

        return definitions;
    }
}
