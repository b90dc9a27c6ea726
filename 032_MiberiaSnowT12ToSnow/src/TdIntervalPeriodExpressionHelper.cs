/*
 * Shared predicates and node builders for translating period and interval expressions. They
 * recognise INTERVAL composite functions and PERIOD calls, work out a period expression's element
 * type, and classify plus or minus arithmetic between a period or TIME value and an interval.
 * Every type lookup goes through TdTypeSolver with the context's symbol resolver.
 * TryGetPeriodElementType and TryGetArithmeticParts call each other, so nested forms such as (p +
 * i) - j resolve recursively through the period operand. TIME plus or minus a day-time interval is
 * rebuilt by promoting the TIME to a timestamp on a fixed epoch date, doing the arithmetic, and
 * casting back to TIME.
 */
namespace Miberia.Snow.T12ToSnow
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable;
    using Miberia.T12Data.SymbolTable;
    using Miberia.Snow.Common;

    internal static class TdIntervalPeriodExpressionHelper
    {
        internal const string IntervalFunctionName = "INTERVAL";
        internal const string PeriodFunctionName = "PERIOD";

        internal static bool TryGetDurationParts(
            SqlFunctionExpr node,
            [NotNullWhen(true)] out SqlExpr? periodExpression,
            [NotNullWhen(true)] out SqlIntervalQualifier? qualifier)
        {
            // Both outputs are reset first, so a false return always leaves them null.
            periodExpression = null;
            qualifier = null;

            // Only composite functions carry post-function parts such as the interval qualifier.
            if (node is not SqlCompositeFunction compositeFunction)
            {
                return false;
            }

            // The qualifier is the first post-function part and the period is the first argument.
            // A true result needs both of them.
            qualifier = compositeFunction.GetPostFunctionAt<SqlIntervalQualifier>(0);
            periodExpression = compositeFunction.ArgumentList.Arguments.FirstOrDefault()?.GetExpression();
            return qualifier is not null && periodExpression is not null;
        }

        internal static bool IsPeriodFunctionExpression(SqlExpr expression)
        {
            // The unquoted name is compared case-insensitively, so period(...) and PERIOD(...)
            // both match.
            return expression is SqlFunctionExpr functionExpression &&
                PeriodFunctionName.Equals(
                    functionExpression.GetFunctionName(NameFormat.Unquoted),
                    StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// This is broader than IsPeriodFunctionExpression, because it also accepts
        /// PERIOD_CONSTRUCT calls.
        /// </summary>
        internal static bool IsPeriodConstructorOrNativeConstruct(SqlExpr expression)
        {
            if (expression is not SqlFunctionExpr functionExpression)
            {
                return false;
            }

            var functionName = functionExpression.GetFunctionName(NameFormat.Unquoted);
            return PeriodFunctionName.Equals(functionName, StringComparison.OrdinalIgnoreCase) ||
                "PERIOD_CONSTRUCT".Equals(functionName, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool TryGetPeriodElementType(
            SqlExpr periodExpression,
            T12ToSnowReplacerContext context,
            [NotNullWhen(true)] out SqlSymbolType? elementType)
        {
            // The first attempt uses a solved period type whose datetime element is known.
            if (TdTypeSolver.Instance.GetType(
                    periodExpression,
                    key => context.SymbolResolver.GetSymbol(key)) is TdPeriodSymbolType periodType &&
                periodType.DateTime is not null)
            {
                elementType = periodType.DateTime;
                return true;
            }

            // The fallback for PERIOD(...) calls uses the solved type of the first (begin)
            // argument. If that type cannot be solved, the method returns false without trying the
            // arithmetic path.
            if (periodExpression is SqlFunctionExpr functionExpression &&
                TdIntervalPeriodExpressionHelper.IsPeriodFunctionExpression(functionExpression))
            {
                var firstArgument = functionExpression.ArgumentList.Arguments.FirstOrDefault();
                var expression = firstArgument?.GetExpression();

                if (expression is not null)
                {
                    elementType = TdTypeSolver.Instance.GetType(
                        expression,
                        key => context.SymbolResolver.GetSymbol(key));
                    return elementType is not null;
                }
            }

            // The last fallback handles period plus or minus interval, which keeps the period's
            // element type. It recurses through TryGetArithmeticParts.
            if (periodExpression is SqlCalculationOperation calculationExpression &&
                TryGetArithmeticParts(calculationExpression, context, out var arithmeticParts))
            {
                elementType = arithmeticParts.ElementType;
                return true;
            }

            elementType = null;
            return false;
        }

        internal static bool TryGetArithmeticParts(
            SqlCalculationOperation node,
            T12ToSnowReplacerContext context,
            out TdPeriodIntervalArithmeticParts parts)
        {
            parts = default;

            if (node is not (SqlPlus or SqlMinus))
            {
                return false;
            }

            // A period on the left is accepted for both plus and minus. The flag false marks
            // operands in their written order.
            if (TryGetPeriodElementType(node.Left!, context, out var elementType) &&
                IsIntervalExpression(node.Right!, context))
            {
                parts = new TdPeriodIntervalArithmeticParts(false, elementType);
                return true;
            }

            // An interval on the left is accepted only for plus, and the flag true marks the
            // swapped operands. Interval minus period is not matched.
            if (node is SqlPlus &&
                IsIntervalExpression(node.Left!, context) &&
                TryGetPeriodElementType(node.Right!, context, out elementType))
            {
                parts = new TdPeriodIntervalArithmeticParts(true, elementType);
                return true;
            }

            return false;
        }

        internal static bool TryGetScalarTimeDayTimeIntervalParts(
            SqlCalculationOperation node,
            T12ToSnowReplacerContext context,
            out TdScalarTimeIntervalArithmeticParts parts)
        {
            parts = default;

            // Period arithmetic is excluded first, so an expression that TryGetArithmeticParts
            // recognises is never also classified as TIME arithmetic.
            if (node is not (SqlPlus or SqlMinus) ||
                TryGetArithmeticParts(node, context, out _))
            {
                return false;
            }

            // Because includeDay is false, intervals starting at DAY are rejected. TIME + INTERVAL
            // '1' DAY does not match, while intervals starting at HOUR, MINUTE or SECOND do.
            if (IsTimeExpression(node.Left!, context) &&
                IsDayTimeIntervalExpression(node.Right!, context, includeDay: false))
            {
                parts = new TdScalarTimeIntervalArithmeticParts(false);
                return true;
            }

            // Interval + TIME mirrors the case above with the flag set to true. Interval - TIME is
            // not matched.
            if (node is SqlPlus &&
                IsDayTimeIntervalExpression(node.Left!, context, includeDay: false) &&
                IsTimeExpression(node.Right!, context))
            {
                parts = new TdScalarTimeIntervalArithmeticParts(true);
                return true;
            }

            return false;
        }

        internal static SqlExpr ApplyDayTimeIntervalToTime(
            SqlCalculationOperation sourceOperation,
            SqlExpr timeExpression,
            SqlExpr intervalExpression)
        {
            // Example: with t + INTERVAL '1' HOUR, t becomes TO_TIMESTAMP_NTZ of the epoch date
            // text joined to TO_VARCHAR(t, 'HH24:MI:SS.FF9'). The hour is added to that timestamp,
            // and the parenthesised sum is cast to TIME.
            var timestampExpression = BuildTimeAsTimestamp(timeExpression);
            // Only SqlPlus and SqlMinus are mapped. Any other calculation node throws
            // InvalidOperationException.
            SqlExpr operatorExpression = sourceOperation switch
            {
                SqlPlus => Sql.Plus(timestampExpression, intervalExpression),
                SqlMinus => Sql.Minus(timestampExpression, intervalExpression),
                _ => throw new System.InvalidOperationException(
                    $"Unsupported TIME interval arithmetic operation: {sourceOperation.GetType().Name}."),
            };

            // The parentheses keep the arithmetic grouped as one operand of the cast.
            var parenthesizedExpression = Sql.ParenthesizedExpr(new List<SqlExpr> { operatorExpression });
            return Sql.ExplicitCast(
                parenthesizedExpression,
                Sql.DateTimeType(Sql.Time()));
        }

        internal static bool IsTimeElementType(SqlSymbolType elementType)
        {
            var value = elementType.Value;
            // Both TIME and TIME WITH TIME ZONE count as time element types.
            return value is SqlType.Time or SqlType.Timetz;
        }

        internal static bool IsDayTimeIntervalExpression(
            SqlExpr expression,
            T12ToSnowReplacerContext context)
        {
            // This public overload also accepts intervals that start at DAY.
            return IsDayTimeIntervalExpression(expression, context, includeDay: true);
        }

        private static bool IsDayTimeIntervalExpression(
            SqlExpr expression,
            T12ToSnowReplacerContext context,
            bool includeDay)
        {
            // Qualified literals are classified by their start keyword without type solving. A
            // literal without a qualifier falls through to type solving.
            if (expression is SqlIntervalLiteral literal &&
                literal.IntervalQualifier.HasValue)
            {
                var startKind = literal.IntervalQualifier.Value.Start.Keyword.Value.Kind;
                if (startKind == Keyword.Day)
                {
                    return includeDay;
                }

                // Any other start keyword gives false.
                return startKind is Keyword.Hour or
                    Keyword.Minute or
                    Keyword.Second;
            }

            // Non-literal expressions need a solved interval type. An unresolved or non-interval
            // type gives false.
            if (TdTypeSolver.Instance.GetType(
                    expression,
                    key => context.SymbolResolver.GetSymbol(key)) is not SqlIntervalSymbolType intervalType)
            {
                return false;
            }

            // This applies the same start rule to the solved type. A null start gives false.
            if (intervalType.Start?.Value == SqlType.Day)
            {
                return includeDay;
            }

            return intervalType.Start?.Value is SqlType.Hour or
                SqlType.Minute or
                SqlType.Second;
        }

        private static SqlFunctionExpr BuildTimeAsTimestamp(SqlExpr timeExpression)
        {
            // The FF9 format keeps nine fractional digits, so sub-second precision carries into
            // the timestamp.
            var timeAsVarchar = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARCHAR"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(timeExpression),
                    Sql.Argument(Sql.LiteralExpr(TimePromotionFormat)),
                }));

            // Prefixing the date text turns a time string such as 12:34:56.000000000 into a full
            // timestamp string.
            var epochText = Sql.Concatenation(
                Sql.LiteralExpr(TimePromotionEpochDate),
                timeAsVarchar);

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(epochText) }));
        }

        /// <summary>
        /// This wraps one expression as the only argument of the named function. For example,
        /// ("BEGIN", p) gives BEGIN(p).
        /// </summary>
        internal static SqlFunctionExpr BuildPeriodAccessor(string functionName, SqlExpr periodExpression)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(periodExpression) }));
        }

        /// <summary>
        /// An interval literal is accepted directly; anything else must solve to an interval type.
        /// </summary>
        private static bool IsIntervalExpression(SqlExpr expression, T12ToSnowReplacerContext context)
        {
            return expression is SqlIntervalLiteral ||
                TdTypeSolver.Instance.GetType(
                    expression,
                    key => context.SymbolResolver.GetSymbol(key)) is SqlIntervalSymbolType;
        }

        private static bool IsTimeExpression(SqlExpr expression, T12ToSnowReplacerContext context)
        {
            // An expression whose type cannot be solved is not treated as TIME.
            return TdTypeSolver.Instance.GetType(
                expression,
                key => context.SymbolResolver.GetSymbol(key)) is { } symbolType &&
                IsTimeElementType(symbolType);
        }

        /// <summary>
        /// The trailing space separates the date from the time text appended to it.
        /// </summary>
        private const string TimePromotionEpochDate = "1970-01-01 ";
        private const string TimePromotionFormat = "HH24:MI:SS.FF9";
        
        private static readonly SqlEmit Sql = SqlEmit.Instance;
    }
}
