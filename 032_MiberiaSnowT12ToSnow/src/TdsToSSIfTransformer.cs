/*
 * Converts a script IF into a SQL IF statement added to the target. The IF's instruction is
 * transformed into the statement list and its conditions into the conditional expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSIfTransformer : TdBaseTransformAstDelegate<TdsIf, T12ScriptsToSnowTransformerContext>
    {
        protected override void Transform(TdsIf node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            var result = target.AddSqlStatToBuilder(SqlIfStatement.Factory);
            var instructionsBuilder = result.StatementsBuilder;
            node.Instruction.SetTarget(instructionsBuilder, ctx);

            // A bare condition such as A = 1 is wrapped in a new parenthesized expression, giving
            // (A = 1).
            if (node.Conditions is not TdsParentizedOperation)
            {
                var parenthesizedBuilder = result.GetConditionalExpressionBuilder(SqlParenthesizedExpr.Factory);
                node.Conditions.SetTarget(parenthesizedBuilder.ExprBuilder, ctx);
            }
            else
            {
                // An already parenthesized condition is transformed straight into the slot, with a
                // false literal passed as the slot's default.
                var defaultValue = Sql.LiteralExpr(false);
                var exprSlot = result.GetConditionalExpressionSlot();
                node.Conditions.SetTarget(exprSlot, defaultValue, ctx);
            }
        }
    }
}
