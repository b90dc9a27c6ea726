/*
 * Rewrites Oracle SYS_EXTRACT_UTC(ts) as CONVERT_TIMEZONE with a UTC literal and ts, cast to
 * TIMESTAMP_NTZ. IsApplicable accepts only an unqualified single-name call that is not a
 * user-defined function and has exactly one regular argument. NewNode can therefore read that
 * argument without further checks.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSysExtractUtcFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private const string UtcTimezone = "UTC";

        protected override object SelectionKey => "SYS_EXTRACT_UTC";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (node.Name is not SqlSingleNameExpr)
            {
                return false;
            }

            if (OraUdfTransformationService.IsUserDefinedFunctionCall(node, context))
            {
                return false;
            }

            var arguments = node.ArgumentList?.Arguments as Sequence<SqlArgumentBase, SqlComma>;

            // The argument list must be the comma-sequence type with exactly one entry. A missing
            // list, two arguments or a non-regular argument rejects the call.
            return arguments != null
                && arguments.Count == 1
                && arguments[0].ToRegularArgument()?.Expr != null;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var timestampExpr = node.ArgumentList.Arguments[0].ToRegularArgument().Expr;
            var zoneArgument = Sql.Argument(Sql.LiteralExpr(UtcTimezone));
            var timestampArgument = Sql.Argument(timestampExpr, null);

            var argumentList = new List<SqlArgumentBase>
            {
                zoneArgument,
                timestampArgument,
            };

            // The zone comes first and the timestamp second. This is the two-argument form, which
            // converts the value into the target zone.
            var convertTimezoneExpr = Sql.FunctionExpr(Sql.SingleNameExpr("CONVERT_TIMEZONE"), Sql.ArgumentList(argumentList));

            // The cast yields a UTC timestamp without time zone.
            return Sql.ExplicitCast(convertTimezoneExpr, Sql.DateTimeType(Sql.TimestampNTZ(null, null)));
        }
    }
}
