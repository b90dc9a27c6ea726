/*
 * Turns a CREATE VIEW into a top-level ViewSymbol, or a MaterializedViewSymbol when a materialized
 * option is present, and records the first table read by the view's query as its source. The query
 * is reached by following nested queries and the left side of set operations down to the first
 * SELECT. When the view lists its columns explicitly, VisitScope passes those names, together with
 * that SELECT, to DataOriginColumnLoader.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlViewLoader : TopLevelScopeLoader<SqlCreateView, SqlSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName?> GetSymbolName(SqlCreateView node, SqlSymbolLoaderContext ctx)
    {
        return new[] { node.ViewName };
    }

    protected override IScopeSymbol? CreateScope(SqlCreateView node, SqlSymbolLoaderContext ctx, ref SymbolTable.ScopeData data)
    {
        // Only the options of a SqlCreateViewStart are checked; any other start yields an ordinary
        // view.
        var isMaterializedView = (node.ViewStart as SqlCreateViewStart)?.OptionalStart.Any(option => option is SqlMaterializedOption) == true;
        var selectSource = GetFromTableReference(node);
        
        return isMaterializedView
            ? new MaterializedViewSymbol(data.Key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, selectSource, 
                false, ctx.CurrentTopLevelDatabase)
            : new ViewSymbol(data.Key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, selectSource, 
                false, false, ctx.CurrentTopLevelDatabase);
    }

    protected override void VisitScope(SqlCreateView node, SqlSymbolLoaderContext ctx)
    {
        // Views without an explicit column list add no columns here, and column names in error are
        // dropped.
        if (node.ViewSpecification.First is not SqlColumnNameList columns)
            return;
        
        var columnNames = columns.ColumnNames.Where(name => !name.IsError)
            .Select(column => column.GetName(NameFormat.Simple))
            .ToArray();
        
        var selectExpression = (SqlSelect)GetViewQuery(node);
        DataOriginColumnLoader.Instance.AddColumns(columnNames, selectExpression, ctx);
    }

    /// <summary>
    /// Derived loaders can reach the query another way; this version only accepts a
    /// SqlViewQueryExpression and returns null for anything else.
    /// </summary>
    protected virtual ISqlQuery? GetViewQuery(SqlCreateView node)
    {
        return node.QueryExpression
            .Value is SqlViewQueryExpression viewQuery
            ? GetViewQuery(viewQuery.QueryExpression) as ISqlQuery
            : null;
    }

    private string? GetFromTableReference(ISqlStatement node)
    {
        var selectQuery = node is SqlCreateView view ? GetViewQuery(view) as ISqlSelect : GetViewQuery(node);
        // Error queries, and views with no reachable SELECT, record no source table.
        if (selectQuery is null || selectQuery.IsError)
            return null;
        
        return GetFromTableReference(selectQuery);
    }

    /// <summary>
    /// The first table of the FROM clause of a select, qualified as written; null when it reads no
    /// named table.
    /// </summary>
    private static string? GetFromTableReference(ISqlSelect select)
    {
        var from = (select as SqlSelect)?.SelectBody.SelectBodyClauses.OfType<SqlFromClause>().FirstOrDefault();
        // The table is the first SqlTableOrQueryFactor found among all compounds under the FROM
        // clause, so it may sit inside a join.
        var table = from?.DescendentCompounds().OfType<SqlTableOrQueryFactor>().FirstOrDefault();
        return table?.TableOrQuery.GetName(NameFormat.SimpleQualified);
    }

    /// <summary>
    /// For example, with (SELECT ... FROM a) UNION SELECT ... FROM b, the nested left SELECT is
    /// returned, so a becomes the source.
    /// </summary>
    private ISqlSelect? GetViewQuery(ISqlStatement node)
    {
        return node switch
        {
            SqlNestedQuery { Select: var select } => GetViewQuery(select),
            SqlSetOperation { Left: var left } => GetViewQuery(left),
            SqlSelect selectQuery => selectQuery,
            _ => null
        };
    }
}
