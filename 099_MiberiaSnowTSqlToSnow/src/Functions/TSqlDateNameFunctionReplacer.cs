/*
 * Replaces two-argument DATENAME calls whose date part is month, day, dw or weekday with an inline
 * expression built from the date argument. IsApplicable checks the argument count and looks the
 * date part up in Dates, and NewNode repeats that lookup to choose a builder. Month maps to the
 * month-name builder, and the other three map to the day-name builder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.UdfInlining;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDateNameFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override object SelectionKey => TSqlFunctionNames.DateName;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) => ValidateDateArguments(node);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The key was confirmed by ValidateDateArguments, and the lookup ignores case, so MONTH
        // and month reach the same builder.
        var inliner = Dates[DateFunctionUtils.GetDatePartType(node).Name];
        // Index 1 holds the date expression; the date part at index 0 is used only to choose the
        // builder.
        return inliner(FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1).Expr);
    }

    private static Dictionary<string, Func<SqlExpr, SqlFunctionExpr>> Dates { get; }
        = new(StringComparer.OrdinalIgnoreCase)
        {
            { TSqlFunctionNames.Month, TSqlDateNameInliner.BuildMonthNameInline },
            { TSqlFunctionNames.Day, TSqlDateNameInliner.BuildDayNameInline },
            { "dw", TSqlDateNameInliner.BuildDayNameInline },
            { TSqlFunctionNames.Weekday, TSqlDateNameInliner.BuildDayNameInline },
        };

    private bool ValidateDateArguments(SqlFunctionExpr node)
    {
        var datePartType = DateFunctionUtils.GetDatePartType(node);

        // The null check on datePartType comes before ContainsKey, so a missing date part never
        // reaches the lookup.
        return node.ArgumentList.Arguments.Count.Equals(2)
            && datePartType is not null
            && Dates.ContainsKey(datePartType.Name);
    }
}
