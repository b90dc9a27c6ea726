/*
 * Replaces an INTERVAL-keyed function node that measures a period's duration with target-dialect
 * SQL that computes the same interval. IsApplicable requires several context and service flags,
 * and it requires that the helper can split the node into a period expression and an interval
 * qualifier and resolve the period's element type. NewNode extracts those parts again and builds
 * begin and end accessors. It then picks a builder from the qualifier's start and end units. Each
 * builder computes a difference with TIMESTAMPDIFF, DATEDIFF or subtraction and casts the result
 * to an interval with the requested qualifier.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// MEF composition discovers this delegate under the "T12-&gt;SqlSnow" contract name as an
    /// IExtensibleAstDelegate.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public sealed class TdIntervalPeriodDurationReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string DayUnit = "DAY";
        private const string Midnight = "00:00:00";
        private const string MonthUnit = "MONTH";
        private const string NanosecondUnit = "NANOSECOND";
        /// <summary>
        /// The divisor is emitted as a real literal, so 1500000000 nanoseconds becomes 1.5 seconds.
        /// </summary>
        private const string NanosecondsPerSecond = "1000000000.0";
        private const string UtcTimeZone = "UTC";
        private const string YearUnit = "YEAR";

        /// <summary>
        /// This can be null because the import allows a default; IsApplicable then treats the
        /// interval setting as false and declines the node.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TdIntervalPeriodDurationReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService) : base()
        {
            this.migrationDataService = migrationDataService;
        }


        public override PriorityLevel SCPriority => PriorityLevel.Priority_10;

        protected override object SelectionKey => "INTERVAL";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // All five checks must pass. The period expression produced by TryGetDurationParts is
            // the input to the element-type lookup.
            return !node.IsError
                && context.UsePeriodDatatype
                && (migrationDataService?.UseIntervalDatatype ?? false)
                && TdIntervalPeriodExpressionHelper.TryGetDurationParts(node, out var periodExpr, out _)
                && TdIntervalPeriodExpressionHelper.TryGetPeriodElementType(periodExpr, context, out _);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // If the node cannot be split into a period and a qualifier, it is returned unchanged.
            if (!TdIntervalPeriodExpressionHelper.TryGetDurationParts(node, out var periodExpr, out var qualifier)) return node;
            SqlFunctionExpr sourceNode = node;
            // The element type is resolved from ctx.OriginalNode when that is a function
            // expression. The period and qualifier used for the output still come from node.
            if (ctx.OriginalNode is SqlFunctionExpr original)
            {
                sourceNode = original;
            }

            if (!TdIntervalPeriodExpressionHelper.TryGetDurationParts(sourceNode, out var expr, out _)
                || !TdIntervalPeriodExpressionHelper.TryGetPeriodElementType(expr, ctx, out var elementType)) return node;

            var periodBegin = TdIntervalPeriodExpressionHelper.BuildPeriodAccessor("PERIOD_BEGIN", periodExpr);
            var periodEnd = TdIntervalPeriodExpressionHelper.BuildPeriodAccessor("PERIOD_END", periodExpr);

            // The upper-cased keyword text is passed directly as the difference unit for the HOUR
            // and MINUTE cases.
            var startUnit = qualifier.Start.Keyword.Value.Text.ToUpperInvariant();
            var startKind = qualifier.Start.Keyword.Value.Kind;
            // This is null for a single-field qualifier such as DAY and set for a range such as
            // DAY TO HOUR.
            Keyword? endKind = qualifier.To.HasValue ? qualifier.End.Value.Keyword.Value.Kind : null;

            // Arm order matters. YEAR is handled with or without an end unit, while MONTH, DAY,
            // HOUR, MINUTE and SECOND match only as single fields. Any range ending in HOUR or
            // MINUTE goes to the boundary builder, so DAY TO HOUR lands there, and DAY TO SECOND
            // falls through to plain subtraction.
            return startKind switch
            {
                Keyword.Year or Keyword.Years => BuildYearMonthDuration(qualifier, periodBegin, periodEnd, endKind.HasValue),
                Keyword.Month or Keyword.Months when !endKind.HasValue => BuildIntervalCast(BuildTimestampDiff(MonthUnit, periodBegin, periodEnd), qualifier),
                Keyword.Day or Keyword.Days when !endKind.HasValue => BuildDayDuration(qualifier, periodBegin, periodEnd, elementType),
                Keyword.Hour or Keyword.Hours or Keyword.Minute or Keyword.Minutes when !endKind.HasValue => BuildIntervalCast(BuildTimestampDiff(startUnit, periodBegin, periodEnd), qualifier),
                Keyword.Second or Keyword.Seconds when !endKind.HasValue => BuildSecondDuration(qualifier, periodBegin, periodEnd),
                _ when endKind is Keyword.Hour or Keyword.Hours or Keyword.Minute or Keyword.Minutes => BuildBoundaryCompositeDuration(qualifier, periodBegin, periodEnd, elementType, qualifier.End.Value),
                _ => BuildCompositeDuration(qualifier, periodBegin, periodEnd, elementType),
            };
        }

        private static SqlFunctionExpr BuildTimestampDiff(string unit, SqlExpr start, SqlExpr end)
        {
            return BuildDifference("TIMESTAMPDIFF", unit, start, end);
        }

        private static SqlFunctionExpr BuildDateDiff(string unit, SqlExpr start, SqlExpr end)
        {
            return BuildDifference("DATEDIFF", unit, start, end);
        }

        /// <summary>
        /// Emits functionName(unit, start, end), with the unit written as a bare name rather than a
        /// string literal.
        /// </summary>
        private static SqlFunctionExpr BuildDifference(string functionName, string unit, SqlExpr start, SqlExpr end)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr(unit)),
                    Sql.Argument(start),
                    Sql.Argument(end)
                }));
        }

        /// <summary>
        /// Produces CAST(expression AS INTERVAL qualifier), which every builder uses for its final
        /// result.
        /// </summary>
        private static SqlCastSpecification BuildIntervalCast(SqlExpr expression, SqlIntervalQualifier qualifier)
        {
            return Sql.CastSpecification(Sql.CastOperand(expression), Sql.CastTargetType(Sql.IntervalType(qualifier)));
        }

        private static SqlSignedNumericLiteral BuildRealLiteral(string value)
        {
            return Sql.SignedNumericLiteral(Sql.Literal(value, LiteralKind.Real));
        }

        /// <summary>
        /// Pairs the date with a midnight time literal, so date bounds become timestamps before
        /// subtraction.
        /// </summary>
        private static SqlExpr WrapDateBoundAtMidnight(SqlExpr bound)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TIMESTAMP_NTZ_FROM_PARTS"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(bound),
                    Sql.Argument(Sql.LiteralExpr(Midnight))
                }));
        }

        /// <summary>
        /// Casts the bound to TIMESTAMP_LTZ and converts it to UTC, so both bounds are expressed in
        /// the same zone before differencing.
        /// </summary>
        private static SqlExpr NormalizeToUtc(SqlExpr bound)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("CONVERT_TIMEZONE"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.LiteralExpr(UtcTimeZone)),
                    Sql.Argument(Sql.ExplicitCast(bound, Sql.DateTimeType(Sql.TimestampLTZ())))
                }));
        }

        /// <summary>
        /// YEAR alone takes a year difference. YEAR TO MONTH first takes the total months as
        /// INTERVAL MONTH and then recasts that to the full qualifier, so 14 months becomes 1 year
        /// 2 months.
        /// </summary>
        private static SqlExpr BuildYearMonthDuration(SqlIntervalQualifier qualifier, SqlExpr periodBegin, SqlExpr periodEnd, bool hasEndUnit)
        {
            if (!hasEndUnit)
            {
                return BuildIntervalCast(BuildTimestampDiff(YearUnit, periodBegin, periodEnd), qualifier);
            }

            var totalMonths = BuildIntervalCast(
                BuildTimestampDiff(MonthUnit, periodBegin, periodEnd),
                Sql.IntervalQualifier(Sql.SingleDateTimeField(Sql.DateTimeKeyword(DatetimeKeyword.Month))));

            return BuildIntervalCast(totalMonths, qualifier);
        }

        private static SqlExpr BuildDayDuration(SqlIntervalQualifier qualifier, SqlExpr periodBegin, SqlExpr periodEnd, SqlSymbolType elementType)
        {
            // For DATE elements, the two bounds are subtracted as midnight timestamps. Other
            // element types take a DATEDIFF in days over UTC-normalized bounds.
            if (elementType.Value == SqlType.Date)
            {
                return BuildIntervalCast(
                    Sql.Minus(WrapDateBoundAtMidnight(periodEnd), WrapDateBoundAtMidnight(periodBegin)),
                    qualifier);
            }

            return BuildIntervalCast(BuildDateDiff(DayUnit, NormalizeToUtc(periodBegin), NormalizeToUtc(periodEnd)), qualifier);
        }

        private static SqlExpr BuildSecondDuration(SqlIntervalQualifier qualifier, SqlExpr periodBegin, SqlExpr periodEnd)
        {
            // A nanosecond difference divided by one billion keeps fractional seconds.
            var nanoseconds = BuildTimestampDiff(NanosecondUnit, periodBegin, periodEnd);
            return BuildIntervalCast(Sql.Div(nanoseconds, BuildRealLiteral(NanosecondsPerSecond)), qualifier);
        }

        private static SqlExpr BuildBoundaryCompositeDuration(
            SqlIntervalQualifier qualifier,
            SqlExpr periodBegin,
            SqlExpr periodEnd,
            SqlSymbolType elementType,
            SqlSingleDateTimeField endField)
        {
            // TIME bounds are compared as they are, while other element types are normalized to
            // UTC first.
            if (elementType.Value != SqlType.Time)
            {
                periodBegin = NormalizeToUtc(periodBegin);
                periodEnd = NormalizeToUtc(periodEnd);
            }

            var endKind = endField.Keyword.Value.Kind;
            // The keyword kind is converted to DatetimeKeyword by its underlying numeric value.
            // For DAY TO HOUR this builds DATEDIFF(HOUR, begin, end), casts it to INTERVAL HOUR,
            // and then recasts it to DAY TO HOUR.
            var transientQualifier = Sql.IntervalQualifier(Sql.SingleDateTimeField(Sql.DateTimeKeyword((DatetimeKeyword)endKind)));
            var difference = BuildDateDiff(endField.Keyword.Value.Text.ToUpperInvariant(), periodBegin, periodEnd);
            return BuildIntervalCast(BuildIntervalCast(difference, transientQualifier), qualifier);
        }

        private static SqlExpr BuildCompositeDuration(SqlIntervalQualifier qualifier, SqlExpr periodBegin, SqlExpr periodEnd, SqlSymbolType elementType)
        {
            // DATE bounds are widened to midnight timestamps so that end minus begin yields a
            // time-bearing difference. Other element types are subtracted directly.
            if (elementType.Value == SqlType.Date)
            {
                periodBegin = WrapDateBoundAtMidnight(periodBegin);
                periodEnd = WrapDateBoundAtMidnight(periodEnd);
            }

            return BuildIntervalCast(Sql.Minus(periodEnd, periodBegin), qualifier);
        }
    }
}
