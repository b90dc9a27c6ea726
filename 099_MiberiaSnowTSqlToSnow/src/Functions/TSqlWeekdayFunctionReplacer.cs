/*
 * Rewrites DATEPART(weekday, d) and DATEPART(dw, d) into an invocation of
 * DATE_PART_WEEK_DAY_UDF(d) obtained from the context's UDF manager. Other date parts are not
 * matched here, and the delegate runs at the lowest priority.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWeekdayFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override object SelectionKey => "DATEPART";

    private const string DatePartWeekDay = "DATE_PART_WEEK_DAY_UDF";
    private const int DatePartFunctionArgCount = 2;

    /// <summary>
    /// Requires exactly two arguments, the first a SqlArgument. Matching ignores case, and the
    /// abbreviation w is not accepted.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (node.ArgumentList.Arguments.Count != DatePartFunctionArgCount)
        {
            return false;
        }
        if (node.ArgumentList.Arguments.First is not SqlArgument arg)
        {
            return false;
        }
        return IsWeekdayDatePart(arg.Expr.GetParameterName());
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Only the date argument is passed on, since the UDF name fixes the date part.
        SqlArgumentList arguments = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            node.ArgumentList.Arguments[1]
        });

        return ctx.UdfManager?.GetUdfInvocation(DatePartWeekDay, arguments, ctx);
    }

    private static bool IsWeekdayDatePart(string? expr)
    {
        return expr.Equals("weekday", StringComparison.OrdinalIgnoreCase) ||
               expr.Equals("dw", StringComparison.OrdinalIgnoreCase);
    }
}
