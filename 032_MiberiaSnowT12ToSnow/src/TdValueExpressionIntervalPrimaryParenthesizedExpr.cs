/*
 * Rewrites an interval expression whose operand is a parenthesized subtraction into a function
 * call that computes the timestamp difference. It registers the timestamp-difference UDF name and
 * maps the interval qualifier to a date-time qualifier. It then passes the subtraction's left and
 * right operands to a shared helper that builds the call.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdValueExpressionIntervalPrimaryParenthesizedExpr : TdSingleReplaceAstDelegate<SqlValueExpressionInterval, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string TimestampDifferenceUdf = "TIMESTAMP_DIFFERENCE_UDF";

        protected override bool IsApplicable(SqlValueExpressionInterval node, T12ToSnowReplacerContext context)
        {
            // Only the first element of the parenthesized expression is inspected, and it must be
            // a subtraction. Literal operands are handled by TdValueExpressionIntervalReplacer
            // instead.
            return node.ValueExpressionPrimary is SqlParenthesizedExpr expression 
                && expression.Expr[0] is SqlMinus;
        }

        protected override SqlFunctionExpr NewNode(SqlValueExpressionInterval node, T12ToSnowReplacerContext ctx)
        {
            // The UDF manager is optional on the context; when it is absent, no registration
            // happens.
            ctx.UdfManager?.AddUDF(TimestampDifferenceUdf, ctx);
            // These casts rely on the type checks performed in IsApplicable.
            var timestampDifference = (SqlMinus)((SqlParenthesizedExpr)node.ValueExpressionPrimary)
                .Expr[0];
            var intervalQualifier = TdToSnowTransformationUtilities.GetIntervalQualifierForDateTime(node.IntervalQualifier);
            return TdToSnowTransformationUtilities
                .GetTimestampDiffernceFunctionExpr(timestampDifference.Left, timestampDifference.Right, intervalQualifier);
        }
    }
}
