/*
 * Rebuilds a parenthesized script expression as a SQL parenthesized expression, placing it under a
 * SQL NOT when the source carries a NOT operator. The inner expression is then transformed into
 * the parenthesized builder.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;
[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSParentizedOperationTransformer : TdBaseTransformAstDelegate<TdsParentizedOperation, T12ScriptsToSnowTransformerContext>
{
    protected override void Transform(TdsParentizedOperation node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        SqlParenthesizedExpr.Builder builder;
        // With NOT, the parentheses become the operand of a new SqlNot, which yields NOT (expr);
        // otherwise they go directly into the target.
        if (node.NotOperator.HasValue)
        {
            builder = TargetUtils.AddBuilderForSqlExpr(target, SqlNot.Factory)
                .GetExprBuilder(SqlParenthesizedExpr.Factory);
        }
        else
        {
            builder = TargetUtils.AddBuilderForSqlExpr(target, SqlParenthesizedExpr.Factory);
        }
        // Either branch leaves builder pointing at the parentheses, so the inner expression always
        // lands inside them.
        node.Expression.SetTarget(builder.ExprBuilder, ctx);
    }
}
