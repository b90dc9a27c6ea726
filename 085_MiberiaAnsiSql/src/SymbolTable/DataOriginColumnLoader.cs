/*
 * Matches a list of view column names against the select list of a query and records the source of
 * each view column. One instance is created lazily and reused. Queries that are not a select are
 * ignored. A select-all body passes every name to the symbol table loader in one call. Otherwise
 * each select item uses names in order through an index shared by reference, so a qualified
 * asterisk can advance it by more than one.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Extensions;

namespace Miberia.AnsiSql.SymbolTable;

public class DataOriginColumnLoader
{
    private static DataOriginColumnLoader instance;

    private DataOriginColumnLoader()
    {
    }

    /// <summary>
    /// Created on first access and reused on every later access.
    /// </summary>
    internal static DataOriginColumnLoader Instance => instance ?? (instance = new DataOriginColumnLoader());

    internal void AddColumns<TContext>(string[] columns, ISqlQuery node, TContext ctx)
        where TContext : SqlSymbolLoaderContext
    {
        var sqlSelect = node as SqlSelect;
        if (sqlSelect == null)
        {
            return;
        }

        // With a select-all body, the names cannot be matched item by item, so they are registered
        // together.
        if (sqlSelect.SelectBody.IsSelectAll())
        {
            ctx.SymbolTableLoader.AddColumns(columns);
            return;
        }

        AddColumns(columns, sqlSelect.SelectBody, ctx);
    }

    void AddColumns<TContext>(string[] viewColumns, SqlSelectBody node, TContext ctx)
        where TContext : SqlSymbolLoaderContext
    {
        if (node == null)
        {
            return;
        }

        var parameterIndex = 0;
        // The filter runs before each item, after the previous item has advanced the index. For
        // example, with 2 view columns and "select a, b, c", the index is 2 after b, so c is
        // skipped. Surplus select items are ignored, and surplus view columns stay unmatched.
        foreach (var column in node.Columns.Where(_ => parameterIndex < viewColumns.Length))
        {
            AddColumn(ref parameterIndex, viewColumns, column, ctx);
        }
    }

    void AddColumn<TContext>(ref int parameterIndex, string[] viewColumns, SqlExpr column, TContext ctx)
        where TContext : SqlSymbolLoaderContext
    {
        // The direct cast throws InvalidCastException if the context holds any other loader type.
        var loader = (AnsiScopeLoader)ctx.SymbolTableLoader;
        switch (column)
        {
            // Qualified asterisk. Example: select T1.* from T1;
            case SqlQualifiedAsterisk qualifiedAsterisk when qualifiedAsterisk.QualifiedAsterisk.HasValue1:
                var asterisk = qualifiedAsterisk.QualifiedAsterisk.Value1.AsteriskedIdent.AsteristkedIdentifier.Ident!;
                var symbol = loader.GetSymbol(asterisk.Text);

                // The "as" cast passes null when the symbol is not a Scope. The index goes by
                // reference so this call can move it past the names it uses.
                loader.AddSymbols(symbol as Common.SymbolTable.Scope, ref parameterIndex, viewColumns);
                break;

            // Aliased column. Example: select 1 as x from T1;
            case ISqlColumnAlias aliasedColumn:
                // Post-increment takes the current view column, then moves to the next one.
                loader.AddDataOriginColumn(viewColumns[parameterIndex++], aliasedColumn.GetAliasName());
                break;

            // Sql Name. Examples: select x from T1; select T1.x from T1;
            case SqlExprName exprName:
                loader.AddDataOriginColumn(viewColumns[parameterIndex++], exprName.GetName());
                break;

            // Default. Example: select 1 from T1;
            default:
                loader.AddDataOriginColumn(viewColumns[parameterIndex++], column);
                break;
        }
    }
}
