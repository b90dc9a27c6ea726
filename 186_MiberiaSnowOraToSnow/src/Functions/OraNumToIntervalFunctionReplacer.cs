/*
 * Replaces a NUMTODSINTERVAL or NUMTOYMINTERVAL call whose amount and unit are both literals with
 * a Snowflake interval literal. IsApplicable requires the transform decoration and exactly two
 * arguments. The amount must be a literal or a negated literal, the unit must be a literal, and
 * the parent must be neither an alias nor a select body. NewNode then joins the amount and the
 * unit into the literal's text.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNumToIntervalFunctionReplacer()
        : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlLiteralExpr, OraToSnowContext>
    {
        private static readonly object[] NumToIntervalFunctions =
        [
            OraKeywords.OraNumToDsIntervalFunctionName,
            OraKeywords.OraNumToYmIntervalFunctionName
        ];

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override object[] GetSelectionKeys()
        {
            return NumToIntervalFunctions;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return node.GetDecorationShouldTransformFunction(context.ItemInstance)
                   && node.ArgumentList.Arguments.Count == 2
                   && CanBeMigratedToInterval(node, context);
        }

        protected override SqlLiteralExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The amount may be a plain literal or a negated one, as IsNumericLiteral allows, so
            // its text is read through ExtractTextFromLiteralExpr.
            var amount = ((SqlArgument)node.ArgumentList.Arguments.GetArgumentAt(0)).Expr;
            var intervalLiteral = ExtractTextFromLiteralExpr(amount);
            // This cast holds because IsNumToIntervalWithLiteralArguments already required the
            // second argument to be a literal.
            var intervalLevel = ((SqlLiteralExpr)((SqlArgument)node.ArgumentList.Arguments.GetArgumentAt(1)).Expr)
                .Literal.Text;

            // Every single quote in the joined text is removed, so NUMTODSINTERVAL(-3, 'DAY')
            // yields the interval text -3 DAY.
            var intervalExpr = Sql.IntervalLiteral((intervalLiteral + " " + intervalLevel).Replace("'", string.Empty));
            return intervalExpr;
        }

        private bool CanBeMigratedToInterval(SqlFunctionExpr node, OraToSnowContext context)
        {
            return IsNumToIntervalWithLiteralArguments(node)
                && context.Parent is not SqlExprAlias
                && context.Parent is not OraSelectBody;
        }

        private bool IsNumToIntervalWithLiteralArguments(SqlFunctionExpr node)
        {
            var firstParam = node.ArgumentList.Arguments.GetArgumentAt(0) as SqlArgument;
            var isNumeric = firstParam != null && IsNumericLiteral(firstParam);
            var secondParam = node.ArgumentList.Arguments.GetArgumentAt(1) as SqlArgument;
            var isLiteral = secondParam?.Expr is SqlLiteralExpr;
            return isNumeric && isLiteral;
        }

        private bool IsNumericLiteral(SqlArgument sqlArgument)
        {
            return sqlArgument.Expr is SqlLiteralExpr || sqlArgument.Expr is SqlNegate { Expr: SqlLiteralExpr };
        }

        /// <summary>
        /// A negation is rebuilt by putting a minus sign before the inner literal's text. The
        /// signed-literal arm is tested before the general literal arm.
        /// </summary>
        private string ExtractTextFromLiteralExpr(SqlExpr expr)
        {
            return expr switch
            {
                SqlSignedNumericLiteral i => i.Literal.Text,
                SqlLiteralExpr n => n.Literal.Text,
                SqlNegate negate => "-" + ((SqlLiteralExpr)negate.Expr).Literal.Text,
                _ => "1"
            };
        }
    }
}
