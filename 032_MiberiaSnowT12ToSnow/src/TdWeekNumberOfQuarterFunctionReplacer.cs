/*
 * Rewrites WEEKNUMBER_OF_QUARTER calls into one of three PUBLIC-schema UDFs chosen by the call's
 * calendar, passing only the first argument. IsApplicable skips calls without arguments, so
 * NewNode can always read Arguments.First. The chosen UDF is registered with the context's UDF
 * manager before the call is rebuilt.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdWeekNumberOfQuarterFunctionReplacer
:
    TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string WeekNumberOfQuarterUdf = "WEEK_NUMBER_OF_QUARTER_UDF";
    private const string WeekNumberOfQuarterCompatibleUdf = "WEEK_NUMBER_OF_QUARTER_COMPATIBLE_UDF";
    private const string WeekNumberOfQuarterIsoUdf = "WEEK_NUMBER_OF_QUARTER_ISO_UDF";

    protected override object SelectionKey => "WEEKNUMBER_OF_QUARTER";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        =>
            node.ArgumentList.Arguments.Count > 0;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        var argList = new List<SqlArgumentBase>() { node.ArgumentList.Arguments.First };

        var udfName = WeekNumberOfQuarterUdf;
        
        // ISO is checked before compatible, so a call that passes both checks gets the ISO UDF. A
        // call that passes neither gets the default UDF.
        if(CalendarsUtils.IsIsoCalendar(node))
            udfName = WeekNumberOfQuarterIsoUdf;
        else if(CalendarsUtils.IsCompatibleCalendar(node))
            udfName = WeekNumberOfQuarterCompatibleUdf;

        ctx.UdfManager?.AddUDF(udfName, ctx);
        
        return node.Copy(Sql.SingleNameExpr("PUBLIC." + udfName), Sql.ArgumentList(argList));
    }
}
