/*
 * Rewrites a two-argument FROM_UTC_TIMESTAMP whose first argument is a timestamp literal or
 * resolves to TIMESTAMP, TIMESTAMP_LTZ or TIMESTAMPTZ. The value is passed unchanged to the base
 * class, which builds CONVERT_TIMEZONE('UTC', zone, value). Its priority level is High.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Handles FROM_UTC_TIMESTAMP with TIMESTAMP argument
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUtcTimestampTimestampReplacer : HvFromUtcTimestampBaseReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 2)
                return false;

            var firstArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            var timestampExpr = FunctionArgumentUtils.GetExpression(firstArg);

            // Ignore DATE and TIMESTAMP_NTZ types, they are handled by other replacers
            if (timestampExpr is SqlTimestampLiteral)
                return true;

            // A timestamp literal has already returned true without any type resolution. For other
            // expressions, an unresolved type gives null, which matches none of the three
            // patterns, so the node is rejected.
            var tsKnd = context.TypeSolver.GetType(timestampExpr, key => context.SymbolResolver.GetSymbol(key), null, false)?.Value;
            return tsKnd is SqlType.Timestamp
                          or SqlType.Timestamp_LTZ
                          or SqlType.Timestamptz;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            SqlArgumentBase timestampArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            SqlArgumentBase timezoneArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            // No cast or TO_TIMESTAMP_NTZ wrapper is added, so the source timestamp type reaches
            // CONVERT_TIMEZONE as it is.
            return BuildConvertTimezone(FunctionArgumentUtils.GetExpression(timestampArg), FunctionArgumentUtils.GetExpression(timezoneArg), ctx);
        }
    }
}
