/*
 * Opens a scope on the context for each statement whose IF statement has the drop-table-if-execute
 * shape. On exit it turns that scope into a bind decoration on the statement. While the scope is
 * open, the drop observer fills it with the captured table name or rejects it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDropTableIfPreProcess : BaseSearchAstDelegate<OraStat, OraPreprocessContext>
{
    protected override void EnterNodeLogic(OraStat node, OraPreprocessContext ctx)
    {
        if (node.Stat is SqlIfStatement stat &&
            OraDynamicDropShape.TryGetDropTableIfExecute(stat, out var execute))
        {
            var fallback = string.Empty;
            ISqlDynamicSqlExecution? dynamicExecution = execute;
            // Without a dynamic SQL block expression the scope needs a drop-table variable as its
            // fallback. With such an expression, the fallback stays empty.
            if (dynamicExecution?.GetDynamicSqlExpression() is not SqlDynamicSqlBlockExpr &&
                !OraDynamicDropShape.TryGetDropTableVariable(stat, out fallback))
            {
                return;
            }

            ctx.DropTableIfScopes.Push(new(node, fallback));
        }
    }

    protected override void ExitNode(OraStat node, OraPreprocessContext ctx)
    {
        // Only the statement that owns the top scope pops it.
        if (!ctx.DropTableIfScopes.TryPeek(out var scope) || !ReferenceEquals(scope.Owner, node))
        {
            return;
        }

        ctx.DropTableIfScopes.Pop();
        if (scope.IsRejected)
        {
            return;
        }

        var bind = scope.FallbackBind;
        // A single observed drop wins over the fallback. With no drop seen, the fallback is used.
        if (scope.DropTableCount == 1)
        {
            bind = scope.CapturedBind;
        }

        if (!string.IsNullOrEmpty(bind))
        {
            OraDecorations.SetDropTableIfBind(node, ctx.ItemInstance, bind);
        }
    }
}
