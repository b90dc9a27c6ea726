/*
 * Keeps a set of table names that are the targets of ALTER TABLE statements, except those made
 * only of table-element additions, or of SELECT INTO. IsAltered answers lookups against this set.
 * The set can be saved to and reloaded from a Repository under ItemName, and Clear empties it.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Transact.SymbolTable;
using static Miberia.Snow.Common.LineageCheckpoint;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Per-file index of SQL Server source tables targeted by any ALTER TABLE or SELECT INTO statement.
/// Registers itself as IPostTransformationCleanup; Clear() drops the index.
/// </summary>
[Export(typeof(ITSqlAlteredTableIndex))]
[Export(typeof(IPostTransformationCleanup))]
[Export(typeof(ILineageCheckpointState))]
public sealed class TSqlAlteredTableIndex : ITSqlAlteredTableIndex, IPostTransformationCleanup, ILineageCheckpointState
{
    public const string ItemName = "Lineage/TSqlAlteredTables";

    /// <summary>
    /// Used as a concurrent set: the byte values are never read, and the comparer built from
    /// TSqlSymbolKeyFactory decides which spellings count as the same table.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> alteredTables = new(new IdentifierNameComparer(TSqlSymbolKeyFactory.Instance));

    [ImportingConstructor]
    public TSqlAlteredTableIndex()
    {
    }

    public void RegisterAlterTable(SqlAlterTableStatement node)
    {
        // The table is not registered when every action in the ALTER is a table-element addition.
        if (!node.IsError
            && node.AlterTableAction.Any()
            && node.AlterTableAction.All(action => action is SqlAddTableElement))
        {
            // For example, ALTER TABLE t ADD c INT returns here, but ADD c INT, DROP COLUMN d
            // registers t. An error node or an empty action list also registers the table.
            return;
        }

        // Only the first element of TableName is used; an empty TableName yields null, which
        // Register ignores.
        Register(node.TableName.FirstOrDefault()?.GetName(NameFormat.Original));
    }

    public void RegisterSelectIntoTable(SqlInto into)
    {
        // Only the first INTO argument is considered, and only when its expression is a name;
        // otherwise nothing is registered.
        if (into.Arguments?.First is SqlArgument argument && argument.Expr is ISqlName name)
        {
            Register(name.GetName(NameFormat.Original));
        }
    }

    /// <summary>
    /// The empty check also keeps a null key away from the ConcurrentDictionary lookup, which would
    /// otherwise throw.
    /// </summary>
    public bool IsAltered(string tableName) =>
        !string.IsNullOrEmpty(tableName) && alteredTables.ContainsKey(tableName);

    public void Clear() => alteredTables.Clear();

    public void Store(Repository repository) =>
        repository.Store(ItemName, alteredTables.Keys.ToList());

    public void Restore(Repository repository) => RestoreKeys(repository, ItemName, alteredTables);

    private void Register(string simpleName)
    {
        if (!string.IsNullOrEmpty(simpleName))
        {
            // Writing through the indexer makes repeated registration of the same name harmless.
            alteredTables[simpleName] = 0;
        }
    }
}
