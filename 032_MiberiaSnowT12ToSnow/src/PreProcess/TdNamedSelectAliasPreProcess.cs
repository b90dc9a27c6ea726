/*
 * Adds each expression whose parent is the select body of the active named-select alias scope to
 * that scope through TryAddColumn.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdNamedSelectAliasPreProcess : BaseSearchAstDelegate<SqlExpr, T12PreProcessContext>
{
    protected override bool IsApplicable(SqlExpr node, T12PreProcessContext ctx)
    {
        return ctx.CurrentNamedSelectAliasScope is not null
            && ctx.Parent is SqlSelectBody;
    }

    protected override void Visit(SqlExpr node, T12PreProcessContext ctx)
    {
        TdNamedSelectAliasScope scope = ctx.CurrentNamedSelectAliasScope;
        // IsApplicable already filters on the parent type. This check also requires the parent to
        // be the same SqlSelectBody instance that the scope owns, so expressions under other
        // select bodies are not added.
        if (scope is null
            || ctx.Parent is not SqlSelectBody selectBody
            || !ReferenceEquals(scope.SelectBody, selectBody))
        {
            return;
        }

        scope.TryAddColumn(node);
    }
}
