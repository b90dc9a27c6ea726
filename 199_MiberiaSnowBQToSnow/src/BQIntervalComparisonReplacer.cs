/*
 * Rewrites comparisons in which either operand is an interval literal. Each interval operand
 * becomes CURRENT_TIMESTAMP plus an equivalent Snowflake interval literal, built by
 * BQIntervalLiteralUtils. IsApplicable selects a comparison when either side is a
 * SqlIntervalLiteral, and NewNode rebuilds the same operator around the converted operands.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Sql = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQIntervalComparisonReplacer : SingleReplaceAstDelegate<SqlComparisonOperation, SqlComparisonOperation, BQToSnowContext>
    {
        #region Fields

        const string CurrentTimeStamp = "CURRENT_TIMESTAMP";

        #endregion

        #region Protected Methods

        protected override bool IsApplicable(SqlComparisonOperation node, BQToSnowContext context)
        {
            return IsInterval(node.Left) || IsInterval(node.Right);
        }

        protected override SqlComparisonOperation NewNode(SqlComparisonOperation node, BQToSnowContext ctx)
        {
            SqlExpr left = GetExpr(node.Left);
            SqlExpr right = GetExpr(node.Right);
            // Both operands are converted before the operator is matched. An operator type missing
            // from this list falls to the default arm, which returns the original node and drops
            // the converted operands.
            return node switch
            {
                SqlNotEq noteq => Sql.NotEq(left, right),
                SqlDifferent diff => Sql.Different(left, right),
                SqlEql eql => Sql.Eql(left, right),
                SqlGt gt => Sql.Gt(left, right),
                SqlGtEq gte => Sql.GtEq(left, right),
                SqlLt lt => Sql.Lt(left, right),
                SqlLtEq lte => Sql.LtEq(left, right),
                _ => node
            };
        }

        private SqlExpr GetExpr(SqlExpr node)
        {
            // Operands that are not interval literals pass through unchanged, so in a
            // column-versus-interval comparison only the interval side is rewritten.
            if (node is not SqlIntervalLiteral interval)
            {
                return node;
            }

            string literal = BQIntervalLiteralUtils.GenerateSfIntervalLiteral(interval);
            var newInterval = Sql.IntervalLiteral(literal);
            // For example, col < INTERVAL ... becomes col < CURRENT_TIMESTAMP + INTERVAL
            // '<converted text>'.
            return Sql.Plus(Sql.SingleNameExpr(CurrentTimeStamp), newInterval);
        }

        #endregion

        #region Private Methods

        private bool IsInterval(SqlExpr expr)
        {
            return expr is SqlIntervalLiteral;
        }

        #endregion
    }
}
