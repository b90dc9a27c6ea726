/*
 * Rewrites CURRENT_DATE calls that carry a timezone into a date taken from the current timestamp
 * converted to that timezone, and marks the result with an issue. Calls without arguments, or
 * whose first argument yields no expression, fail IsApplicable and are left untouched.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Replaces <c>CURRENT_DATE(timezone)</c> with
    /// <c>TO_DATE(CONVERT_TIMEZONE('UTC', timezone, CURRENT_TIMESTAMP()))</c>
    /// when a timezone argument is supplied. Per BigQuery semantics, CURRENT_DATE()
    /// without arguments is already UTC-based, so Snowflake's CURRENT_DATE() stays as is.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCurrentDateReplacer
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey { get { return "CURRENT_DATE"; } }

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Both checks must pass, so NewNode can read Arguments[0] and get a non-null
            // expression without testing again.
            return node.ArgumentList.Arguments.Count > 0
                && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) != null;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Only the first argument is used as the timezone; any others are ignored.
            SqlExpr timezone = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]);
            SqlExpr replacement = BuildToDateConvertTimezone(timezone);
            // The issue is attached to the new node, after it is built, so it travels with the
            // returned replacement.
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.BqCurrentTimezoneNotConvertible);
            return replacement;
        }

        private static SqlExpr BuildToDateConvertTimezone(SqlExpr timezone)
        {
            // TO_DATE wraps the converted timestamp to cut it back to a date value.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"TO_DATE"),
                Sql.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase>() {
                    Sql.Argument(BQConvertTimezoneUtils.BuildConvertTimezoneToCurrentTimestamp(timezone))
                }));
        }
    }
}
