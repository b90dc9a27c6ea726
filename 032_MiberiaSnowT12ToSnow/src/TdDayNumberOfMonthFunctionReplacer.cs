using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces the T12 <c>DAYNUMBER_OF_MONTH(date [, calendar])</c> function by the equivalent
    /// Snowflake SQL construct.
    /// <para>
    /// Raw conversion: <c>DAYNUMBER_OF_MONTH(...)</c> → <c>DAYOFMONTH(date)</c> when no calendar is
    /// provided (or default calendar); →
    /// <c>PUBLIC.DAYNUMBER_OF_MONTH_UDF(date)</c> when an ISO calendar is provided.
    /// </para>
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDayNumberOfMonthFunctionReplacer
        : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string DayNumberOfMonthUDF = "DAYNUMBER_OF_MONTH_UDF";

        /// <summary>
        /// The calendar argument is always dropped; only the first argument, the date, is passed
        /// on.
        /// </summary>
        protected override object SelectionKey => "DAYNUMBER_OF_MONTH";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Assumes at least one argument; the First element is taken without a count check.
            var functionArgs = new List<SqlArgumentBase>() { node.ArgumentList.Arguments.First };
            SqlFunctionExpr newNode;

            // Only an ISO calendar needs the helper function; the default calendar maps directly
            // to DAYOFMONTH.
            if (CalendarsUtils.IsIsoCalendar(node))
            {
                // Registration goes with the qualified PUBLIC name below, so both must name the
                // same helper.
                ctx.UdfManager?.AddUDF(DayNumberOfMonthUDF, ctx);
                newNode = node.Copy(
                    name: Sql.SingleNameExpr("PUBLIC.DAYNUMBER_OF_MONTH_UDF"),
                    argumentList: Sql.ArgumentList(functionArgs));
            }
            else
            {
                var snowName = Sql.SingleNameExpr("DAYOFMONTH");
                newNode = node.Copy(
                    name: snowName,
                    argumentList: Sql.ArgumentList(functionArgs));
            }

            return newNode;
        }
    }
}
