/*
 * Rewrites a WEEKNUMBER_OF_MONTH call into a call to the PUBLIC.WEEKNUMBER_OF_MONTH_UDF user
 * defined function. It keeps only the first argument and registers that UDF with the context's UDF
 * manager so the UDF can be emitted.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacers tdWeekNumberOfAMonth function with a user defined function.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdWeekNumberOfAMonthFunctionReplacer
:
    TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
{
    private const string WeekNumberOfMonthUdf = "WEEKNUMBER_OF_MONTH_UDF";
    private const string PublicWeekNumberOfMonthUdf = "PUBLIC.WEEKNUMBER_OF_MONTH_UDF";

    protected override object SelectionKey => "WEEKNUMBER_OF_MONTH";

    protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // A call with no arguments is returned unchanged, and no UDF is registered for it.
        if (node.ArgumentList.Arguments.IsEmpty)
            return node;
        var expr = node.ArgumentList.Arguments.First;

        ctx.UdfManager?.AddUDF(WeekNumberOfMonthUdf, ctx);

        var weekNumberOfMonthUdf = CommonUtils.EmitSqlName(PublicWeekNumberOfMonthUdf);

        // The qualified name is read back without delimiters and rebuilt as an expression name for
        // the new call.
        var name = CommonUtils.EmitSqlExprName(weekNumberOfMonthUdf.GetName(NameFormat.RemoveDelimiters));

        return node.Copy(name, Sql.ArgumentList(new List<SqlArgumentBase>() { expr }));
    }
}
