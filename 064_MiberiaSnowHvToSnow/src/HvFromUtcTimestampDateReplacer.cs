/*
 * Rewrites a two-argument FROM_UTC_TIMESTAMP whose first argument resolves to a datetime type into
 * CONVERT_TIMEZONE('UTC', zone, value) through the base class. IsApplicable resolves the
 * argument's type with the context's type solver and symbol resolver, and NewNode resolves it
 * again to decide whether a cast is needed.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Handles FROM_UTC_TIMESTAMP with Date argument
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUtcTimestampDateReplacer : HvFromUtcTimestampBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 2)
                return false;

            var inputExpr = FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 0));
            var inputType = context.TypeSolver.GetType(inputExpr, key => context.SymbolResolver.GetSymbol(key));
            // A null type means the type could not be resolved, so the node is rejected here and
            // left to another replacer, such as the default one.
            return inputType is not null && context.TypeSolver.IsDatetimeType(inputType.Value);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            SqlArgumentBase dateArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            SqlArgumentBase timezoneArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            var dateType = ctx.TypeSolver.GetType(FunctionArgumentUtils.GetExpression(dateArg), key => ctx.SymbolResolver.GetSymbol(key))?.Value;
            // A value already typed TIMESTAMP goes through unchanged. Any other datetime type,
            // such as DATE, is wrapped in CAST(... AS TIMESTAMP_NTZ) so that CONVERT_TIMEZONE
            // receives a timestamp.
            SqlExpr timestampNtzExpr = (dateType is SqlType.Timestamp)
                ? FunctionArgumentUtils.GetExpression(dateArg)
                : CastToTimestampNtz(FunctionArgumentUtils.GetExpression(dateArg));

            return BuildConvertTimezone(timestampNtzExpr, FunctionArgumentUtils.GetExpression(timezoneArg), ctx);
        }
    }
}
