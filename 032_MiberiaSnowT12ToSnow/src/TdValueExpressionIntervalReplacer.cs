/*
 * Converts an interval expression whose operand is a literal into an interval literal node. The
 * literal text and the interval qualifier are handed to a shared interval-literal generator.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdValueExpressionIntervalReplacer : TdSingleReplaceAstDelegate<SqlValueExpressionInterval, SqlIntervalLiteral, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlValueExpressionInterval node, T12ToSnowReplacerContext context)
        {
            // Parenthesized subtraction operands do not match here and are handled by
            // TdValueExpressionIntervalPrimaryParenthesizedExpr.
            return node.ValueExpressionPrimary is SqlLiteralExpr;
        }

        protected override SqlIntervalLiteral NewNode(SqlValueExpressionInterval node, T12ToSnowReplacerContext ctx)
        {
            return TdIntervalLiteralGenerationUtils.GenerateSnowflakeIntervalLiteral(((SqlLiteralExpr)node.ValueExpressionPrimary).Literal,
                node.IntervalQualifier, false);
        }
    }
}
