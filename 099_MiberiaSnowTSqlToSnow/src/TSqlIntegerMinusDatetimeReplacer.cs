using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites the form <c>&lt;day-count&gt; - &lt;datetime-expression&gt;</c> to
/// <c>DATEADD(DAY, &lt;day-count&gt;, DATEADD(MILLISECOND, DATEDIFF(MILLISECOND, &lt;datetime-expression&gt;, epoch), epoch))</c>,
/// where epoch is <c>TO_TIMESTAMP_NTZ('1900-01-01')</c>.
/// Applies only when the left operand resolves to a day-count type and the right operand
/// resolves to <c>datetime</c>; other operand shapes keep the standard subtraction path.
/// Operand types are resolved through <see cref="TSqlDatetimeDayArithmetic"/>.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlIntegerMinusDatetimeReplacer() : TSqlSingleReplaceAstDelegate<SqlMinus, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(SqlMinus node, TSqlToSnowContext context)
    {
        // Both operands are resolved through the shared helper so this check agrees with the other
        // day-arithmetic rewrites on what counts as a day count.
        var leftType = TSqlDatetimeDayArithmetic.ResolveOperandType(node.Left, context);
        var rightType = TSqlDatetimeDayArithmetic.ResolveOperandType(node.Right, context);
        return TSqlDatetimeDayArithmetic.IsDayCountType(leftType)
            && rightType == SqlType.Datetime;
    }

    /// <summary>
    /// Worked example: 5 - d becomes DATEADD(DAY, 5, DATEADD(MILLISECOND, DATEDIFF(MILLISECOND, d,
    /// epoch), epoch)), so the day count is added to the epoch shifted by the millisecond gap
    /// between d and the epoch.
    /// </summary>
    protected override SqlExpr NewNode(SqlMinus node, TSqlToSnowContext ctx)
    {
        // The right operand is placed inside DATEDIFF with its millisecond offset from the epoch,
        // measured from d to the epoch.
        var diff = Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEDIFF"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.SingleNameExpr("MILLISECOND")),
                Sql.Argument(node.Right),
                Sql.Argument(Epoch()),
            }));
        var dateadd = Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEADD"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.SingleNameExpr("MILLISECOND")),
                Sql.Argument(diff),
                Sql.Argument(Epoch()),
            }));
        // The left operand goes in unchanged as the day count, so it must already be an
        // integer-like expression.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEADD"),
            Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(Sql.SingleNameExpr("DAY")),
                Sql.Argument(node.Left),
                Sql.Argument(dateadd),
            }));
    }

    private const string DatetimeEpoch = "1900-01-01";

    /// <summary>
    /// A fresh epoch node is built on each call so the two DATEADD/DATEDIFF arguments never share
    /// one tree node.
    /// </summary>
    private static SqlExpr Epoch() =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
            Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(Sql.LiteralExpr(Sql.Literal(DatetimeEpoch))) }));
}
