/*
 * Rewrites DAYNUMBER_OF_YEAR calls that have at least one argument and keeps only the first
 * argument. When CalendarsUtils reports an ISO calendar, the call goes to a registered
 * compatibility UDF; otherwise it becomes the built-in DAYOFYEAR.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
public class TdDayNumberOfYearFunctionReplacer: TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{

    protected override object SelectionKey => "DAYNUMBER_OF_YEAR";
    private const string DayNumberOfYearCompatibleUdf = "DAYNUMBER_OF_YEAR_UDF";
    private const string PublicDayNumberOfYear = "PUBLIC.DAYNUMBER_OF_YEAR_UDF";
    private const string SysDayNumberOfYear = "DAYOFYEAR";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {

        return node.ArgumentList.Arguments.Count > 0;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
       

        SqlFunctionExpr replaceNode;
        // Only the first argument survives, so DAYNUMBER_OF_YEAR(d, x) becomes DAYOFYEAR(d) or
        // PUBLIC.DAYNUMBER_OF_YEAR_UDF(d). IsApplicable guarantees that this element exists.
        List<SqlArgumentBase> args = [node.ArgumentList.Arguments.First];

        if (CalendarsUtils.IsIsoCalendar(node))
        {
            // When no UDF manager is present, registration is skipped but the UDF call is still
            // emitted.
            ctx.UdfManager?.AddUDF(DayNumberOfYearCompatibleUdf, ctx);
            replaceNode = node.Copy(Sql.SingleNameExpr(PublicDayNumberOfYear), Sql.ArgumentList(args));
        }
        else
        {
            var name =  Sql.SingleNameExpr(SysDayNumberOfYear);
            replaceNode = node.Copy(name, Sql.ArgumentList(args));
        }
        return replaceNode;
    }
}
