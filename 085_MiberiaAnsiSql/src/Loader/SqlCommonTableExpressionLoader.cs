/*
 * Gives each common table expression its own scope, named after the query name, during full
 * analysis. The name is kept in ctx.CurrentCommonTableExpression while the scope is open and is
 * cleared on reset and on exit. The CTE's columns come either from its explicit column list or
 * from the loader's AddColumns.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.SymbolTable.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCommonTableExpressionLoader : BaseScopeLoader<SqlCommonTableExpression, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlCommonTableExpression node, SqlSymbolLoaderContext ctx)
    {
        // The name is set here, before the scope is created, so code that runs inside the CTE can
        // read it.
        ctx.CurrentCommonTableExpression = node.QueryName.GetName(NameFormat.SimpleQualified);
        return new[] { new ScopeData(ctx.CurrentCommonTableExpression) };
    }

    protected override IScopeSymbol CreateScope(SqlCommonTableExpression node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // The kind is read from the context's CurrenWithQueryKind.
        return new CommonTableExpressionSymbol(data.Key, data.Name, ctx.CurrenWithQueryKind);
    }

    protected override void ResetSetup(SqlCommonTableExpression node, SqlSymbolLoaderContext ctx)
    {
        ctx.CurrentCommonTableExpression = string.Empty;
    }

    protected override void VisitScope(SqlCommonTableExpression node, SqlSymbolLoaderContext ctx)
    {
        if (node.WithColumnNameList is { HasValue: true } columnNameList)
        {
            // With an explicit list, columns take the listed names in list order and are matched
            // to the query through DataOriginColumnLoader. A query that is not a SqlSelect adds no
            // columns here.
            string[] columnNames = [.. columnNameList.Value.ColumnNames
                .Select(column => column.GetName(NameFormat.SimpleQualified))];

            if (node.Query is SqlSelect select)
            {
                DataOriginColumnLoader.Instance.AddColumns(
                    columnNames,
                    select,
                    ctx);
            }
        }
        else
        {
            ctx.SymbolTableLoader.AddColumns();
        }
    }

    protected override void ExitScope(SqlCommonTableExpression node, SqlSymbolLoaderContext ctx)
    {
        // The name is cleared before the base exit.
        ctx.CurrentCommonTableExpression = string.Empty;
        base.ExitScope(node, ctx);
    }
}
