/*
 * Rewrites FROM_UTC_TIMESTAMP(NULL, zone) into CONVERT_TIMEZONE('UTC', zone, CAST(NULL AS
 * TIMESTAMP_NTZ)) through the base class. Its priority level is VeryHigh, against High for the
 * timestamp replacer and Lowest for the default one.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Handles FROM_UTC_TIMESTAMP with NULL first argument
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUtcTimestampNullReplacer : HvFromUtcTimestampBaseReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != 2)
                return false;

            // The test looks at the expression itself, not at its resolved type, so no type
            // resolution is needed here, unlike in the typed replacers.
            return ExpressionUtils.IsNullExpression(FunctionArgumentUtils.GetExpression(FunctionArgumentUtils.GetArgumentAt(node, 0)));
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            SqlArgumentBase timestampArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            SqlArgumentBase timezoneArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            // The cast gives the NULL a timestamp type in the output, the same treatment the other
            // non-timestamp inputs get.
            SqlExpr timestampNtzExpr = CastToTimestampNtz(FunctionArgumentUtils.GetExpression(timestampArg));

            return BuildConvertTimezone(timestampNtzExpr, FunctionArgumentUtils.GetExpression(timezoneArg), ctx);
        }
    }
}
