/*
 * Sets a select-list alias's ColumnsInContext entry to true when the alias reuses a column name
 * already known to the current select scope.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class BQAmbiguousAliasPreprocess : BaseSearchAstDelegate<SqlExprAlias, BQToSnowPreProcessContext>
{
    protected override bool IsApplicable(SqlExprAlias node, BQToSnowPreProcessContext ctx)
    {
        var alias = node.GetAliasName();
        // Only aliases directly under a select body count, and only once a scope has been pushed.
        return ctx.Parent is SqlSelectBody && ctx.SelectScopes is { Count: > 0 } && ctx.SelectScopes.Peek().ColumnsInContext.ContainsKey(alias);
    }

    protected override void EnterNodeLogic(SqlExprAlias node, BQToSnowPreProcessContext ctx)
    {
        var alias = node.GetAliasName();
        ctx.SelectScopes.Peek().ColumnsInContext[alias] = true;
    }
}
