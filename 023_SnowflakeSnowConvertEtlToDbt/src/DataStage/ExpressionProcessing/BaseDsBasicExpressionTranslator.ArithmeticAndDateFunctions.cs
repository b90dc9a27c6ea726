/*
 * Translates parsed DataStage BASIC expressions into Snowflake SQL trees: comparison and
 * arithmetic operators, string concatenation, null tests, and the date and time functions. Every
 * builder goes through the shared Sql emitter. RegisterDateTimeTranslators fills the `translators`
 * table with one handler per function name. Each handler first checks the argument count and,
 * where needed, a string-literal argument, and falls back to EmitUnsupportedCall on a mismatch.
 * Only after those checks does it translate the arguments recursively through Translate and build
 * the Snowflake function calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.Ds.DsBasicExpr.AST;
using Operator = Snowflake.Ds.DsBasicExpr.AST.Operator;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing
{
    public abstract partial class BaseDsBasicExpressionTranslator
    {
        /// <summary>
        /// One emitter instance is shared by all static and instance builders in this class, so
        /// helpers can build SQL nodes without any translator state.
        /// </summary>
        protected static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Maps a comparison kind to a builder for the matching SQL operator; any other kind yields
        /// null, so callers must check before invoking.
        /// </summary>
        private static Func<SqlExpr, SqlExpr, SqlExpr>? SqlComparison(ComparisonKind kind)
            => kind switch
            {
                ComparisonKind.Equal => (left, right) => Sql.Eql(left, right),
                ComparisonKind.NotEqual => (left, right) => Sql.NotEq(left, right),
                ComparisonKind.Less => (left, right) => Sql.Lt(left, right),
                ComparisonKind.Greater => (left, right) => Sql.Gt(left, right),
                ComparisonKind.LessOrEqual => (left, right) => Sql.LtEq(left, right),
                ComparisonKind.GreaterOrEqual => (left, right) => Sql.GtEq(left, right),
                _ => null
            };

        /// <summary>
        /// Matches only a call named MANTISSAFROMDECIMAL, in any letter case, with exactly one
        /// argument; on a match it hands back that argument's expression, otherwise null and false.
        /// </summary>
        private static bool TryGetUnaryMantissaArgument(DsBasicExprExpression expr, [NotNullWhen(true)] out DsBasicExprExpression? argument)
        {
            if (expr is DsBasicExprCall call
                && call.Args.Count == 1
                && call.FunctionName.Text.Equals("MANTISSAFROMDECIMAL", StringComparison.OrdinalIgnoreCase))
            {
                argument = call.Args[0];
                return true;
            }

            argument = null;
            return false;
        }

        private static bool IsZeroLiteral(DsBasicExprExpression expr)
        {
            // Only integer, real and scientific literals qualify; any other node or literal kind
            // is never treated as zero.
            if (expr is not DsBasicExprLiteralExpr { Value: { Kind: Snowflake.Ds.DsBasicExpr.AST.LiteralKind.Integer or Snowflake.Ds.DsBasicExpr.AST.LiteralKind.RealNumber or Snowflake.Ds.DsBasicExpr.AST.LiteralKind.ScientificNumber } literal })
            {
                return false;
            }

            // Parses with the invariant culture so the decimal separator does not depend on the
            // machine, e.g. "0.00" and "-0" both give 0m and return true; text that fails to parse
            // returns false.
            return decimal.TryParse(literal.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) && value == 0m;
        }

        private SqlExpr TranslateArithmetic(
            SqlExpr leftTranslated, Operator op, SqlExpr rightTranslated,
            DsxBasicExpressionTranslationContext ctx)
        {
            // Only the four basic operators have a SQL form here; any other operator is reported
            // through Unsupported with its enum name.
            return op switch
            {
                Operator.Plus => Sql.Plus(leftTranslated, rightTranslated),
                Operator.Minus => Sql.Minus(leftTranslated, rightTranslated),
                Operator.Multiply => Sql.Mult(leftTranslated, rightTranslated),
                Operator.Divide => Sql.Div(leftTranslated, rightTranslated),
                _ => Unsupported(ctx, op.ToString())
            };
        }
        /// <summary>
        /// Takes both the source nodes and their translations because type resolution needs the
        /// original DataStage expression while the output is built from the SQL one.
        /// </summary>
        private SqlExpr TranslateConcatenation(
            DsBasicExprExpression left, DsBasicExprExpression right,
            SqlExpr leftTranslated, SqlExpr rightTranslated,
            DsxBasicExpressionTranslationContext ctx)
        {
            // A side whose resolved type is not a string is wrapped in TO_CHAR, e.g. 1 joined with
            // 'a' becomes TO_CHAR(1) concatenated with 'a'; string sides pass through unchanged.
            if (!ctx.ResolvedTypeIsString(left))
            {
                leftTranslated = WrapInToChar(leftTranslated);
            }
            if (!ctx.ResolvedTypeIsString(right))
            {
                rightTranslated = WrapInToChar(rightTranslated);
            }
            return Sql.Concatenation(leftTranslated, rightTranslated);
        }

        private static SqlExpr WrapInToChar(SqlExpr expr) =>
            Sql.FunctionExpr(Sql.SingleNameExpr("TO_CHAR"), Sql.ArgumentList(Sql.Argument(expr)));

        /// <summary>
        /// Treats both the `!` binary operator and the OR keyword as an OR expression; every other
        /// node returns false.
        /// </summary>
        private bool IsOrExpression(DsBasicExprExpression expr) => expr switch
        {
            DsBasicExprBinaryExpr { Operator.Kind: Operator.Exclamation } => true,
            DsBasicExprKeywordBinaryExpr { Operator.Kind: Snowflake.Ds.DsBasicExpr.AST.Keyword.Or } => true,
            _ => false
        };

        private SqlExpr TranslateNullPredicate(DsBasicExprNullPredicate predicate, DsxBasicExpressionTranslationContext ctx)
        {
            var innerSql = Translate(predicate.Expr, ctx);

            // When the source carried a NOT token, the NOT keyword is inserted into the predicate;
            // otherwise the same predicate node is built without it.
            return predicate.Not.HasValue
                ? Sql.NullPredicate(innerSql, Sql.NullPredicateIsNotNull(Sql.NotKeyword()))
                : Sql.NullPredicate(innerSql, Sql.NullPredicateIsNotNull(null));
        }

        /// <summary>
        /// Keys are upper-case DataStage function names; assigning by index means a later
        /// registration of the same key replaces an earlier one. DAYSSINCEFROMDATE and
        /// DAYSSINCEFROMDATE2 share one handler.
        /// </summary>
        private void RegisterDateTimeTranslators()
        {
            translators["CURRENTDATE"] = TranslateRename("CURRENT_DATE");
            translators["CURRENTTIME"] = TranslateRename("CURRENT_TIME");
            translators["CURRENTTIMESTAMP"] = TranslateCurrentTimestamp;
            translators["CURRENTTIMESTAMPMS"] = TranslateCurrentTimestampMs;
            translators["MONTHFROMDATE"] = TranslateRename("MONTH");
            translators["YEARFROMDATE"] = TranslateRename("YEAR");
            translators["MONTHDAYFROMDATE"] = TranslateRename("DAY");
            translators["WEEKDAYFROMDATE"] = TranslateWeekdayFromDate;
            translators["YEARWEEKFROMDATE"] = TranslateRename("WEEKISO");
            translators["DAYSINMONTH"] = TranslateDaysInMonth;
            translators["JULIANDAYFROMDATE"] = TranslateJulianDayFromDate;
            translators["DATEFROMJULIANDAY"] = TranslateDateFromJulianDay;
            // The offset handlers take one argument per listed date part after the base value, so
            // the components forms expect four and seven arguments.
            translators["DATEOFFSETBYDAYS"] = TranslateDateAddOffset("day");
            translators["TIMESTAMPOFFSETBYSECONDS"] = TranslateDateAddOffset("second");
            translators["DATEOFFSETBYCOMPONENTS"] = TranslateDateAddOffset("year", "month", "day");
            translators["TIMESTAMPOFFSETBYCOMPONENTS"] = TranslateDateAddOffset("year", "month", "day", "hour", "minute", "second");
            translators["DATEFROMDAYSSINCE"] = TranslateDateFromDaysSince;
            translators["DAYSSINCEFROMDATE"] = TranslateDaysSinceFromDate;
            translators["DAYSSINCEFROMDATE2"] = TranslateDaysSinceFromDate;
            translators["DATEFROMCOMPONENTS"] = TranslateRename("DATE_FROM_PARTS");
            translators["NEXTWEEKDAYFROMDATE"] = TranslateNextWeekdayFromDate;
            translators["STRINGTODATE"] = TranslateStringToDate;
            translators["DATETOSTRING"] = TranslateDateToString;
            translators["STRINGTOTIMESTAMP"] = TranslateStringToTimestamp;
            translators["TIMESTAMPTOSTRING"] = TranslateTimestampToString;
            translators["STRINGTOTIME"] = TranslateStringToTime;
            translators["TIMETOSTRING"] = TranslateTimeToString;
            translators["TIMESTAMPTODATE"] = TranslateTimestampToDate;
            translators["DECIMALTODATE"] = TranslateDecimalToDate;
            translators["DECIMALTOTIMESTAMP"] = TranslateDecimalToTimestamp;
            translators["TIMETODECIMAL"] = TranslateTimeToDecimal;
            translators["DATE"] = TranslateBasicDate;
            translators["TIME"] = TranslateBasicTime;
        }

        /// <summary>
        /// Takes no arguments; the no-timezone current timestamp is truncated to whole seconds,
        /// while TranslateCurrentTimestampMs returns it without truncation.
        /// </summary>
        private SqlExpr TranslateCurrentTimestamp(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 0)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            var ntzTimestamp = BuildCurrentTimestampNtz();

            return BuildDateTrunc("second", ntzTimestamp);
        }

        private SqlExpr TranslateCurrentTimestampMs(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 0)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            return BuildCurrentTimestampNtz();
        }

        private SqlExpr TranslateWeekdayFromDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count is not (1 or 2))
            {
                return EmitUnsupportedCall(call, ctx);
            }

            // With no second argument the start day is 7. A weekday-name string literal can
            // replace it; a non-literal or an unrecognised name makes the call unsupported.
            var weekdayStart = 7;
            if (call.Args.Count == 2)
            {
                var weekdayText = TryReadStringLiteralValue(call.Args[1]);
                if (weekdayText is null || !Constants.DsWeekdayNames.TryGetIsoDayNumber(weekdayText, out weekdayStart))
                {
                    return EmitUnsupportedCall(call, ctx);
                }
            }

            var timestamp = Translate(call.Args[0], ctx);
            var dayOfWeek = Sql.FunctionExpr(
                Sql.SingleNameExpr("DAYOFWEEKISO"),
                Sql.ArgumentList(Sql.Argument(timestamp)));
            // Computes MOD(DAYOFWEEKISO(x) - start + 7, 7). The +7 keeps the left operand
            // non-negative: with start 7, a Monday (1) gives 1-7+7 = 1, and a Sunday (7) gives 7
            // mod 7 = 0.
            var normalized = Sql.Plus(
                Sql.Minus(dayOfWeek, Sql.LiteralExpr(Sql.Literal((LiteralValue)weekdayStart))),
                Sql.LiteralExpr(Sql.Literal((LiteralValue)7)));

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("MOD"),
                Sql.ArgumentList(
                    Sql.Argument(normalized),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal((LiteralValue)7)))));
        }

        private SqlExpr TranslateDaysInMonth(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 1)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            // The day number of the month's last day is its length, e.g. a date in February 2024
            // gives LAST_DAY 2024-02-29 and DAY 29.
            var timestamp = Translate(call.Args[0], ctx);
            var lastDayOfMonth = Sql.FunctionExpr(
                Sql.SingleNameExpr("LAST_DAY"),
                Sql.ArgumentList(Sql.Argument(timestamp)));

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("DAY"),
                Sql.ArgumentList(Sql.Argument(lastDayOfMonth)));
        }

        private SqlExpr TranslateJulianDayFromDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 1)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            var date = Translate(call.Args[0], ctx);
            var epochDate = Sql.DateLiteral(Sql.Literal((LiteralValue)"1970-01-01"));
            // Counts days from 1970-01-01 to the date and adds 2440588, e.g. 1970-01-02 gives 1 +
            // 2440588 = 2440589; the sum is parenthesised so surrounding operators apply to the
            // whole value.
            var daysSinceEpoch = BuildDateDiff("day", epochDate, date);
            var julianOffset = Sql.Plus(daysSinceEpoch, Sql.LiteralExpr(Sql.Literal((LiteralValue)2440588)));

            return Sql.ParenthesizedExpr(new SqlExpr[] { julianOffset });
        }

        private SqlExpr TranslateDateFromJulianDay(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 1)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            var julianDay = Translate(call.Args[0], ctx);
            // Undoes the Julian translation by subtracting 2440588 and adding the remainder as
            // days to 1970-01-01, e.g. 2440589 gives 1 day and so 1970-01-02.
            var normalized = Sql.Minus(julianDay, Sql.LiteralExpr(Sql.Literal((LiteralValue)2440588)));
            var epochDate = Sql.DateLiteral(Sql.Literal((LiteralValue)"1970-01-01"));

            return BuildDateAdd("day", normalized, epochDate);
        }

        /// <summary>
        /// Returns a handler that closes over the date parts. It expects exactly one argument per
        /// part plus the base value, with the offsets in the same order as the parts.
        /// </summary>
        private Func<DsBasicExprCall, DsxBasicExpressionTranslationContext, SqlExpr> TranslateDateAddOffset(params string[] dateParts)
        {
            return (call, ctx) =>
            {
                if (call.Args.Count != dateParts.Length + 1)
                {
                    return EmitUnsupportedCall(call, ctx);
                }

                var result = Translate(call.Args[0], ctx);
                // Each part wraps the previous result, so the first part is applied innermost,
                // e.g. year, month, day become a day add around a month add around a year add on
                // the base.
                for (var i = 0; i < dateParts.Length; i++)
                {
                    var offset = Translate(call.Args[i + 1], ctx);
                    result = BuildDateAdd(dateParts[i], offset, result);
                }

                return result;
            };
        }

        private SqlExpr TranslateDateFromDaysSince(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 2)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            // Here the first argument is the day offset and the second the base date, the reverse
            // of TranslateDaysSinceFromDate's argument order.
            var offset = Translate(call.Args[0], ctx);
            var date = Translate(call.Args[1], ctx);

            return BuildDateAdd("day", offset, date);
        }

        private SqlExpr TranslateDaysSinceFromDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 2)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            var baseDate = Translate(call.Args[0], ctx);
            var targetDate = Translate(call.Args[1], ctx);

            // The target date is passed in the slot that TranslateJulianDayFromDate gives the
            // epoch, so the day count runs from the second call argument to the first.
            return BuildDateDiff("day", targetDate, baseDate);
        }

        private SqlExpr TranslateNextWeekdayFromDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 2)
            {
                return EmitUnsupportedCall(call, ctx);
            }

            // The weekday must be a string literal that maps to an abbreviation; the date argument
            // is translated only after this check succeeds.
            var weekdayText = TryReadStringLiteralValue(call.Args[1]);
            if (weekdayText is null
                || !Constants.DsWeekdayNames.TryGetNextDayAbbreviation(weekdayText, out var nextDayAbbrev))
            {
                return EmitUnsupportedCall(call, ctx);
            }

            var timestamp = Translate(call.Args[0], ctx);

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("NEXT_DAY"),
                Sql.ArgumentList(
                    Sql.Argument(timestamp),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal((LiteralValue)nextDayAbbrev)))));
        }

        /// <summary>
        /// Uses "%yyyy-%mm-%dd" as the DataStage format and TO_DATE as the Snowflake function; the
        /// shared helper does the parsing and the format handling.
        /// </summary>
        private SqlExpr TranslateStringToDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
            => TranslateParseWithFormat(call, ctx, "%yyyy-%mm-%dd", "TO_DATE");
    }
}
