/*
 * Rewrites two-argument "date minus interval" calls into DATEADD with a negated amount, since the
 * output has no separate subtract form. The applicability check matches the add rule: the call
 * needs exactly two arguments, and its second one must split through BQSubIntervalHelper. NewNode
 * reads the interval from the context's original node and hands the negation to the helper.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    public abstract class BQIntervalSubReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        /// <summary>
        /// This is a hook for subclasses to wrap the date operand. By default the operand is
        /// returned unchanged.
        /// </summary>
        protected virtual SqlExpr WrapValueExpr(SqlExpr expr) => expr;

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 2)
            {
                return false;
            }

            var intervalArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            // The call qualifies only if its interval splits into parts; the parts themselves are
            // discarded.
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
                // This mirrors IsApplicable, which judged the same original call.
                return null;
            }

            var partArg = Sql.Argument(Sql.LiteralExpr(quotedUnit));
            // Subtraction is expressed as adding a negated amount. The helper receives the
            // interval's sign flag together with the value.
            var negatedValue = BQSubIntervalHelper.BuildNegatedValue(valueExpr, hasNegativeSign);

            // The argument order is unit, negated amount, then the date, which moves from first
            // place to last.
            var arguments = new List<SqlArgumentBase>
            {
                partArg,
                Sql.Argument(negatedValue),
                Sql.Argument(WrapValueExpr(firstArg))
            };

            return node.Copy(
                Sql.SingleNameExpr("DATEADD"),
                Sql.ArgumentList(arguments),
                ctx);
        }
    }
}
