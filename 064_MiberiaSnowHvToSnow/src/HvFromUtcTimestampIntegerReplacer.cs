/*
 * Rewrites a two-argument FROM_UTC_TIMESTAMP whose first argument is an exact, non-rational
 * number. The number is turned into TO_TIMESTAMP_NTZ(value, 3) before the base class wraps it in
 * CONVERT_TIMEZONE('UTC', zone, value).
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Handles FROM_UTC_TIMESTAMP with INTEGER argument
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUtcTimestampIntegerReplacer : HvFromUtcTimestampBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 2)
                return false;

            var timestampExpr = FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
            var tsKnd = context.TypeSolver.GetType(timestampExpr, key => context.SymbolResolver.GetSymbol(key));
            // The rational check comes first so that any type the solver also reports as rational
            // is left to the float replacer, which accepts exactly those types.
            return tsKnd is not null
                && !context.TypeSolver.IsRationalNumberType(tsKnd.Value)
                && context.TypeSolver.IsExactNumberType(tsKnd.Value);
        }

        /// <summary>
        /// The scale argument 3 makes TO_TIMESTAMP_NTZ read the number in thousandths of a second,
        /// so 1500 becomes 1.5 seconds past the epoch. The float path passes no scale.
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            SqlArgumentBase timestampArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            SqlArgumentBase timezoneArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            // Convert INTEGER (epoch milliseconds) to TIMESTAMP_NTZ
            SqlExpr toTimestampNtzExpr = BuildToTimestampNtz(FunctionArgumentUtils.GetExpression(timestampArg), useMilliseconds: true);

            return BuildConvertTimezone(toTimestampNtzExpr, FunctionArgumentUtils.GetExpression(timezoneArg), ctx);
        }
    }
}
