/*
 * Translates TIMESTAMP_MILLIS and SAFE.TIMESTAMP_MILLIS calls, which take one argument, into
 * TO_TIMESTAMP(arg / 1000). The plain form returns that call directly. The SAFE form wraps it in
 * IFF(arg BETWEEN -MinMillis AND MaxMillis, TO_TIMESTAMP(...), NULL), so an argument outside the
 * range yields NULL instead of a converted value.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimestampMillisReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Divisor that turns the millisecond count into seconds before it reaches TO_TIMESTAMP.
        /// </summary>
        private const int MillisPerSecond = 1000;
        /// <summary>
        /// Inclusive upper bound of the BETWEEN test used only by the SAFE variant.
        /// </summary>
        private const double MaxMillis = 253402300799999;
        /// <summary>
        /// Used negated, so the SAFE variant's BETWEEN test runs from -MinMillis up to MaxMillis.
        /// </summary>
        private const double MinMillis = 62135596800000;

        /// <summary>
        /// Both names select this delegate, and NewNode tells them apart by the node's name.
        /// </summary>
        protected override object[] GetSelectionKeys() => new object[] { "TIMESTAMP_MILLIS", "SAFE.TIMESTAMP_MILLIS" };

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var toTimestamp = CreateToTimestampFunction(node);
            // The comparison ignores case, and any other name, in practice the SAFE form, falls
            // through to the guarded IFF path.
            if (node.GetNodeName().Equals("TIMESTAMP_MILLIS", System.StringComparison.OrdinalIgnoreCase))
            {
                return toTimestamp;
            }
            // Both bounds start as double constants written through ToUnformattedLiteral, and only
            // the lower one is negated.
            var lowerBound = Sql.Negate(Sql.SignedNumericLiteral(Sql.Literal(MinMillis).ToUnformattedLiteral()));
            var upperBound = Sql.SignedNumericLiteral(Sql.Literal(MaxMillis).ToUnformattedLiteral());
            var between = Sql.BetweenPredicatePart2(
                lowerBound,
                upperBound);
            // The original argument appears here and again inside TO_TIMESTAMP, so it is emitted
            // twice in the output.
            var condition = Sql.BetweenPredicate(node.ArgumentList.Arguments.First, between);

            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(condition),
                Sql.Argument(toTimestamp),
                Sql.Argument(Sql.LiteralExpr(LiteralValue.Null)) // fallback for SAFE variant
            };

            return Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), Sql.ArgumentList(args));
        }

        private static SqlFunctionExpr CreateToTimestampFunction(SqlFunctionExpr node)
        {
            var arg = node.ArgumentList.Arguments[0];
            // For example, an argument of 1500 becomes TO_TIMESTAMP(1500 / 1000).
            var divExpr = Sql.Div(arg, Sql.SignedNumericLiteral(MillisPerSecond));
            var args = new List<SqlArgumentBase> { Sql.Argument(divExpr) };
            return Sql.FunctionExpr(Sql.SingleNameExpr("TO_TIMESTAMP"), Sql.ArgumentList(args));
        }
    }
}
