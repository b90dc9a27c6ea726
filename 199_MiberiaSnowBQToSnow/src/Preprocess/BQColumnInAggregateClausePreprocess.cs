/*
 * Records the normalized names of bare column references found inside GROUP BY or HAVING in the
 * innermost select scope. A name is recorded only when it is one of that scope's known columns.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class BQColumnInAggregateClausePreprocess : BaseSearchAstDelegate<SqlSingleNameExpr, BQToSnowPreProcessContext>
{
    protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowPreProcessContext ctx)
    {
        var columnName = node.GetName(NameFormat.Normalized);
        // Excluding qualified-name parents skips the parts of names like t.col, so only bare names
        // are recorded.
        return ctx.Parent is not SqlQualifiedNameExpr
            && ctx.GetParentsInsideSelectScope().Any(parent => parent is SqlHavingClause or SqlGroupBy)
            && ctx.SelectScopes is { Count: > 0 } scopeInfo && scopeInfo.Peek().ColumnsInContext.ContainsKey(columnName);
    }

    protected override void EnterNodeLogic(SqlSingleNameExpr node, BQToSnowPreProcessContext ctx)
    {
        ctx.SelectScopes.Peek().ColumnsInAggregationClauses.Add(node.GetName(NameFormat.Normalized));
    }
}
