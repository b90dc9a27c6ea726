/*
 * Fallback rewrite of FROM_UTC_TIMESTAMP: it matches any two-argument call, casts the first
 * argument to TIMESTAMP_NTZ and hands it with the zone to the base class, which emits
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
    /// Default handler for FROM_UTC_TIMESTAMP
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvFromUtcTimestampDefaultReplacer : HvFromUtcTimestampBaseReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            // Only the argument count is checked, so calls with any first-argument type match
            // here, even ones whose type cannot be resolved. Its Lowest priority level is what
            // sets it apart from the typed replacers.
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            SqlArgumentBase timestampArg = FunctionArgumentUtils.GetArgumentAt(node, 0);
            SqlArgumentBase timezoneArg = FunctionArgumentUtils.GetArgumentAt(node, 1);

            SqlExpr timestampNtzExpr = CastToTimestampNtz(FunctionArgumentUtils.GetExpression(timestampArg));

            return BuildConvertTimezone(timestampNtzExpr, FunctionArgumentUtils.GetExpression(timezoneArg), ctx);
        }
    }
}
