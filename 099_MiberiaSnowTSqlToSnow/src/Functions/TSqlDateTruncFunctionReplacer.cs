/*
 * Rewrites a call into DATE_TRUNC(part literal, normalized date) when TryGetCalendarPart finds a
 * calendar part in it. HandlesDatepart claims calls through that lookup, and NewNode repeats it to
 * get the part. The synonym manager comes in through the constructor and is passed to the base
 * class.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Synonyms;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDateTruncFunctionReplacer : TSqlDateTruncFunctionReplacerBase
{
    [ImportingConstructor]
    public TSqlDateTruncFunctionReplacer(ITSqlSynonymTransformerManager synonymManager) : base(synonymManager)
    {
    }

    protected override bool HandlesDatepart(SqlFunctionExpr node) => TryGetCalendarPart(node, out _);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The return value is not checked here; calendarPart comes from the same lookup that
        // HandlesDatepart uses.
        TryGetCalendarPart(node, out var calendarPart);
        // Index 1 holds the date expression; it goes through NormalizeValue before becoming the
        // second argument.
        var dateExpression = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]);

        // The new list puts the part literal first and the normalized date second.
        var truncArguments = node.ArgumentList.Copy(
            new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(calendarPart)),
                Sql.Argument(NormalizeValue(dateExpression)),
            },
            ctx);

        return node.Copy(
            Sql.SingleNameExpr("DATE_TRUNC"),
            truncArguments,
            ctx);
    }
}
