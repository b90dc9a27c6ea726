/*
 * Turns a plus or minus between a date and a day count into DATEADD(DAY, count, date).
 * IsApplicable asks TSqlDatetimeDayArithmetic.IsDayShift whether the operation is such a shift and
 * stores in OperationInfo whether the date is on the right. NewNode reads that flag to pick the
 * date and count operands, and for a minus it negates the count. For example, d - 3 becomes
 * DATEADD(DAY, -3, d).
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]
    public class TSqlPlusMinusOperationForDateReplacer : TSqlSingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, TSqlToSnowContext, OperationInfo>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlCalculationOperation node, TSqlToSnowContext context, out OperationInfo localContext)
        {
            // A new OperationInfo is assigned before the check, so the out value is set even when
            // the operation is not a day shift.
            localContext = new OperationInfo();
            bool isDayShiftWithDateOnRight;
            bool isDayShift = TSqlDatetimeDayArithmetic.IsDayShift(node, context, out isDayShiftWithDateOnRight);
            localContext.RightIsDate = isDayShiftWithDateOnRight;
            return isDayShift;
        }

        protected override SqlExpr NewNode(SqlCalculationOperation node, TSqlToSnowContext ctx, ref OperationInfo localContext)
        {
            SqlExpr dayObj = localContext.RightIsDate ? node.Right : node.Left;
            SqlExpr dayCount = localContext.RightIsDate ? node.Left : node.Right;
            SqlArgument aggregateUnit = Sql.Argument(Sql.SingleNameExpr((SqlIdent)"DAY"));
            SqlArgument expr2 = Sql.Argument(dayObj);
            // Arguments are ordered unit, count, date, which is the DATEADD argument order.
            SqlArgument expr1 = Sql.Argument(node is SqlMinus ? Sql.Negate(dayCount) : dayCount);
            SqlArgumentList args = Sql.ArgumentList(new SqlArgumentBase[] { aggregateUnit, expr1, expr2 });
            SqlExpr sqlFunction = Sql.SingleNameExpr((SqlIdent)"DATEADD");

            return Sql.FunctionExpr(sqlFunction, args);
        }
    }
}
