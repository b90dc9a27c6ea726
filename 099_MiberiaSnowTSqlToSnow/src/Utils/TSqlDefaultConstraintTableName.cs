/*
 * Picks the names used to look up T-SQL tables and to key their default constraints in the
 * conversion context. A database.schema.table name whose database counts as current is cut to
 * schema.table, while other names keep their full quoted form. Both public lookups go through
 * TryGetCurrentDatabaseName. Its database check may record an assumed current database on the
 * context, so the order of calls matters.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlDefaultConstraintTableName
{
    /// <summary>
    /// Compares database names by T-SQL symbol key rules, not plain string equality.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer
        = new(TSqlSymbolKeyFactory.Instance);

    public static string GetColumnLookupName(SqlName tableName, TSqlToSnowContext ctx)
    {
        // A known table keeps its full quoted name; a null resolver counts as no symbol.
        var symbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(tableName, tryGetSymbolWithSignature: false);
        if (symbol is not null)
        {
            return tableName.GetName(NameFormat.Quoted);
        }

        return TryGetCurrentDatabaseName(tableName, ctx, out var currentDatabaseName)
            ? currentDatabaseName
            : tableName.GetName(NameFormat.Quoted);
    }

    public static string GetDefaultsKey(SqlName tableName, TSqlToSnowContext ctx)
    {
        var originalName = tableName.GetName(NameFormat.Quoted);

        // Switches to the shortened key only when the original key has no entry, the shortened key
        // does, and its recorded CREATE TABLE ran under the same USE database.
        if (ctx.IsAlterTableTargetInCurrentDatabase
            && !ctx.AlterWithDefaults.ContainsKey(originalName)
            && TryGetCurrentDatabaseName(tableName, ctx, out var currentDatabaseName)
            && ctx.AlterWithDefaults.TryGetValue(currentDatabaseName, out var previousDefaults)
            && previousDefaults?.LastCreateTable is { } createTable
            && IsCurrentUseDatabase(createTable.UseDatabaseName, ctx))
        {
            return currentDatabaseName;
        }

        return originalName;
    }

    public static bool TryGetCurrentDatabaseName(
        SqlName tableName,
        TSqlToSnowContext ctx,
        out string currentDatabaseName)
    {
        if (tableName is SqlReferencedName { Name: { } referencedName })
        {
            tableName = referencedName;
        }
        
        // Only exactly three parts match, since the innermost Left must not be dotted. For
        // Sales.dbo.Orders with Sales current, the output joins the quoted dbo and Orders parts
        // with a dot.
        if (tableName is SqlDotName
            {
                Left: SqlDotName { Left: { } databaseNameNode and not SqlDotName, Right: { } schemaNameNode },
                Right: { } tableNameNode
            }
            && IsCurrentDatabase(databaseNameNode.GetName(NameFormat.Quoted), ctx))
        {
            currentDatabaseName = $"{schemaNameNode.GetName(NameFormat.Quoted)}.{tableNameNode.GetName(NameFormat.Quoted)}";
            return true;
        }

        currentDatabaseName = string.Empty;
        return false;
    }

    private static bool IsCurrentDatabase(string databaseName, TSqlToSnowContext ctx)
    {
        if (!string.IsNullOrEmpty(ctx.CurrentUseDatabaseName))
        {
            return NameComparer.Equals(
                databaseName,
                ctx.CurrentUseDatabaseName);
        }

        // Without a USE database, the first name checked becomes the assumed current one, and
        // later names must equal it.
        if (string.IsNullOrEmpty(ctx.AssumedCurrentDatabaseName))
        {
            ctx.AssumedCurrentDatabaseName = databaseName;
            return true;
        }

        return NameComparer.Equals(
            databaseName,
            ctx.AssumedCurrentDatabaseName);
    }

    private static bool IsCurrentUseDatabase(string? useDatabaseName, TSqlToSnowContext ctx)
    {
        // Two empty names match; one empty name against a set one does not.
        if (string.IsNullOrEmpty(useDatabaseName) || string.IsNullOrEmpty(ctx.CurrentUseDatabaseName))
        {
            return string.IsNullOrEmpty(useDatabaseName) && string.IsNullOrEmpty(ctx.CurrentUseDatabaseName);
        }

        return NameComparer.Equals(
            useDatabaseName,
            ctx.CurrentUseDatabaseName);
    }
}
