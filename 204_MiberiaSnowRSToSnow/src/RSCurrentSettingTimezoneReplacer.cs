/*
 * Replaces CURRENT_SETTING('timezone') with a call to GET_TIMEZONE_UDF that takes no arguments.
 * All other settings and argument shapes are left unchanged.
 */
#pragma warning disable RS2008

using System;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCurrentSettingTimezoneReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        private const string TimezoneLiteral = "'timezone'";
        private const string GetTimezone = "GET_TIMEZONE_UDF";

        protected override object SelectionKey => "CURRENT_SETTING";

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The call must have exactly one plain argument whose expression is a literal. The
            // literal's raw text, quotes included, is compared case-insensitively, so 'TimeZone'
            // also matches.
            if (node.ArgumentList.Arguments.Count == 1 && node.ArgumentList.Arguments[0] is SqlArgument firstArg && firstArg.Expr is SqlLiteralExpr firstArgExpr)
            {
                return firstArgExpr.Literal.Text.Equals(TimezoneLiteral, StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            // The UDF takes no arguments, so an empty list is passed. If UdfManager is null, the
            // null-conditional makes the result null.
            return ctx.UdfManager?.GetUdfInvocation(GetTimezone, Sql.ArgumentList(), ctx);
        }
    }
}
