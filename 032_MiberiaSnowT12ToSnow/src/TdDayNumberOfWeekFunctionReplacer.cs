/*
 * Rewrites a DAYNUMBER_OF_WEEK call and keeps only its first argument. ISO calendars map to the
 * built-in DAYOFWEEKISO. Other calendars map to a helper UDF, which is registered with the
 * context's UDF manager and called under the PUBLIC schema. CalendarsUtils picks the calendar: ISO
 * is checked first, then compatible, and anything else falls back to the default UDF.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDayNumberOfWeekFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string DayNumberOfWeekUdf = "TD_DAY_OF_WEEK_UDF";
        private const string PublicDayNumberOfWeekUdf = "PUBLIC." + DayNumberOfWeekUdf;
        private const string DayNumberOfWeekCompatibleUdf = "TD_DAY_OF_WEEK_COMPATIBLE_UDF";
        private const string PublicDayNumberOfWeekCompatibleUdf = "PUBLIC." + DayNumberOfWeekCompatibleUdf;

        protected override object SelectionKey => "DAYNUMBER_OF_WEEK";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            SqlFunctionExpr newNode;
            // Only the first argument reaches the new call, so any calendar argument of the source
            // call is dropped; the calendar checks below still read the original node.
            var arguments = new List<SqlArgumentBase>() { node.ArgumentList.Arguments.First };
            if (CalendarsUtils.IsIsoCalendar(node))
            {
                var nameExpr = Sql.SingleNameExpr((SqlIdent)"DAYOFWEEKISO");
                newNode = node.Copy(nameExpr, Sql.ArgumentList(arguments));
            }
            else
            {
                var udf = DayNumberOfWeekUdf;
                var publicUdf = PublicDayNumberOfWeekUdf;

                // The compatible calendar swaps both the registered UDF name and the
                // PUBLIC-qualified name together, so the two stay in step.
                if (CalendarsUtils.IsCompatibleCalendar(node))
                {
                    udf = DayNumberOfWeekCompatibleUdf;
                    publicUdf = PublicDayNumberOfWeekCompatibleUdf;
                }

                // When no UDF manager is present, registration is skipped but the call is still
                // emitted with the PUBLIC-qualified name.
                ctx.UdfManager?.AddUDF(udf, ctx);
                var nameExpr = Sql.SingleNameExpr((SqlIdent)publicUdf);
                newNode = node.Copy(nameExpr, Sql.ArgumentList(arguments), ctx);
            }
            return newNode;
        }
    }
}
