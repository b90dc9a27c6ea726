/*
 * Rewrites two-argument "date plus interval" calls into DATEADD(unit, amount, date). IsApplicable
 * accepts a call only when BQSubIntervalHelper can split its second argument into a unit, a value
 * and a sign flag. NewNode reads the interval again from the context's original node and builds
 * the new argument list. BuildAddValue turns a negative interval into a negated amount. Subclasses
 * supply the function names and may wrap the date operand.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.BQToSnow
{
    public abstract class BQIntervalAddReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        /// <summary>
        /// This is a hook for subclasses to wrap the date operand. By default the operand passes
        /// through unchanged.
        /// </summary>
        protected virtual SqlExpr WrapValueExpr(SqlExpr expr) => expr;

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // A call with one or three arguments is not rewritten, since DATEADD needs exactly one
            // date and one interval.
            if (node.ArgumentList.Arguments.Count != 2)
            {
                return false;
            }

            var intervalArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            // The parsed parts are thrown away here; the check only confirms that the interval can
            // be split.
            return BQSubIntervalHelper.TryGetParts(
                intervalArg == null ? null : FunctionArgumentUtils.GetExpression(intervalArg),
                out _,
                out _,
                out _);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var firstArg = FunctionArgumentUtils.GetExpression(
                FunctionArgumentUtils.GetArgumentAt(node, 0));

            // The interval is read off the call as it was judged by IsApplicable (the context's
            // OriginalNode): the interval rules have already rewritten the one in the rebuilt node.
            if (!BQSubIntervalHelper.TryGetParts(
                    FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(ctx.OriginalNode as SqlFunctionExpr ?? node, 1)),
                    out var quotedUnit,
                    out var valueExpr,
                    out var hasNegativeSign))
            {
                // Mirrors IsApplicable, which judged the same original call.
                return null;
            }

            // The unit, which the helper returns already quoted, becomes a literal and the first
            // DATEADD argument.
            var partArg = Sql.Argument(Sql.LiteralExpr(quotedUnit));
            var addValue = BuildAddValue(valueExpr, hasNegativeSign);

            // The order is unit, amount, then date, so the date moves from first place to last.
            var arguments = new List<SqlArgumentBase>
            {
                partArg,
                Sql.Argument(addValue),
                Sql.Argument(WrapValueExpr(firstArg))
            };

            return node.Copy(
                Sql.SingleNameExpr("DATEADD"),
                Sql.ArgumentList(arguments),
                ctx);
        }

        /// <summary>
        /// A positive interval returns the value as it is. A signed numeric literal is rebuilt with
        /// a null sign and then negated, so the original sign is not kept alongside the negation.
        /// Any other expression is put in parentheses whenever NeedsParentheses says so, so that
        /// the negation covers the whole expression.
        /// </summary>
        private static SqlExpr BuildAddValue(SqlExpr primary, bool hasNegativeSign)
        {
            if (!hasNegativeSign)
            {
                return primary;
            }

            if (primary is SqlSignedNumericLiteral signedNumeric)
            {
                return Sql.Negate(
                    Sql.SignedNumericLiteral(signedNumeric.Literal,
                        null));
            }

            var operand = BQSubIntervalHelper.NeedsParentheses(primary)
                ? Sql.ParenthesizedExpr(new List<SqlExpr> { primary })
                : primary;

            return Sql.Negate(operand);
        }
    }
}
