/*
 * Translates Informatica date-part setting and TO_DATE calls into Snowflake SQL expression trees,
 * all built through SqlEmit.Instance. TO_DATE has four paths. With no format it becomes
 * TRY_TO_DATE. A null-identifier or empty format becomes a NULL cast to TIMESTAMP_NTZ. A
 * string-literal format either gets the short-year rewrite or is converted by FormatTransformer.
 * Any other format becomes runtime UPPER/REPLACE string rewriting. Cases that may not match the
 * source behaviour are marked through ctx.AddEwiToExpression, and the small static helpers at the
 * end build the REPLACE, REGEXP and DATEADD calls these paths share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using InfLiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
{
    public partial class InformaticaExpressionTranslator
    {
        /// <summary>
        /// Sets one part of a date by adding the gap between the wanted amount and the current
        /// part, giving DATEADD(part, amount - DATE_PART(part, value), value); for value
        /// 2024-03-15, part month and amount 7 this is DATEADD(month, 7 - 3, value), i.e.
        /// 2024-07-15. A string-literal part name is mapped through InformaticaDateFormatMappings,
        /// and any other part expression is passed through translated.
        /// </summary>
        private SqlExpr TranslateSetDatePartFunction(InfExprCall call, TranslationContext ctx)
        {
            // Any arity other than three yields null rather than a partial translation.
            if (call.Args.Count != 3)
            {
                return null;
            }

            var value = Translate(call.Args[0], ctx);
            var amount = Translate(call.Args[2], ctx);
            var decrementFunction = SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATEADD");
            var datePartFunction = SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATE_PART");

            SqlExpr datePart;
            if (call.Args[1] is InfExprLiteralExpr { Value.Kind: InfLiteralKind.String } dateStyleLiteral)
            {
                // Literal text still carries its surrounding single quotes, so they are stripped
                // before the dictionary lookup.
                var formatStyle = dateStyleLiteral.Value.Text.Trim('\'');
                if (InformaticaDateFormatMappings.TryGetValue(formatStyle, out var snowflakeFormat))
                {
                    datePart = SqlEmit.Instance.SingleNameExpr((SqlIdent)snowflakeFormat);
                }
                else
                {
                    // An unmapped literal is emitted as translated and returned early with a
                    // warning naming the style, so it never reaches the dynamic-part warning
                    // below.
                    datePart = Translate(call.Args[1], ctx);
                    var getFirstPartDate = SqlEmit.Instance.FunctionExpr(
                        datePartFunction,
                        SqlEmit.Instance.ArgumentList(
                            SqlEmit.Instance.Argument(datePart),
                            SqlEmit.Instance.Argument(value)));

                    var incrementExpression = SqlEmit.Instance.Minus(amount, getFirstPartDate);
                    var functionExpression = SqlEmit.Instance.FunctionExpr(
                        decrementFunction,
                        SqlEmit.Instance.ArgumentList(
                            SqlEmit.Instance.Argument(datePart),
                            SqlEmit.Instance.Argument(incrementExpression),
                            SqlEmit.Instance.Argument(value)));

                    return ctx.AddEwiToExpression(functionExpression, IssueName.ToDateFormatNotSupported, [formatStyle]);
                }
            }
            else
            {
                datePart = Translate(call.Args[1], ctx);
            }


            var getFirstPart = SqlEmit.Instance.FunctionExpr(
                datePartFunction,
                SqlEmit.Instance.ArgumentList(
                    SqlEmit.Instance.Argument(datePart),
                    SqlEmit.Instance.Argument(value)));
            var increment = SqlEmit.Instance.Minus(amount, getFirstPart);
            var functionExpr = SqlEmit.Instance.FunctionExpr(
                decrementFunction,
                SqlEmit.Instance.ArgumentList(
                    SqlEmit.Instance.Argument(datePart),
                    SqlEmit.Instance.Argument(increment),
                    SqlEmit.Instance.Argument(value)));

            // A string literal reaching this point was found in the mapping, so only non-literal
            // part expressions are flagged as dynamic.
            return call.Args[1] is not InfExprLiteralExpr { Value.Kind: InfLiteralKind.String }
                ? ctx.AddEwiToExpression(functionExpr, IssueName.DynamicDatePartDateAdd)
                : functionExpr;
        }

        /// <summary>
        /// Chooses between TRY_TO_DATE and TRY_TO_TIMESTAMP. With no arguments it returns null, and
        /// with one it delegates to the formatless path. A second argument picks among the null,
        /// literal and runtime-format branches below, and any arguments past the second are not
        /// read.
        /// </summary>
        private SqlExpr TranslateToDateFunction(InfExprCall call, TranslationContext ctx)
        {
            if (call.Args.Count < 1)
            {
                return null;
            }

            if (call.Args.Count == 1)
            {
                return TranslateToDateFunctionWithoutFormat(call, ctx);
            }

            var function = SqlEmit.Instance.SingleNameExpr((SqlIdent)"TRY_TO_DATE");
            var value = Translate(call.Args[0], ctx);
            var arguments = new List<SqlArgument>
            {
                SqlEmit.Instance.Argument(value)
            };

            var formatArgument = call.Args[1];

            // A format written as the null identifier makes the whole result a typed NULL; the
            // translated value is discarded.
            if (IsNullFormatArgument(formatArgument))
            {
                return CreateNullTimestampNtz();
            }

            // Constant format: split into static-literal EWI path vs dynamic-expression path.
            if (formatArgument is InfExprLiteralExpr formatLiteral)
            {
                // Numeric or other non-string literals cannot be transformed at translation time,
                // so they take the same runtime-rewrite route as dynamic expressions.
                if (formatLiteral.Value.Kind is not InfLiteralKind.String)
                {
                    var dynamicFormat = BuildRuntimeToDateFormat(Translate(formatArgument, ctx));
                    return ctx.AddEwiToExpression(
                        Call("TRY_TO_TIMESTAMP", value, dynamicFormat),
                        IssueName.ToDateWithNonStringLiteralFormat);
                }

                var format = GetFormatLiteralText(formatLiteral);
                // An empty format such as '' yields the same typed NULL as a null format.
                if (format.Length == 0)
                {
                    return CreateNullTimestampNtz();
                }

                // Short-year formats (Y, YMMDD, YDDD, YYDDD) are rebuilt from regex groups instead
                // of passing through the format transformer; null means the format is not one of
                // them.
                var shortYearDate = BuildShortYearDate(value, format);
                if (shortYearDate != null)
                {
                    return shortYearDate;
                }

                var formatProvider = new InformaticaToDateFormatInformationProvider();

                // Both checks read the original Informatica format, so they must run on format,
                // not on transformedFormat.
                var hasUnsupportedElements = FormatTransformer.HasUnsupportedFormatElements(format, formatProvider);
                var usesRrFormat = RRFormatRegex.IsMatch(format);

                var transformedFormat = FormatTransformer.TransformFormat(format, formatProvider, false);

                // Any time element upgrades the call to TRY_TO_TIMESTAMP so the time portion is
                // parsed instead of rejected.
                if (formatProvider.HasTimeFormatElements(format))
                {
                    function = SqlEmit.Instance.SingleNameExpr((SqlIdent)"TRY_TO_TIMESTAMP");
                }

                // The transformed text is wrapped in quotes because BuildStringLiteralExpr takes
                // the literal as it appears in SQL, quotes included.
                var transformedFormatExpr = BuildStringLiteralExpr($"'{transformedFormat}'");
                arguments.Add(SqlEmit.Instance.Argument(transformedFormatExpr));

                var functionExpression = SqlEmit.Instance.FunctionExpr(function, SqlEmit.Instance.ArgumentList(arguments.ToArray()));

                // At most one warning is attached: unsupported elements take precedence over the
                // RR notice.
                if (hasUnsupportedElements)
                {
                    return ctx.AddEwiToExpression(functionExpression, IssueName.ToDateFormatContainsUnsupportedElements, [format]);
                }
                if (usesRrFormat)
                {
                    return ctx.AddEwiToExpression(functionExpression, IssueName.RrElementNotSupported);
                }

                return functionExpression;
            }

            // Dynamic format expression: TO_DATE(col, expr) — emit TRY_TO_TIMESTAMP(value, expr).
            var runtimeFormat = BuildRuntimeToDateFormat(Translate(formatArgument, ctx));
            var dynamicFunctionExpression = Call("TRY_TO_TIMESTAMP", value, runtimeFormat);
            return ctx.AddEwiToExpression(dynamicFunctionExpression, IssueName.ToDateWithNonStringLiteralFormat);
        }

        /// <summary>
        /// Builds a nested chain of REPLACE calls over UPPER(format), so the translation happens
        /// when the query runs. Direct mappings are applied first, then fix-ups undo combinations
        /// that earlier steps produce. For example, MS to FF3 turns MMSS into MFF3S, which the next
        /// step restores to MMSS, so the order of these calls matters.
        /// </summary>
        private static SqlExpr BuildRuntimeToDateFormat(SqlExpr format)
        {
            var snowflakeFormat = Call("UPPER", format);
            foreach (var (informaticaFormat, snowflakeFormatToken) in ToDateFormatProvider.DirectFormatMappings)
            {
                snowflakeFormat = Replace(snowflakeFormat, informaticaFormat, snowflakeFormatToken);
            }

            snowflakeFormat = Replace(snowflakeFormat, "HH1224", "HH24");
            snowflakeFormat = Replace(snowflakeFormat, "HH1212", "HH12");
            snowflakeFormat = Replace(snowflakeFormat, "MS", "FF3");
            snowflakeFormat = Replace(snowflakeFormat, "MFF3S", "MMSS");
            return Replace(snowflakeFormat, "US", "FF6");
        }

        /// <summary>
        /// Emits REPLACE(text, 'from', 'to'), with both tokens inserted between quotes exactly as
        /// given.
        /// </summary>
        private static SqlExpr Replace(SqlExpr text, string from, string to)
        {
            return Call("REPLACE", text, BuildStringLiteralExpr($"'{from}'"), BuildStringLiteralExpr($"'{to}'"));
        }

        /// <summary>
        /// True only for a to_date call that has no format or has a non-empty string-literal format
        /// without time elements. A null-identifier, dynamic, non-string or empty format gives
        /// false, as does any expression that is not a call named to_date (case-insensitive).
        /// </summary>
        private static bool IsDateOnlyToDate(InfExprExpression expr)
        {
            if (expr is not InfExprCall call)
            {
                return false;
            }

            if (!call.FunctionName.Text.Equals("to_date", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (call.Args.Count < 2)
            {
                return true;
            }

            if (IsNullFormatArgument(call.Args[1]))
            {
                return false;
            }

            if (call.Args[1] is not InfExprLiteralExpr formatLiteral || formatLiteral.Value.Kind is not InfLiteralKind.String)
            {
                return false;
            }

            var format = GetFormatLiteralText(formatLiteral);
            return format.Length > 0 && !ToDateFormatProvider.HasTimeFormatElements(format);
        }

        private static string GetFormatLiteralText(InfExprLiteralExpr literal)
        {
            // Literal text keeps its enclosing quotes, so 'MM/DD/YYYY' becomes MM/DD/YYYY.
            return literal.Value.Text.Trim('\'');
        }

        private static bool IsNullFormatArgument(InfExprExpression formatArgument)
        {
            // Only a bare identifier matching InformaticaNullIdentifier, compared
            // case-insensitively, counts; a quoted string with that text does not.
            return formatArgument is InfExprIdAccess formatIdAccess
                && formatIdAccess.Id.Text.Equals(InformaticaNullIdentifier, StringComparison.OrdinalIgnoreCase);
        }

        private static SqlExpr CreateNullTimestampNtz()
        {
            var emit = SqlEmit.Instance;
            // Produces CAST(NULL AS TIMESTAMP_NTZ), giving the null result a definite timestamp
            // type.
            return CastToTimestampNtz(emit.LiteralExpr(emit.Literal(InformaticaNullIdentifier, LiteralKind.Null)));
        }

        private static SqlExpr CastToTimestampNtz(SqlExpr value)
        {
            var emit = SqlEmit.Instance;
            return emit.CastSpecification(
                emit.CastOperand(value),
                emit.CastTargetType(emit.DateTimeType(emit.TimestampNTZ())));
        }

        /// <summary>
        /// The single-argument form always carries the ToDateWithoutFormat warning, since no format
        /// is available to check or convert.
        /// </summary>
        private SqlExpr TranslateToDateFunctionWithoutFormat(InfExprCall call, TranslationContext ctx)
        {
            var function = SqlEmit.Instance.SingleNameExpr((SqlIdent)"TRY_TO_DATE");
            var value = Translate(call.Args[0], ctx);
            var functionExpression = SqlEmit.Instance.FunctionExpr(function, SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(value)));

            return ctx.AddEwiToExpression(functionExpression, IssueName.ToDateWithoutFormat);
        }

        /// <summary>
        /// Rebuilds short-year inputs from regex captures relative to the current date; other
        /// formats return null. For current year 2024, currentCentury evaluates to TRUNC(2024, -1)
        /// = 2020 and currentDecade to TRUNC(2024, -2) = 2000. With format Y and value '7' the
        /// result is DATE_FROM_PARTS(2027, current month, 1). With YMMDD and '40315' the captures
        /// are 4, 03 and 15, concatenated into '2024-03-15' for TRY_TO_DATE.
        /// </summary>
        private static SqlExpr BuildShortYearDate(SqlExpr value, string format)
        {
            const string shortYearYPattern = "'^[[:space:]]*([0-9])[[:space:]]*$'";
            const string shortYearYmmddPattern = "'^[[:space:]]*([0-9])[[:space:]]*([0-9]{2}|[0-9][[:space:]])[[:space:]]*([0-9]{1,2})[[:space:]]*$'";
            const string shortYearYdddPattern = "'^[[:space:]]*([0-9])[[:space:]]*([0-9]{1,3})[[:space:]]*$'";
            const string shortYearYyddPattern = "'^[[:space:]]*([0-9]{2}|[0-9][[:space:]])[[:space:]]*([0-9]{1,3})[[:space:]]*$'";

            var currentYear = Call("YEAR", Call("CURRENT_DATE"));
            var currentCentury = Call("TRUNC", currentYear, NumberLiteral("-1"));
            var currentDecade = Call("TRUNC", currentYear, NumberLiteral("-2"));

            // Matching is case-insensitive, so 'yddd' behaves like 'YDDD'.
            return format.ToUpperInvariant() switch
            {
                "Y" =>
                    Call("DATE_FROM_PARTS",
                        SqlEmit.Instance.Plus(currentCentury, ToNumber(RegexGroup(value, shortYearYPattern, "1"))),
                        Call("MONTH", Call("CURRENT_DATE")),
                        NumberLiteral("1")),
                "YMMDD" =>
                    Call("TRY_TO_DATE", new[]
                    {
                        SqlEmit.Instance.Plus(currentCentury, ToNumber(RegexGroup(value, shortYearYmmddPattern, "1"))),
                        BuildStringLiteralExpr("'-'"),
                        DigitsOnly(RegexGroup(value, shortYearYmmddPattern, "2")),
                        BuildStringLiteralExpr("'-'"),
                        RegexGroup(value, shortYearYmmddPattern, "3")
                    }.Aggregate((left, right) => SqlEmit.Instance.Concatenation(left, right)),
                        BuildStringLiteralExpr("'YYYY-MM-DD'")),
                "YDDD" =>
                    BuildDayOfYearDate(
                        SqlEmit.Instance.Plus(currentCentury, ToNumber(RegexGroup(value, shortYearYdddPattern, "1"))),
                        ToNumber(RegexGroup(value, shortYearYdddPattern, "2"))),
                "YYDDD" =>
                    BuildDayOfYearDate(
                        SqlEmit.Instance.Plus(currentDecade, ToNumber(DigitsOnly(RegexGroup(value, shortYearYyddPattern, "1")))),
                        ToNumber(RegexGroup(value, shortYearYyddPattern, "2"))),
                _ => null,
            };
        }

        /// <summary>
        /// REGEXP_SUBSTR with position 1, occurrence 1 and the 'e' parameter returns only the
        /// requested capture group; input that does not match gives NULL, which then flows into the
        /// date built from it.
        /// </summary>
        private static SqlExpr RegexGroup(SqlExpr value, string pattern, string group)
        {
            return Call("REGEXP_SUBSTR", value, BuildStringLiteralExpr(pattern), NumberLiteral("1"), NumberLiteral("1"), BuildStringLiteralExpr("'e'"), NumberLiteral(group));
        }

        private static SqlExpr DigitsOnly(SqlExpr text)
        {
            // The pattern alternatives allow a digit followed by a space, such as '4 ', so spaces
            // are stripped before the value is used as a number or month.
            return Call("REGEXP_REPLACE", text, BuildStringLiteralExpr("'[^0-9]'"), BuildStringLiteralExpr("''"));
        }

        private static SqlExpr ToNumber(SqlExpr text)
        {
            return Call("TO_NUMBER", text);
        }

        /// <summary>
        /// Returns year-01-01 plus (dayOfYear - 1) days when the day lies between 1 and DAYOFYEAR
        /// of December 31 (365, or 366 in leap years), else NULL. For example, day 366 of 2023
        /// gives NULL, while in 2024 it gives December 31.
        /// </summary>
        private static SqlExpr BuildDayOfYearDate(SqlExpr year, SqlExpr dayOfYear)
        {
            var daysInYear = Call(Miberia.Snow.SnowflakeFunctionNames.DayOfYear, Call(Miberia.Snow.SnowflakeFunctionNames.DateFromParts, year, NumberLiteral("12"), NumberLiteral("31")));
            var isValidDayOfYear = SqlEmit.Instance.BetweenPredicate(
                dayOfYear,
                SqlEmit.Instance.BetweenPredicatePart2(NumberLiteral("1"), daysInYear));
            var date = Call(
                Miberia.Snow.SnowflakeFunctionNames.Dateadd,
                SqlEmit.Instance.SingleNameExpr((SqlIdent)SnowflakeDatePartNames.Day),
                SqlEmit.Instance.Minus(dayOfYear, NumberLiteral("1")),
                Call(Miberia.Snow.SnowflakeFunctionNames.DateFromParts, year, NumberLiteral("1"), NumberLiteral("1")));
            var nullTimestampNtz = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(InformaticaNullIdentifier, LiteralKind.Null));
            return Call(Miberia.Snow.SnowflakeFunctionNames.Iff, isValidDayOfYear, date, nullTimestampNtz);
        }

        /// <summary>
        /// Generic function-call builder; params lets zero-argument calls such as CURRENT_DATE use
        /// the same path.
        /// </summary>
        private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
        {
            return SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)functionName),
                SqlEmit.Instance.ArgumentList(arguments.Select(argument => SqlEmit.Instance.Argument(argument)).ToArray()));
        }

        private static SqlExpr NumberLiteral(string text)
        {
            // The text is emitted verbatim as a numeric literal, so callers pass values like "-1"
            // already formatted.
            return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(text, LiteralKind.Number));
        }
    }
}
