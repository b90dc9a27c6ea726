/*
 * Rewrites a function call keyed by MONTHNUMBER_OF_YEAR into MONTH, or into a helper UDF name when
 * CalendarsUtils reports an ISO calendar, keeping only the first argument.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMonthNumberOfYearFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string MonthNumberOfYearUdf = "MONTHNUMBER_OF_YEAR_UDF";

    protected override object SelectionKey => "MONTHNUMBER_OF_YEAR";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // Applicability depends only on there being at least one argument, which NewNode needs
        // because it reads the first.
        return node.ArgumentList.Arguments.Count > 0;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        string functionName = "MONTH";

        if (CalendarsUtils.IsIsoCalendar(node))
        {
            // With a null UdfManager no UDF is registered, but the function name is still resolved
            // through UdfHelperCatalog.
            ctx.UdfManager?.AddUDF(MonthNumberOfYearUdf, ctx);
            functionName = UdfHelperCatalog.QualifyOrDefault(ctx.UdfManager, MonthNumberOfYearUdf);
        }

        // Later arguments are dropped, so a two-argument call becomes a one-argument call.
        var args = new List<SqlArgumentBase> { node.ArgumentList.Arguments.First };
        return node.Copy(Sql.SingleNameExpr(functionName), Sql.ArgumentList(args), ctx);
    }
}
