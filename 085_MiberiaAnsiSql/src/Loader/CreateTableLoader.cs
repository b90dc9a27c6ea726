/*
 * Loads CREATE TABLE statements that declare a column element list into the symbol table, leaving
 * subclasses to decide which of those tables qualify. Transact-SQL temporary tables are redirected
 * to the resolver's temporary database. Before child nodes are visited, per-column constraint and
 * foreign-key maps are placed on the context. Checks, primary keys, indexes and foreign keys are
 * attached to the current table symbol. Both context maps are cleared when the scope exits, so
 * they last only while the table's children are processed.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.Loader;

/// <summary>
/// Base class for loading create table statements
/// </summary>
public abstract class CreateTableLoader : TopLevelScopeLoader<SqlCreateTable, SqlSymbolLoaderContext>
{
    /// <summary>
    /// Returns true if the specified table should be added to the symbol table for this loader
    /// </summary>
    protected abstract bool ShouldAddTable(SqlCreateTable node, SqlSymbolLoaderContext ctx);

    public override int Priority => 1;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlCreateTable node, SqlSymbolLoaderContext ctx)
    {
        // When no object name is obtained, the temporary-table branch is skipped and the base
        // scope data is used.
        var objectName = Configuration.GetObjectName(node.TableName);
        // Transact-SQL temporary tables are registered in the temporary database.
        if (ctx.CurrentItem.Source is { Language: "Transact" }
            && objectName is not null
            && ctx.SymbolResolver.IsTemporaryTable(objectName))
        {
            var resolver = ctx.SymbolResolver;
            // The context's top-level parts are database, default schema and name, in that order.
            ctx.SetTopLevelSymbolInformation([resolver.TempDatabase, resolver.DefaultSchema, objectName]);
            var tableSchema = resolver.DefaultSchema;
            // A per-file temporary table uses the schema configured for its file, when there is one.
            if (resolver.IsPerFileTemporaryTable(objectName))
            {
                var perFileSchema = resolver.GetPerFileTemporaryTableSchema(ctx.ParentFileName);
                if (perFileSchema is not null)
                    tableSchema = perFileSchema;
            }
            // A single top-level entry whose schema may differ from the default when a per-file
            // schema exists.
            return [new ScopeData(objectName, isTopLevel: true, schema: tableSchema, database: resolver.TempDatabase)];
        }

        return base.CreateScopeData(node, ctx);
    }

    protected sealed override bool ShouldAddTopLevelObject(SqlCreateTable node,
        SqlSymbolLoaderContext ctx)
    {
        // Tables built from a subquery or another source are never added by this loader.
        return node.TableContentsSource.Value is SqlTableElementList table && ShouldAddTable(node, ctx);
    }

    protected static bool IsConvertedCopyOfASourceTable(SqlCreateTable node, SqlSymbolLoaderContext ctx)
    {
        // Transact-SQL only: the table counts as a converted copy when it keeps a table start.
        return ctx.CurrentItem.Source is { Language: "Transact" }
            && node.TableStart?.GetOrReplace() is not null;
    }

    protected override IEnumerable<ISqlName> GetSymbolName(SqlCreateTable node,
        SqlSymbolLoaderContext ctx)
        => [node.TableName];

    protected override IScopeSymbol CreateScope(SqlCreateTable node, SqlSymbolLoaderContext ctx, ref ScopeData data)
        => ctx.Factory.CreateTable(data.Key, node, ctx);

    protected override void BeforeChildren(SqlCreateTable node, SqlSymbolLoaderContext ctx)
    {
        // Non-list and error lists return here, leaving both context maps unchanged.
        if (node.TableContentsSource.Value is not SqlTableElementList { IsError: false } tableElementList)
            return;

        var tableConstraints = tableElementList.GetTableConstraintsByColumn();
        var keyFactory = ctx.Factory.KeyFactory;
        var constraintsByColumn = new Dictionary<ISymbolKey, SqlConstraintType>();
        foreach (var (constraintType, columns) in tableConstraints)
        {
            foreach (var column in columns)
            {
                var columnKey = keyFactory.CreateKey(column);
                // Constraint types are OR-ed per column key, so a column named in both a primary
                // key and a unique constraint keeps both flags.
                constraintsByColumn[columnKey] = constraintsByColumn.TryGetValue(columnKey, out var existing)
                    ? existing | constraintType
                    : constraintType;
            }
        }

        // Consulted while the table's columns are loaded, then cleared in ExitScope.
        ctx.TableConstraintsByColumn = constraintsByColumn;
        LoadTableForeignKeys(tableElementList, ctx);

        // Load table-level CHECK predicates from the CREATE TABLE statement
        var checkRaws = tableElementList.GetCheckPredicates();
        if (checkRaws.Count > 0)
        {
            if (ctx.SymbolTableLoader.CurrentScope.As<SqlTableSymbol>() is { } tableSymbol)
            {
                tableSymbol.SetTableChecks(checkRaws);
                var checkConditions = tableElementList.GetCheckConditions();
                // Zip pairs each raw check with its condition by position and stops at the shorter
                // list.
                tableSymbol.SetTableCheckDecompositions(checkRaws
                    .Zip(checkConditions, (raw, expression) => expression.DecomposePredicate(raw))
                    .ToList());
            }

        }

        // Load inline primary key constraints for NOT NULL propagation
        if (ctx.SymbolTableLoader.CurrentScope.As<SqlTableSymbol>() is { } tbl)
        {
            // Set whenever the current scope is a table symbol, even if the table has no checks.
            tbl.SetPrimaryKeyColumns(tableElementList.GetPrimaryKeyColumns());
            tbl.SetIndexes(tableElementList.GetInlineIndexDefinitions());
        }
    }

    protected override void ExitScope(SqlCreateTable node, SqlSymbolLoaderContext ctx)
    {
        // Cleared before closing, so a later table does not see this table's columns.
        ctx.TableConstraintsByColumn = null;
        ctx.TableForeignKeysByColumn = null;
        base.ExitScope(node, ctx);
    }

    /// <summary>
    /// Groups column references by their references clause, compared by reference identity, so two
    /// identical-looking clauses stay separate. Each group gets a local name #tfk0, #tfk1 and so
    /// on, in first-seen order. Columns whose target cannot be resolved are skipped and take no
    /// number. For example, a reference from (a, b) to p(x, y) becomes #tfk0, with children [a, b]
    /// and parents [x, y].
    /// </summary>
    private static void LoadTableForeignKeys(SqlTableElementList tableElementList, SqlSymbolLoaderContext ctx)
    {
        var foreignKeysByColumn = new Dictionary<ISymbolKey, (string ParentTable, string ParentColumn, string ConstraintName, int ColumnPosition)>();
        var constraintLocalNames = new Dictionary<SqlReferencesSpecification, int>(ReferenceEqualityComparer.Instance);
        var foreignKeys = new List<(string LocalName, string ParentTable, List<string> ChildColumns, List<string> ParentColumns)>();
        foreach (var (column, references, columnPosition) in tableElementList.GetForeignKeyReferencesByColumn())
        {
            if (references.GetReferencedTarget(columnPosition) is not { } target)
                continue;

            if (!constraintLocalNames.TryGetValue(references, out var constraintIndex))
            {
                constraintIndex = foreignKeys.Count;
                constraintLocalNames[references] = constraintIndex;
                foreignKeys.Add((
                    $"#tfk{constraintIndex}",
                    target.TableName,
                    [],
                    []));
            }

            var foreignKey = foreignKeys[constraintIndex];
            foreignKey.ChildColumns.Add(column);
            foreignKey.ParentColumns.Add(target.ColumnName);
            // A column that appears in several references keeps only the last one in the
            // per-column map.
            foreignKeysByColumn[ctx.Factory.KeyFactory.CreateKey(column)] = (
                target.TableName,
                target.ColumnName,
                foreignKey.LocalName,
                columnPosition
            );
        }
        ctx.TableForeignKeysByColumn = foreignKeysByColumn;
        if (ctx.SymbolTableLoader.CurrentScope.As<SqlTableSymbol>() is { } tableSymbol)
        {
            // Groups without a parent table stay in the per-column map but are not attached to the
            // table.
            tableSymbol.SetTableForeignKeys(foreignKeys
                .Where(key => !string.IsNullOrEmpty(key.ParentTable))
                .Select(key => new SqlTableForeignKeyInfo(
                    key.LocalName,
                    key.ChildColumns,
                    key.ParentTable,
                    GetAlignedParentColumns(key.ParentColumns))));
        }
    }

    /// <summary>
    /// Returns null if any parent column is empty, rather than a shorter list whose positions would
    /// no longer match the child columns.
    /// </summary>
    private static List<string>? GetAlignedParentColumns(List<string> parentColumns)
    {
        var aligned = new List<string>(parentColumns.Count);
        foreach (var parentColumn in parentColumns)
        {
            if (string.IsNullOrEmpty(parentColumn))
                return null;
            aligned.Add(parentColumn);
        }
        return aligned;
    }
}
