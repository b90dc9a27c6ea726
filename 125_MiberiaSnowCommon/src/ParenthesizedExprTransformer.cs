/*
 * Transforms a parenthesized SQL expression list. Into an expression slot, several items become a
 * JS array literal and one item passes through without parentheses. Into an expression sequence,
 * all items are added to it.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Transformer for expression inside parenthesis
/// store procedure in snowflake
/// </summary>
public static class ParenthesizedExprTransformer
{
    public static void Transform(SqlParenthesizedExpr node, IBuilderSlot target, ToJsContext ctx)
    {
        if (target is IBuilderSlot<JSExpr> exprTarget)
        {
            if (node.Expr is { Count: > 1 } listExpr)
            {
                var arrayLiteral = exprTarget.GetBuilder(JSArrayLiteral.Factory);
                listExpr.SetTarget(arrayLiteral.ExprsBuilder, ctx);
                return;
            }
            // An empty list leaves the slot unset.
            if (node.Expr.First is not { } singleExpr)
                return;
            // A single expression is sent to the slot directly.
            singleExpr.SetTarget(exprTarget, JSDefaults.DefaultExpression, ctx);
        }
        else if (target is ISequenceBuilder<JSExpr> exprsTarget)
        { 
            node.Expr.SetTarget(exprsTarget, ctx);
        }
    }
}
