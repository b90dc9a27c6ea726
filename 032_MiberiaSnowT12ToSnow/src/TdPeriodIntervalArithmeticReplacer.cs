/*
 * Rewrites a plus or minus between a PERIOD value and an interval into a PERIOD_CONSTRUCT call
 * whose begin and end are each shifted by that interval. IsApplicable requires the context's
 * period flag, an injected migration data service that enables the interval datatype, and operand
 * parts that the helper can extract; a period of time elements also needs a day-time interval.
 * NewNode uses the IntervalIsLeftOperand flag from those parts to tell the period operand from the
 * interval. For non-time periods it then guards the shifted end with IFF, so that an end equal to
 * the element type's maximum bound is kept as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.T12Data.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

#nullable disable

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported through MEF under the "T12-&gt;SqlSnow" contract as an IExtensibleAstDelegate, so
    /// the composition container discovers it alongside the other replacers.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public sealed class TdPeriodIntervalArithmeticReplacer : TdSingleReplaceAstDelegate<
        SqlCalculationOperation,
        SqlFunctionExpr,
        T12ToSnowReplacerContext,
        TdPeriodIntervalArithmeticParts>
    {
        /// <summary>
        /// Can be null because the import allows a default; IsApplicable then rejects every node.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TdPeriodIntervalArithmeticReplacer(
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        public override PriorityLevel SCPriority => PriorityLevel.TypeSpecific;

        protected override bool IsApplicable(
            SqlCalculationOperation node,
            T12ToSnowReplacerContext context,
            out TdPeriodIntervalArithmeticParts localCtx)
        {
            // Set first so every early false return leaves the out parameter at its default.
            localCtx = default;
            // The "!= true" comparison turns both a missing service and a false flag into "not
            // applicable".
            if (node.IsError || !context.UsePeriodDatatype || migrationDataService?.UseIntervalDatatype != true)
            {
                return false;
            }

            if (!TdIntervalPeriodExpressionHelper.TryGetArithmeticParts(node, context, out localCtx))
            {
                return false;
            }

            // Periods that are not of time elements accept any interval the helper recognised;
            // only time periods need the extra day-time check below.
            if (!TdIntervalPeriodExpressionHelper.IsTimeElementType(localCtx.ElementType))
            {
                return true;
            }

            SqlExpr intervalExpression = node.Right;
            // The interval may be written on either side, for example an interval plus a period,
            // so the flag from the extracted parts decides which operand to test.
            if (localCtx.IntervalIsLeftOperand)
            {
                intervalExpression = node.Left;
            }

            return TdIntervalPeriodExpressionHelper.IsDayTimeIntervalExpression(intervalExpression, context);
        }

        protected override SqlFunctionExpr NewNode(SqlCalculationOperation node, T12ToSnowReplacerContext ctx, ref TdPeriodIntervalArithmeticParts localCtx)
        {
            SqlExpr periodExpression;
            SqlExpr intervalExpression;

            if (localCtx.IntervalIsLeftOperand)
            {
                periodExpression = node.Right;
                intervalExpression = node.Left;
            }
            else
            {
                periodExpression = node.Left;
                intervalExpression = node.Right;
            }

            // Computed once because it picks both the shifting method for each bound and the shape
            // of the final call.
            var isTimePeriod = TdIntervalPeriodExpressionHelper.IsTimeElementType(localCtx.ElementType);
            // Both bounds are shifted by the same interval expression and the same plus or minus
            // taken from the source node.
            var begin = BuildShiftedBound(
                node,
                TdIntervalPeriodExpressionHelper.BuildPeriodAccessor("PERIOD_BEGIN", periodExpression),
                intervalExpression,
                isTimePeriod);

            var end = BuildShiftedBound(
                node,
                TdIntervalPeriodExpressionHelper.BuildPeriodAccessor("PERIOD_END", periodExpression),
                intervalExpression,
                isTimePeriod);

            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(begin),
                Sql.Argument(end)
            };

            if (isTimePeriod)
            {
                return Sql.FunctionExpr(
                    Sql.SingleNameExpr("PERIOD_CONSTRUCT"),
                    Sql.ArgumentList(arguments, null));
            }

            // Despite its name, this condition is true when the original end equals the maximum
            // bound literal for the element type.
            var endNotMaximum = Sql.Eql(
                TdIntervalPeriodExpressionHelper.BuildPeriodAccessor("PERIOD_END", periodExpression),
                PeriodConversionUtils.BuildNativeMaxBoundLiteral(localCtx.ElementType, periodExpression));

            var originalEndAccessor = TdIntervalPeriodExpressionHelper.BuildPeriodAccessor("PERIOD_END", periodExpression);
            // IFF returns the unshifted end when it sits at the maximum, and the shifted end
            // otherwise, so that maximum end value is never moved.
            var boundedEnd = BuildIff(endNotMaximum, originalEndAccessor, end);

            // Only the end argument is swapped; the begin bound stays shifted without any
            // condition.
            arguments[1] = Sql.Argument(boundedEnd);
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("PERIOD_CONSTRUCT"),
                Sql.ArgumentList(arguments, null));
        }

        private static SqlExpr BuildShiftedBound(
            SqlCalculationOperation sourceOperation,
            SqlExpr bound,
            SqlExpr interval,
            bool isTimePeriod)
        {
            // Time bounds are handed to the helper together with the source operation, which it
            // uses to apply the day-time interval.
            if (isTimePeriod)
            {
                return TdIntervalPeriodExpressionHelper.ApplyDayTimeIntervalToTime(sourceOperation, bound, interval);
            }

            // Only SqlPlus and SqlMinus map to a target operator; any other calculation throws,
            // naming the runtime type in the message.
            return sourceOperation switch
            {
                SqlPlus => Sql.Plus(bound, interval),
                SqlMinus => Sql.Minus(bound, interval),
                _ => throw new InvalidOperationException(
                    $"Unsupported PERIOD interval arithmetic operation: {sourceOperation.GetType().Name}.")
            };
        }

        /// <summary>
        /// Emits IFF with its three arguments in the order condition, value when true, value when
        /// false.
        /// </summary>
        private static SqlFunctionExpr BuildIff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse)
        {
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(condition),
                Sql.Argument(whenTrue),
                Sql.Argument(whenFalse)
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(arguments, null));
        }
    }
}
