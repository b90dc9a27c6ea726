using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{

    /// <summary>
    /// PeriodConversionUtils consolidates the common logic and utilities needed to convert different operations involving Period Datatype.
    /// </summary>
    public static class PeriodConversionUtils
    {
        /// <summary>
        /// Inline ANSI-SQL max bound for <c>DATE</c> Period elements.
        /// </summary>
        private const string MaxDateBoundValue = "9999-12-31";

        /// <summary>
        /// Inline ANSI-SQL max bound for <c>TIMESTAMP</c> Period elements without fractional seconds.
        /// </summary>
        private const string MaxTimestampSecondsBoundValue = "9999-12-31 23:59:59";

        /// <summary>
        /// Inline ANSI-SQL max bound for <c>TIMESTAMP</c> Period elements.
        /// </summary>
        private const string MaxTimestampBoundValue = "9999-12-31 23:59:59.999999";
        private const string UntilChangedConstant = "UNTIL_CHANGED";
        private const string UntilClosedConstant = "UNTIL_CLOSED";
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;
        private static readonly List<String> EndingBoundConstants = new List<String>() { UntilChangedConstant, UntilClosedConstant };

        /// <summary>
        /// Generates the call to a period related udf, registers the udf and decorates the call with a review warning.
        /// </summary>
        /// <param name="context">
        /// The replacer context for tracking and updates.
        /// </param>
        /// <param name="periodRelatedUDFname">The name of the period related udf.</param>
        /// <param name="arguments">The arguments of the udf call.</param>
        /// <returns>
        /// the udf call warning
        /// </returns>
        public static SqlFunctionExpr GenerateUDFWithPeriodWarning(T12ToSnowReplacerContext context, string periodRelatedUDFname, SqlArgumentList arguments)
        {
            string origName = periodRelatedUDFname;
            // The unqualified name is kept for UDF registration, while the emitted call is
            // schema-qualified with PUBLIC so it resolves to the deployed helper regardless of the
            // session's current schema.
            periodRelatedUDFname = "PUBLIC." + periodRelatedUDFname;
            SqlExprName functionNameTable = CommonUtils.EmitSqlExprName(periodRelatedUDFname);
            SqlFunctionExpr resultUdf = Sql.FunctionExpr(functionNameTable, arguments);
            // Registration is skipped when no UDF manager is present, but the call is still
            // emitted and still decorated with the review warning.
            context.UdfManager?.AddUDF(origName, context);
            context.EwiProcessor.AddEwiDecoration(
                resultUdf,
                context,
                IssueName.PeriodUserDefinedFunctionRequiresReview,
                args: Array.Empty<string>());
            return resultUdf;
        }

        /// <summary>
        /// Returns the ANSI inline maximum period-bound literal for the given first operator operand (PERIOD(begin,…) begin expression).
        /// </summary>
        public static string GetMaxBoundValue(SqlExpr periodFirstArgument, string periodSecondArgument)
        {
            // Defaults to the full timestamp literal with six fractional digits; only a date-typed
            // begin paired with an open-end sentinel narrows to the date literal.
            string maxBoundValue = MaxTimestampBoundValue;

            // Both conditions are needed: a date begin with an explicit end value, or a sentinel
            // after a timestamp begin, still gets the timestamp bound.
            if (IsDateTypedArgument(periodFirstArgument) && IsEndingBoundConstants(periodSecondArgument))
            {
                maxBoundValue = MaxDateBoundValue;
            }

            return maxBoundValue;
        }

        /// <summary>
        /// Checks if the first argument of a period is a date literal or <c>CURRENT_DATE</c>.
        /// </summary>
        /// <returns>
        /// true if the argument is date typed, otherwise false.
        /// </returns>
        private static bool IsDateTypedArgument(SqlExpr periodFirstArgument)
        {
            // CURRENT_DATE is matched by name, case-insensitively, because it is not a date
            // literal node but still yields a DATE value.
            return periodFirstArgument is SqlDateLiteral ||
                NamingUtils.GetNonTopLevelObjectName(periodFirstArgument).Equals("CURRENT_DATE", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if the period value that's passed in is part of the accepted 'not-closed' values known for a teradata Period
        /// </summary>
        /// <returns>
        /// true if the value is any of the open-end sentinel spellings (<c>UNTIL_CHANGED</c> / <c>UNTIL_CLOSED</c>), otherwise false.
        /// </returns>
        public static bool IsEndingBoundConstants(string periodValue)
        {
            // The value is upper-cased before the lookup so any casing of UNTIL_CHANGED or
            // UNTIL_CLOSED matches; a null value throws here rather than returning false.
            return EndingBoundConstants.Contains(periodValue.ToUpperInvariant());
        }

        /// <summary>
        /// Returns true when <paramref name="parent"/> is a valid-time period option
        /// (<see cref="TdTimeOptionValidTime"/>).
        /// </summary>
        public static bool IsOwnedByValidTimeQualifier(ICompound parent)
        {
            return parent is TdTimeOptionValidTime;
        }

        /// <summary>
        /// Whether the value spells the <c>UNTIL_CHANGED</c> open-end sentinel.
        /// </summary>
        public static bool IsUntilChanged(string periodValue)
        {
            return string.Equals(periodValue, UntilChangedConstant, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the value spells the <c>UNTIL_CLOSED</c> open-end sentinel.
        /// </summary>
        public static bool IsUntilClosed(string periodValue)
        {
            return string.Equals(periodValue, UntilClosedConstant, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the inline literal that plays the role of the maximum period bound for a period operand:
        /// when the operand resolves to a Period type, its element type selects the literal form
        /// (<c>DATE '9999-12-31'</c> or a timestamp cast); otherwise the <c>DATE</c> literal is used.
        /// </summary>
        /// <param name="periodOperand">The <c>PERIOD</c> operand; null yields the <c>DATE</c> literal.</param>
        /// <param name="ctx">Transformer context supplying symbol resolution.</param>
        /// <param name="maxBound">The emitted max bound.</param>
        /// <returns>Whether the operand resolved to the built-in Period type carrying its element type.</returns>
        public static bool TryBuildNativeMaxBoundLiteralForPeriodOperand(SqlExpr? periodOperand, T12ToSnowReplacerContext ctx, out SqlExpr? maxBound)
        {
            // A missing operand still gets a usable date bound, but the false return tells the
            // caller no Period type was resolved.
            if (periodOperand == null)
            {
                maxBound = Sql.DateLiteral(Sql.Literal(MaxDateBoundValue));
                return false;
            }
            // The cast yields null for any resolved type that is not a Period, which sends it to
            // the date fallback below.
            TdPeriodSymbolType? periodType = TdTypeSolver.Instance.GetType(periodOperand,
                key => ctx.SymbolResolver.GetSymbol(key)) as TdPeriodSymbolType;
            if (periodType != null)
            {
                // Precision is taken from the Period's element type, so a TIMESTAMP(2) element
                // gives a bound ending in .99.
                maxBound = BuildNativeMaxBoundLiteralFromElementSymbolType(periodType.DateTime, periodOperand, useElementPrecision: true);
                return true;
            }
            maxBound = Sql.DateLiteral(Sql.Literal(MaxDateBoundValue));
            return false;
        }

        /// <summary>
        /// Builds an inline max-bound literal from the provided begin expression.
        /// </summary>
        /// <param name="beginExpr">The begin expression.</param>
        /// <param name="ctx">The transformer context.</param>
        /// <returns>A SQL expression representing the maximum bound literal to be used.</returns>
        public static SqlExpr BuildNativeMaxBoundLiteral(SqlExpr beginExpr, T12ToSnowReplacerContext ctx)
        {
            // The begin expression's own type is resolved; when it cannot be resolved the element
            // type is null and the expression's shape decides the literal.
            SqlSymbolType? elementSymbolType = TdTypeSolver.Instance
                .GetType(beginExpr, key => ctx.SymbolResolver.GetSymbol(key));
            // Element precision is ignored here, so any timestamp bound always carries six
            // fractional digits.
            return BuildNativeMaxBoundLiteralFromElementSymbolType(elementSymbolType, beginExpr, useElementPrecision: false);
        }

        /// <summary>
        /// Picks the Snowflake max-bound literal form from the resolved element symbol plus an operand fallback
        /// (<c>DATE</c> / <c>TIMESTAMP</c> / Snowflake family casts), which decides the emitted stamp type.
        /// </summary>
        private static SqlExpr BuildNativeMaxBoundLiteralFromElementSymbolType(
            SqlSymbolType? elementSymbolType,
            SqlExpr fallbackExpr,
            bool useElementPrecision)
        {
            var elementType = elementSymbolType?.Value;
            // The order of checks matters: DATE wins first, then an explicit TIMESTAMPTZ cast,
            // then LTZ or CURRENT_TIMESTAMP, and everything else falls to NTZ.
            if (elementType == SqlType.Date
                || (!elementType.HasValue && IsDateTypedArgument(fallbackExpr)))
            {
                return Sql.DateLiteral(Sql.Literal(MaxDateBoundValue));
            }

            // A TIMESTAMPTZ cast on the expression selects TZ even when the resolved type says
            // otherwise, because it is checked before LTZ and NTZ.
            if (elementType == SqlType.Timestamptz || IsTimestampTzExplicitCast(fallbackExpr))
            {
                return BuildTimestampTzMaxBoundLiteral(elementSymbolType, useElementPrecision);
            }

            // CURRENT_TIMESTAMP maps to the local-time-zone family, so the bound compares in the
            // same timestamp family as the begin value.
            if (elementType == SqlType.Timestamp_LTZ || IsCurrentTimestampArgument(fallbackExpr))
            {
                return BuildTimestampLtzMaxBoundLiteral(elementSymbolType, useElementPrecision);
            }

            return BuildTimestampNtzMaxBoundLiteral(elementSymbolType, useElementPrecision);
        }

        /// <summary>
        /// Builds the max-bound literal for a period element type: period constructors are inspected
        /// through their expression, any other period uses its declared element type.
        /// </summary>
        public static SqlExpr BuildNativeMaxBoundLiteral(SqlSymbolType elementType, SqlExpr periodExpression)
        {
            // Constructors such as PERIOD(begin, end) are typed from their arguments; declared
            // periods rely only on their element type.
            if (TdIntervalPeriodExpressionHelper.IsPeriodConstructorOrNativeConstruct(periodExpression))
            {
                return BuildNativeMaxBoundLiteralFromElementSymbolType(elementType, periodExpression, useElementPrecision: false);
            }

            return BuildNativeMaxBoundLiteralFromDeclaredElementType(elementType);
        }

        private static SqlExpr BuildNativeMaxBoundLiteralFromDeclaredElementType(SqlSymbolType elementType)
        {
            if (elementType.Value == SqlType.Date)
            {
                return Sql.DateLiteral(Sql.Literal(MaxDateBoundValue));
            }

            if (elementType.Value == SqlType.Timestamp_LTZ)
            {
                return BuildTimestampLtzMaxBoundLiteral(elementType, useElementPrecision: true);
            }

            // A declared "WITH TIME ZONE" also selects TZ; the extra WITHOUT check keeps "WITHOUT
            // TIME ZONE" from matching the WITH prefix.
            if (elementType.Value == SqlType.Timestamptz
                || (elementType is SqlTimestampSymbolType ts
                    && ts.WithWithoutTimezone is { } withoutOrWithTimeZone
                    && withoutOrWithTimeZone.StartsWith("WITH", StringComparison.OrdinalIgnoreCase)
                    && !withoutOrWithTimeZone.StartsWith("WITHOUT", StringComparison.OrdinalIgnoreCase)))
            {
                return BuildTimestampTzMaxBoundLiteral(elementType, useElementPrecision: true);
            }

            // NTZ branch.
            return BuildTimestampNtzMaxBoundLiteral(elementType, useElementPrecision: true);
        }

        /// <summary>
        /// Checks whether the begin expression is <c>CURRENT_TIMESTAMP</c>.
        /// </summary>
        /// <param name="beginExpr">the begin expression of the source period code.</param>
        /// <returns>True if the current expression is a CURRENT TIMESTAMP.</returns>
        private static bool IsCurrentTimestampArgument(SqlExpr beginExpr)
        {
            return NamingUtils
                .GetNonTopLevelObjectName(beginExpr)
                .Equals("CURRENT_TIMESTAMP", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsTimestampTzExplicitCast(SqlExpr beginExpr)
        {
            return beginExpr is SqlExplicitCast
            {
                DataType: SqlDateTimeType
                {
                    DateTime.Value: SqlType.Timestamptz
                }
            };
        }

        private static string BuildMaxTimestampBoundValue(SqlSymbolType? elementSymbolType, bool useElementPrecision)
        {
            // Precision is only applied when it is requested and the size declares one; otherwise
            // the six-digit default is used.
            if (useElementPrecision
                && elementSymbolType?.Size is { HasPrecision: true } size)
            {
                int precision = (int)size.Precision;
                // A precision of zero or less drops the fractional part entirely, giving
                // "9999-12-31 23:59:59" with no trailing dot.
                if (precision <= 0)
                {
                    return MaxTimestampSecondsBoundValue;
                }
                // The bound carries as many nines as the precision, for example precision 3 gives
                // "9999-12-31 23:59:59.999".
                return $"{MaxTimestampSecondsBoundValue}.{new string('9', precision)}";
            }

            return MaxTimestampBoundValue;
        }

        private static SqlExpr BuildTimestampNtzMaxBoundLiteral(
            SqlSymbolType? elementSymbolType,
            bool useElementPrecision)
        {
            return Sql.ExplicitCast(
                Sql.LiteralExpr(Sql.Literal(BuildMaxTimestampBoundValue(elementSymbolType, useElementPrecision))),
                Sql.DateTimeType(Sql.TimestampNTZ())
            );
        }

        private static SqlExpr BuildTimestampLtzMaxBoundLiteral(
            SqlSymbolType? elementSymbolType,
            bool useElementPrecision)
        {
            return Sql.ExplicitCast(
                Sql.LiteralExpr(Sql.Literal(BuildMaxTimestampBoundValue(elementSymbolType, useElementPrecision))),
                Sql.DateTimeType(Sql.TimestampLTZ())
            );
        }

        private static SqlExpr BuildTimestampTzMaxBoundLiteral(
            SqlSymbolType? elementSymbolType,
            bool useElementPrecision)
        {
            return Sql.ExplicitCast(
                // The `+00:00` suffix pins the literal to UTC.
                Sql.LiteralExpr(Sql.Literal(BuildMaxTimestampBoundValue(elementSymbolType, useElementPrecision) + " +00:00")),
                Sql.DateTimeType(Sf.TimestampTZ())
            );
        }
    }
}
