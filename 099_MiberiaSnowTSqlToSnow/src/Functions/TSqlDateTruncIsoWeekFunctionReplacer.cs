/*
 * Rewrites DATETRUNC with an ISO week datepart into DATEADD('day', 1 - DAYOFWEEKISO(value),
 * DATE_TRUNC('day', value)), which moves the value back to the Monday of its ISO week at the start
 * of that day. For a value whose ISO weekday is 3, the offset is 1 - 3 = -2, so two days are
 * subtracted from the truncated day. Both inner calls pass their operand through NormalizeValue,
 * so string literals are cast first.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Synonyms;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDateTruncIsoWeekFunctionReplacer
    : TSqlDateTruncFunctionReplacerBase
{
    private const string DayPart = "day";
    /// <summary>
    /// Monday's number in DAYOFWEEKISO numbering, so the offset is 0 when the value is already a
    /// Monday.
    /// </summary>
    private const int IsoMondayNumber = 1;

    [ImportingConstructor]
    public TSqlDateTruncIsoWeekFunctionReplacer(ITSqlSynonymTransformerManager synonymManager)
        : base(synonymManager)
    {
    }

    protected override bool HandlesDatepart(SqlFunctionExpr node)
        => IsIsoWeek(node);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var value = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[ValuePosition]);
        // The DATE_TRUNC operand is read from the result of node.ArgumentList.Copy rather than
        // from the original list, so the two inner calls take their operand from different
        // argument lists.
        var secondArg = FunctionArgumentUtils.GetExpression(
            node.ArgumentList.Copy(null, ctx).Arguments[ValuePosition]);

        var dayOfWeek = Sql.FunctionExpr(
            Sql.SingleNameExpr("DAYOFWEEKISO"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(NormalizeValue(value))
            }));

        var dateTrunc = Sql.FunctionExpr(
            Sql.SingleNameExpr("DATE_TRUNC"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(DayPart)),
                Sql.Argument(NormalizeValue(secondArg))
            }));

        var args = node.ArgumentList;
        // The order is unit, day offset, then base date, which matches DATEADD(part, amount,
        // date).
        var dateaddArgs = args.Copy(new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.LiteralExpr(DayPart)),
            Sql.Argument(
                Sql.Minus(
                    Sql.LiteralExpr(IsoMondayNumber),
                    dayOfWeek)),
            Sql.Argument(dateTrunc)
        }, ctx);

        // Keeps the original node but gives it the DATEADD name and the new arguments, so the
        // DATETRUNC datepart argument is dropped.
        return node.Copy(Sql.SingleNameExpr("DATEADD"), dateaddArgs, ctx);
    }
}
