/*
 * Translates DataStage BASIC date, time and string function calls into Snowflake SQL expression
 * trees. Most translators check the argument count and read an optional second-argument format
 * through TryReadFormat, which must be a string literal that DsDateFormatConverter accepts. They
 * then translate the value argument with Translate and wrap it in a Snowflake function such as
 * TO_CHAR, TO_DATE, TO_TIMESTAMP_NTZ or TO_TIME. A wrong argument count or an unusable format goes
 * to EmitUnsupportedCall. The no-argument Date and Time translators pick their output from the
 * target column's data type in the context.
 */
using System;
using Snowflake.Ds.DsBasicExpr.AST;
using Miberia.AnsiSql.AST;
#nullable enable

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing
{
    public abstract partial class BaseDsBasicExpressionTranslator
    {
        /// <summary>
        /// With one argument, the DataStage default format is converted and the date is rendered
        /// with TO_CHAR. With two arguments, the literal second argument replaces that default.
        /// </summary>
        private SqlExpr TranslateDateToString(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            return TranslateFormatWithFormat(call, ctx, "%yyyy-%mm-%dd");
        }

        private SqlExpr TranslateStringToTimestamp(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            return TranslateParseWithFormat(call, ctx, "%yyyy-%mm-%dd %hh:%nn:%ss", "TO_TIMESTAMP_NTZ");
        }

        private SqlExpr TranslateTimestampToString(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            return TranslateFormatWithFormat(call, ctx, "%yyyy-%mm-%dd %hh:%nn:%ss");
        }

        private SqlExpr TranslateStringToTime(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            return TranslateParseWithFormat(call, ctx, "%hh:%nn:%ss", "TO_TIME");
        }

        private SqlExpr TranslateTimeToString(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            return TranslateFormatWithFormat(call, ctx, "%hh:%nn:%ss");
        }

        /// <summary>
        /// Shared by the string-to-timestamp and string-to-time translators, and builds
        /// targetFunctionName(value, format). For example, StringToTime(x) with no format converts
        /// "%hh:%nn:%ss" in the Parse direction and emits TO_TIME(x, &lt;converted format&gt;).
        /// </summary>
        private SqlExpr TranslateParseWithFormat(
            DsBasicExprCall call,
            DsxBasicExpressionTranslationContext ctx,
            string defaultFormat,
            string targetFunctionName)
        {
            // Both no arguments and three or more arguments are rejected, because the output call
            // only has slots for a value and one format.
            if (call.Args.Count is not (1 or 2))
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var formatConversion = TryReadFormat(call, 1, defaultFormat, DsDateFormatDirection.Parse);
            // Null covers both a format argument that is not a string literal, such as a column
            // reference, and a literal the converter cannot map. The format must be known now
            // because it is emitted as a SQL literal.
            if (formatConversion == null)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            // The value is translated only after the format checks pass, so an unsupported call
            // never translates its first argument.
            var expression = Translate(call.Args[0], ctx);
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)targetFunctionName),
                Sql.ArgumentList(
                    Sql.Argument(expression),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(formatConversion.SnowflakeFormat)))
                )
            );
        }

        /// <summary>
        /// Same as TranslateParseWithFormat, but the conversion uses the Format direction and the
        /// output function is always TO_CHAR(value, format).
        /// </summary>
        private SqlExpr TranslateFormatWithFormat(
            DsBasicExprCall call,
            DsxBasicExpressionTranslationContext ctx,
            string defaultFormat)
        {
            if (call.Args.Count is not (1 or 2))
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var formatConversion = TryReadFormat(call, 1, defaultFormat, DsDateFormatDirection.Format);
            if (formatConversion == null)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var expression = Translate(call.Args[0], ctx);
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"TO_CHAR"),
                Sql.ArgumentList(
                    Sql.Argument(expression),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(formatConversion.SnowflakeFormat)))
                )
            );
        }

        private SqlExpr TranslateTimestampToDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            // No format argument is allowed here. The timestamp becomes a date through a plain
            // CAST(... AS DATE).
            if (call.Args.Count != 1)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var expression = Translate(call.Args[0], ctx);
            return Sql.CastSpecification(
                Sql.CastOperand(expression),
                Sql.CastTargetType(
                    Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(SqlTypeAlias.Date)
                    )
                )
            );
        }

        private SqlExpr TranslateDecimalToDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            return TranslateDecimalToTemporal(call, ctx, "%yyyy%mm%dd", "TO_DATE");
        }

        private SqlExpr TranslateDecimalToTimestamp(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            return TranslateDecimalToTemporal(call, ctx, "%yyyy%mm%dd%hh%nn%ss", "TO_TIMESTAMP_NTZ");
        }

        /// <summary>
        /// Builds target(TO_CHAR(CAST(value AS NUMBER)), format), where the format defaults to a
        /// digits-only pattern with no separators. For example, DecimalToDate(x) becomes
        /// TO_DATE(TO_CHAR(CAST(x AS NUMBER)), &lt;converted "%yyyy%mm%dd"&gt;).
        /// </summary>
        private SqlExpr TranslateDecimalToTemporal(
            DsBasicExprCall call,
            DsxBasicExpressionTranslationContext ctx,
            string defaultFormat,
            string targetFunctionName)
        {
            if (call.Args.Count is not (1 or 2))
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var formatConversion = TryReadFormat(call, 1, defaultFormat, DsDateFormatDirection.Parse);
            if (formatConversion == null)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var expression = Translate(call.Args[0], ctx);
            // In Snowflake, NUMBER with no precision has scale 0, so any fractional part is
            // removed before TO_CHAR renders the digits that the format then parses.
            var stringArg = Sql.CastSpecification(
                Sql.CastOperand(expression),
                Sql.CastTargetType(
                    Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(SqlTypeAlias.Number)
                    )
                )
            );
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)targetFunctionName),
                Sql.ArgumentList(
                    Sql.Argument(
                        Sql.FunctionExpr(
                            Sql.SingleNameExpr((SqlIdent)"TO_CHAR"),
                            Sql.ArgumentList(Sql.Argument(stringArg))
                        )
                    ),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(formatConversion.SnowflakeFormat)))
                )
            );
        }

        /// <summary>
        /// Renders the time as text with TO_CHAR and turns that text into a number. The default
        /// "%hh%nn%ss" has no separators, so for example a time of 01:02:03 yields 10203.
        /// </summary>
        private SqlExpr TranslateTimeToDecimal(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count is not (1 or 2))
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var formatConversion = TryReadFormat(call, 1, "%hh%nn%ss", DsDateFormatDirection.Format);
            if (formatConversion == null)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var expression = Translate(call.Args[0], ctx);
            var formattedTime = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"TO_CHAR"),
                Sql.ArgumentList(
                    Sql.Argument(expression),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(formatConversion.SnowflakeFormat)))
                )
            );
            // When the converted format reports a fractional-second scale, TO_DECIMAL with
            // precision 38 and that scale keeps the fraction. For example, scale 3 gives
            // TO_DECIMAL(TO_CHAR(t, fmt), 38, 3). Without a scale, TO_NUMBER is used.
            if (formatConversion.FractionalScale is int fractionalScale)
            {
                return Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"TO_DECIMAL"),
                    Sql.ArgumentList(
                        Sql.Argument(formattedTime),
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal(38))),
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal(fractionalScale)))
                    )
                );
            }
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"TO_NUMBER"),
                Sql.ArgumentList(Sql.Argument(formattedTime))
            );
        }

        /// <summary>
        /// Returns the converted format for the argument at argIndex, or for defaultFormat when the
        /// call has fewer arguments than that. It returns null when the argument is present but is
        /// not a string literal, or when the converter rejects the string. A default format that
        /// the converter rejects also returns null and makes the call unsupported.
        /// </summary>
        private DsDateFormatConversion? TryReadFormat(
            DsBasicExprCall call,
            int argIndex,
            string defaultFormat,
            DsDateFormatDirection direction)
        {
            string formatString;
            if (call.Args.Count > argIndex)
            {
                var argValue = TryReadStringLiteralValue(call.Args[argIndex]);
                if (argValue == null)
                {
                    return null;
                }
                formatString = argValue;
            }
            else
            {
                formatString = defaultFormat;
            }
            if (!DsDateFormatConverter.TryConvert(formatString, direction, out var conversion))
            {
                return null;
            }
            return conversion;
        }

        /// <summary>
        /// Handles Date() with no arguments. A temporal target gets CURRENT_DATE. A numeric target
        /// gets the whole-day count from the fixed epoch literal to CURRENT_DATE, so the epoch day
        /// itself is 0 and the following day is 1. A missing or other target type is unsupported.
        /// </summary>
        private SqlExpr TranslateBasicDate(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 0)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            return ClassifyTargetColumnType(ctx) switch
            {
                DsBasicTargetKind.Temporal => Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"CURRENT_DATE"),
                    argumentList: null
                ),
                DsBasicTargetKind.Numeric => BuildDateDiff(
                    "day",
                    Sql.DateLiteral(Sql.Literal("1967-12-31")),
                    Sql.FunctionExpr(
                        Sql.SingleNameExpr((SqlIdent)"CURRENT_DATE"),
                        argumentList: null
                    )
                ),
                _ => EmitUnsupportedCall(call, ctx),
            };
        }

        /// <summary>
        /// Handles Time() with no arguments. A temporal target gets CURRENT_TIME. A numeric target
        /// gets the seconds since midnight, computed as DATEDIFF of seconds from the day-truncated
        /// current timestamp to the current timestamp. For example, at 01:00:30 this gives 1*3600 +
        /// 30 = 3630.
        /// </summary>
        private SqlExpr TranslateBasicTime(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 0)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            return ClassifyTargetColumnType(ctx) switch
            {
                DsBasicTargetKind.Temporal => Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"CURRENT_TIME"),
                    argumentList: null
                ),
                DsBasicTargetKind.Numeric => BuildDateDiff(
                    "second",
                    BuildDateTrunc("day", BuildCurrentTimestampNtz()),
                    BuildCurrentTimestampNtz()
                ),
                _ => EmitUnsupportedCall(call, ctx),
            };
        }

        /// <summary>
        /// Classifies the target type by a case-insensitive prefix match. "DATE", "TIME" and
        /// "TIMESTAMP_NTZ" (which starts with TIME) are Temporal. "NUMBER(10,0)" and "FLOAT" are
        /// Numeric. A missing column, a null or empty type, and types such as "VARCHAR" or
        /// "INTEGER" are Unknown.
        /// </summary>
        private static DsBasicTargetKind ClassifyTargetColumnType(DsxBasicExpressionTranslationContext ctx)
        {
            var dataType = ctx.TargetColumn?.DataType;
            if (string.IsNullOrEmpty(dataType))
            {
                return DsBasicTargetKind.Unknown;
            }
            if (dataType.StartsWith("DATE", StringComparison.OrdinalIgnoreCase)
                || dataType.StartsWith("TIME", StringComparison.OrdinalIgnoreCase))
            {
                return DsBasicTargetKind.Temporal;
            }
            if (dataType.StartsWith("NUMBER", StringComparison.OrdinalIgnoreCase)
                || dataType.StartsWith("FLOAT", StringComparison.OrdinalIgnoreCase))
            {
                return DsBasicTargetKind.Numeric;
            }
            return DsBasicTargetKind.Unknown;
        }

        /// <summary>
        /// Emits datePart as a bare identifier, for example DATEADD(day, n, d), not as a quoted
        /// string.
        /// </summary>
        private static SqlExpr BuildDateAdd(string datePart, SqlExpr amount, SqlExpr date)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"DATEADD"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.SingleNameExpr((SqlIdent)datePart)),
                    Sql.Argument(amount),
                    Sql.Argument(date)
                )
            );
        }

        /// <summary>
        /// The date part is also emitted as a bare identifier here. The result counts the datePart
        /// boundaries from start to end.
        /// </summary>
        private static SqlExpr BuildDateDiff(string datePart, SqlExpr start, SqlExpr end)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"DATEDIFF"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.SingleNameExpr((SqlIdent)datePart)),
                    Sql.Argument(start),
                    Sql.Argument(end)
                )
            );
        }

        /// <summary>
        /// Unlike the DATEADD and DATEDIFF helpers, this one emits the date part as a string
        /// literal, for example DATE_TRUNC('day', expr).
        /// </summary>
        private static SqlExpr BuildDateTrunc(string datePart, SqlExpr expr)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"DATE_TRUNC"),
                Sql.ArgumentList(
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(datePart))),
                    Sql.Argument(expr)
                )
            );
        }

        /// <summary>
        /// Casts CURRENT_TIMESTAMP to TIMESTAMP_NTZ, written as a plain type name rather than a
        /// type-alias keyword. The day truncation and second difference in TranslateBasicTime
        /// therefore work on a timestamp without a time zone.
        /// </summary>
        private static SqlExpr BuildCurrentTimestampNtz()
        {
            var rawTimestamp = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"CURRENT_TIMESTAMP"),
                argumentList: null
            );
            return Sql.CastSpecification(
                Sql.CastOperand(rawTimestamp),
                Sql.CastTargetType(
                    Sql.UserDefinedType(Sql.SimpleName((SqlIdent)"TIMESTAMP_NTZ"))
                )
            );
        }

        /// <summary>
        /// Removes every whitespace character anywhere in the string, not just at the ends, because
        /// REGEXP_REPLACE replaces all matches of the POSIX space class. For example, " a b "
        /// becomes "ab".
        /// </summary>
        private SqlExpr TranslateStripWhiteSpace(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 1)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var expression = Translate(call.Args[0], ctx);
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"REGEXP_REPLACE"),
                Sql.ArgumentList(
                    Sql.Argument(expression),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal("[[:space:]]"))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(string.Empty)))
                )
            );
        }

        /// <summary>
        /// Appends the padding text repeated length times to the string. For example,
        /// PadString("ab", "0", 3) becomes 'ab' || REPEAT('0', 3), which is "ab000".
        /// </summary>
        private SqlExpr TranslatePadString(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 3)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var stringExpr = Translate(call.Args[0], ctx);
            var paddingExpr = Translate(call.Args[1], ctx);
            var lengthExpr = Translate(call.Args[2], ctx);
            var repeatCall = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"REPEAT"),
                Sql.ArgumentList(
                    Sql.Argument(paddingExpr),
                    Sql.Argument(lengthExpr)
                )
            );
            return Sql.Concatenation(stringExpr, repeatCall);
        }

        /// <summary>
        /// Repeats the first argument by the second argument's count. For example, Str("ab", 3)
        /// becomes REPEAT('ab', 3), which is "ababab".
        /// </summary>
        private SqlExpr TranslateStr(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 2)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var expression = Translate(call.Args[0], ctx);
            var repeatCount = Translate(call.Args[1], ctx);
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"REPEAT"),
                Sql.ArgumentList(
                    Sql.Argument(expression),
                    Sql.Argument(repeatCount)
                )
            );
        }

        /// <summary>
        /// Maps a numeric character code to a one-character string. For example, Char(65) becomes
        /// CHR(65), which is "A".
        /// </summary>
        private SqlExpr TranslateChar(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        {
            if (call.Args.Count != 1)
            {
                return EmitUnsupportedCall(call, ctx);
            }
            var expression = Translate(call.Args[0], ctx);
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"CHR"),
                Sql.ArgumentList(Sql.Argument(expression))
            );
        }
    }
}
