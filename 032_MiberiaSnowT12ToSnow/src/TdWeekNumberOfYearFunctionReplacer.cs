/*
 * Rewrites WEEKNUMBER_OF_YEAR calls by calendar and keeps only the first argument. An ISO calendar
 * maps to the built-in WEEKISO function. Compatible and default calendars map to UDFs that are
 * registered with the context's UDF manager and named through UdfHelperCatalog.QualifyOrDefault.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdWeekNumberOfYearFunctionReplacer
:
    TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string WeekOfYearUdf = "TD_WEEK_OF_YEAR_UDF";
    private const string WeekOfYearCompatibleUdf = "WEEK_OF_YEAR_COMPATIBLE_UDF";

    protected override object SelectionKey => "WEEKNUMBER_OF_YEAR";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        var argList = new List<SqlArgumentBase>() { node.ArgumentList.Arguments.First };

        // The ISO branch registers no UDF, since WEEKISO is called by its bare name.
        if (CalendarsUtils.IsIsoCalendar(node))
        {
            var name = Sql.SingleNameExpr("WEEKISO");

            return node.Copy(name, Sql.ArgumentList(argList));
        }

        if (CalendarsUtils.IsCompatibleCalendar(node))
        {
            ctx.UdfManager?.AddUDF(WeekOfYearCompatibleUdf, ctx);

            // The UDF is registered first, and its name then comes from QualifyOrDefault given the
            // same manager, which may be null. Delimiters are stripped before the name is rebuilt
            // as an expression name.
            var compatibleWeekIsoUdf = CommonUtils.EmitSqlName(UdfHelperCatalog.QualifyOrDefault(ctx.UdfManager, WeekOfYearCompatibleUdf));

            var name = CommonUtils.EmitSqlExprName(compatibleWeekIsoUdf.GetName(NameFormat.RemoveDelimiters));

            return node.Copy(name, Sql.ArgumentList(argList));
        }
        else
        {
            ctx.UdfManager?.AddUDF(WeekOfYearUdf, ctx);

            var weekOfYearUdf = CommonUtils.EmitSqlName(UdfHelperCatalog.QualifyOrDefault(ctx.UdfManager, WeekOfYearUdf));

            var name = CommonUtils.EmitSqlExprName(weekOfYearUdf.GetName(NameFormat.RemoveDelimiters));

            return node.Copy(name, Sql.ArgumentList(argList));
        }
    }
}
