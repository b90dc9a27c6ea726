/*
 * Translates Informatica TRUNC, ROUND and DATE_DIFF calls into Snowflake SQL expression trees
 * built through SqlEmit. Date formats are looked up in mapping tables and emitted as DATE_TRUNC or
 * DATEDIFF. Single-argument TRUNC first classifies its argument's type from the translation
 * context, then picks either DATE_TRUNC('DAY', ...) or a renamed function call with an issue
 * marker. Numeric ROUND casts non-literal values to a fixed NUMERIC type. Formats that have no
 * mapping are kept as string literals and tagged through ctx.AddEwiToExpression. A null return
 * means the call is not handled here.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Common;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using InfLiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

public partial class InformaticaExpressionTranslator
{
    /// <summary>
    /// Only the first two arguments are read, so any argument after the format is ignored. With one
    /// argument the result depends on the argument's classification, and with none the method
    /// returns null.
    /// </summary>
    private SqlExpr TranslateTruncFunction(
        InfExprCall call,
        TranslationContext ctx
    )
    {
        // TRUNC(date_value, 'DAY') -> DATE_TRUNC('DAY', expr)
        // TRUNC(date_value) -> DATE_TRUNC('DAY', expr) (default)
        if (call.Args.Count < 2)
        {
            // Single-arg TRUNC dispatch on the shape of the argument.
            // Everything that is not handled falls through to null so
            // generic render handles it.
            if (call.Args.Count == 1)
            {
                var singleArg = call.Args[0];
                // A day-truncatable argument produces DATE_TRUNC('DAY', arg). The other recognised
                // kinds reuse the renamed numeric form and differ only in the issue attached to
                // it.
                switch (ClassifyTruncArgument(singleArg, ctx))
                {
                    case TruncArgumentKind.DayTruncatable:
                        return BuildDayDateTrunc(singleArg, ctx);
                    case TruncArgumentKind.TimeOnly:
                        return ctx.AddEwiToExpression(
                            BuildNumericTruncFallback(call, ctx),
                            IssueName.TruncDateNeedsMoreInformation
                        );
                    case TruncArgumentKind.StringTyped:
                        return ctx.AddEwiToExpression(
                            BuildNumericTruncFallback(call, ctx),
                            IssueName.TruncStringApproximated
                        );
                    // A NotDate argument is flagged only when it cannot be shown to be numeric. A
                    // known numeric argument breaks out of the switch and returns null, so it gets
                    // no marker.
                    case TruncArgumentKind.NotDate:
                        if (IsTypeIndeterminateTruncArgument(singleArg, ctx))
                        {
                            return ctx.AddEwiToExpression(
                                BuildNumericTruncFallback(call, ctx),
                                IssueName.TruncUnsupportedArgument
                            );
                        }
                        break;
                }
            }
            return null;
        }

        var formatArg = call.Args[1] as InfExprLiteralExpr;
        // The check is on the raw text, not the literal kind. For TRUNC(x, 2) the text does not
        // start with a quote, so the call returns null and is not treated as a date format.
        if (formatArg is null || !formatArg.Value.Text.StartsWith("'"))
        {
            return null; // Format argument must be a literal
        }

        // Trim removes every leading and trailing quote, so 'MM' becomes MM before it is looked up
        // in TruncDateFormatToSnowflakePart.
        var format = formatArg.Value.Text.Trim('\'');
        // The value is translated once, before the lookup, so the mapped branch and the unmapped
        // branch wrap the same translated expression.
        var innerExpr = Translate(call.Args[0], ctx);

        // Try date truncation first
        if (TruncDateFormatToSnowflakePart.TryGetValue(format, out var dateTruncFormat))
        {
            var dateFormatLiteral = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal(
                    $"'{dateTruncFormat}'",
                    LiteralKind.String
                )
            );
            var dateTruncFunc = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATE_TRUNC"),
                SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                {
                    SqlEmit.Instance.Argument(dateFormatLiteral),
                    SqlEmit.Instance.Argument(innerExpr)
                })
            );
            return dateTruncFunc;
        }

        // Fallback: keep the unmapped format as a string literal and flag it for review.
        var unmappedFormatLiteral = BuildStringLiteralExpr($"'{format}'");
        var fallbackFunc = SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATE_TRUNC"),
            SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
            {
                SqlEmit.Instance.Argument(unmappedFormatLiteral),
                SqlEmit.Instance.Argument(innerExpr)
            })
        );
        return ctx.AddEwiToExpression(
            fallbackFunc,
            IssueName.UnknownDateDiffFormat,
            $"TRUNC with format '{format}'"
        );
    }

    /// <summary>
    /// Checks run in a fixed order, and the first match wins. Plain identifiers are tested against
    /// the timestamp built-ins, then day-truncatable, date-typed and string-typed ports.
    /// Parenthesised expressions are unwrapped recursively. Any shape that matches nothing falls
    /// through to the string-typed test at the end.
    /// </summary>
    private static TruncArgumentKind ClassifyTruncArgument(
        InfExprExpression expression,
        TranslationContext ctx
    )
    {
        if (expression is InfExprIdAccess idAccess)
        {
            var portName = idAccess.Id.Text;
            if (TimestampTypedBuiltInVariables.Contains(portName))
            {
                return TruncArgumentKind.DayTruncatable;
            }
            if (ctx.IsDayTruncatablePort(portName))
            {
                return TruncArgumentKind.DayTruncatable;
            }
            if (ctx.IsDateTypedPort(portName))
            {
                return TruncArgumentKind.TimeOnly;
            }
            if (ctx.IsStringTypedPort(portName))
            {
                return TruncArgumentKind.StringTyped;
            }
        }
        else if (expression is InfExprVarRefAccess varRefAccess)
        {
            var variableName = varRefAccess.VarRef.Text;
            // Built-in variables return here without consulting the context's variable lookups.
            // The prefix is stripped first because the membership test uses the bare name.
            if (InfPcNameUtilities.IsBuiltInVariable(variableName))
            {
                // Built-in variables are classified only by the timestamp-typed set.
                return TimestampTypedBuiltInVariables.Contains(InfPcNameUtilities.StripVariablePrefix(variableName))
                    ? TruncArgumentKind.DayTruncatable
                    : TruncArgumentKind.NotDate;
            }
            if (ctx.IsDayTruncatableVariable(variableName))
            {
                return TruncArgumentKind.DayTruncatable;
            }
            if (ctx.IsDateTypedVariable(variableName))
            {
                return TruncArgumentKind.TimeOnly;
            }
            if (ctx.IsStringTypedVariable(variableName))
            {
                return TruncArgumentKind.StringTyped;
            }
        }
        else if (expression is InfExprCall innerCall)
        {
            // Only calls whose name is in DateProducingFunctions count as day-truncatable. Any
            // other call falls through to the final string-typed test.
            if (DateProducingFunctions.Contains(innerCall.FunctionName.Text))
            {
                return TruncArgumentKind.DayTruncatable;
            }
        }
        else if (expression is InfExprNestedExpr nested)
        {
            return ClassifyTruncArgument(nested.Expr, ctx);
        }

        // This is the shared fallback for identifiers that matched no port or variable lookup and
        // for any unhandled expression shape.
        return IsStringTypedExpression(expression, ctx)
            ? TruncArgumentKind.StringTyped
            : TruncArgumentKind.NotDate;
    }

    /// <summary>
    /// An argument is indeterminate exactly when IsKnownNumericExpression cannot prove it numeric.
    /// This gates the TruncUnsupportedArgument marker for NotDate arguments.
    /// </summary>
    private static bool IsTypeIndeterminateTruncArgument(
        InfExprExpression expression,
        TranslationContext ctx
    )
    {
        return !IsKnownNumericExpression(expression, ctx);
    }

    /// <summary>
    /// Translates the argument itself, so callers pass the untranslated Informatica expression.
    /// </summary>
    private SqlExpr BuildDayDateTrunc(
        InfExprExpression argument,
        TranslationContext ctx
    )
    {
        // DATE_TRUNC('DAY', expr)
        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATE_TRUNC"),
            SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
            {
                SqlEmit.Instance.Argument(BuildStringLiteralExpr("'DAY'")),
                SqlEmit.Instance.Argument(Translate(argument, ctx))
            })
        );
    }

    /// <summary>
    /// The SQL function name comes from the context's renaming entry for the call's own function
    /// name. Every argument is translated in its original order.
    /// </summary>
    private SqlExpr BuildNumericTruncFallback(
        InfExprCall call,
        TranslationContext ctx
    )
    {
        // Renamed function over the translated arguments, without the
        // half-away-from-zero cast.
        ctx.TryGetRenaming(call.FunctionName.Text, out var substitution);
        var functionName = SqlEmit.Instance.SingleNameExpr((SqlIdent)substitution!);
        var arguments = call.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();
        return SqlEmit.Instance.FunctionExpr(
            functionName,
            SqlEmit.Instance.ArgumentList(arguments)
        );
    }

    /// <summary>
    /// A string literal in the second position marks the date form. A numeric literal, a
    /// non-literal second argument, or a single argument all take the numeric path.
    /// </summary>
    private SqlExpr TranslateRoundFunction(
        InfExprCall call,
        TranslationContext ctx
    )
    {
        // ROUND(date_value, 'format') -> DATE_TRUNC(mapped_format, expr)
        // ROUND(numeric_value, n) -> ROUND(expr, n) (single precision expression)
        if (call.Args.Count >= 2)
        {
            var formatArg = call.Args[1] as InfExprLiteralExpr;
            if (formatArg is not null && formatArg.Value.Kind == InfLiteralKind.String)
            {
                // Second literal-string argument after the value argument is Informaticas
                // date-format rounding pattern. Numeric precision literals (`ROUND(value,
                // 2)`) also flow through InfExprLiteralExpr but are not string literals,
                // so the kind check picks apart the two call shapes.
                return TranslateDateRoundFunction(call, ctx, formatArg);
            }
        }

        // Numeric ROUND.
        return TranslateNumericRoundFunction(call, ctx);
    }

    /// <summary>
    /// Reads call.Args[0] directly, so the call must have at least one argument.
    /// </summary>
    private SqlExpr TranslateNumericRoundFunction(
        InfExprCall call,
        TranslationContext ctx
    )
    {
        // Numeric ROUND: ROUND(value, n)
        var valueExpr = Translate(call.Args[0], ctx);
        // Literals, including negated ones, are left uncast. ROUND(2.5, 0) keeps its value as
        // written, while ROUND(col, 1) wraps col in parentheses and casts it to the NUMERIC type.
        if (!IsNumericLiteral(call.Args[0]))
        {
            valueExpr = SqlEmit.Instance.ExplicitCast(
                SqlEmit.Instance.ParenthesizedExpr(new SqlExpr[] { valueExpr }),
                BuildHalfAwayFromZeroCastType()
            );
        }

        var functionName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"ROUND");
        // Index 0 uses the possibly-cast value already built, and later arguments such as the
        // precision are translated unchanged.
        var arguments = call.Args.Select(
            (arg, index) => SqlEmit.Instance.Argument(index == 0 ? valueExpr : Translate(arg, ctx))
        ).ToArray();
        var roundExpr = SqlEmit.Instance.FunctionExpr(
            functionName,
            SqlEmit.Instance.ArgumentList(arguments)
        );

        // The marker is attached in every case, including when the value was a literal and no cast
        // was added.
        return ctx.AddEwiToExpression(
            roundExpr,
            IssueName.RoundHalfAwayFromZeroMissingCastArg
        );
    }

    /// <summary>
    /// Negation is unwrapped recursively, so -2.5 counts as numeric. String literals and every
    /// other expression shape return false.
    /// </summary>
    private static bool IsNumericLiteral(InfExprExpression expression) =>
        expression switch
        {
            InfExprLiteralExpr literal => literal.Value.Kind != InfLiteralKind.String,
            InfExprNegative negative => IsNumericLiteral(negative.Expr),
            _ => false
        };

    /// <summary>
    /// Builds NUMERIC with precision HalfAwayFromZeroCastPrecision and scale 10.
    /// </summary>
    private static SqlSimpleDataType BuildHalfAwayFromZeroCastType()
    {
        return SqlEmit.Instance.SimpleDataType(
            SqlEmit.Instance.TypeAliasKeyword(SqlTypeAlias.Numeric),
            SqlEmit.Instance.DataTypeSize(
                SqlEmit.Instance.LiteralPrecision(HalfAwayFromZeroCastPrecision),
                true,
                SqlEmit.Instance.LiteralPrecision(10)
            )
        );
    }

    /// <summary>
    /// Uses InformaticaDateFormatToSnowflakePart, not the TRUNC table, so the same format text can
    /// map differently here. Mapped formats still carry the RoundRaisingArgumentNull marker, with
    /// the format as the detail text.
    /// </summary>
    private SqlExpr TranslateDateRoundFunction(
        InfExprCall call,
        TranslationContext ctx,
        InfExprLiteralExpr literal
    )
    {
        var format = literal.Value.Text.Trim('\'');
        var innerExpr = Translate(call.Args[0], ctx);

        if (!InformaticaDateFormatToSnowflakePart.TryGetValue(format, out var datePart))
        {
            // This is the same fallback shape as TRUNC: the trimmed format is quoted again and
            // emitted as DATE_TRUNC's first argument with UnknownDateDiffFormat.
            var unmappedFormatLiteral = BuildStringLiteralExpr($"'{format}'");
            var unmappedFunc = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATE_TRUNC"),
                SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                {
                    SqlEmit.Instance.Argument(unmappedFormatLiteral),
                    SqlEmit.Instance.Argument(innerExpr)
                })
            );
            return ctx.AddEwiToExpression(
                unmappedFunc,
                IssueName.UnknownDateDiffFormat,
                $"ROUND with date format '{format}'"
            );
        }

        var datePartLiteral = SqlEmit.Instance.LiteralExpr(
            SqlEmit.Instance.Literal($"'{datePart}'", LiteralKind.String)
        );
        var dateTruncFunc = SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATE_TRUNC"),
            SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
            {
                SqlEmit.Instance.Argument(datePartLiteral),
                SqlEmit.Instance.Argument(innerExpr)
            })
        );
        return ctx.AddEwiToExpression(dateTruncFunc, IssueName.RoundRaisingArgumentNull, format);
    }

    /// <summary>
    /// Any other argument count returns null.
    /// </summary>
    private SqlExpr TranslateDateDiffFunction(
        InfExprCall call,
        TranslationContext ctx
    )
    {
        // DATE_DIFF(date1, date2, format_string) -> DATEDIFF(format_string, date2, date1)
        // Note: Arguments are reordered - Informatica has (date1, date2, format), Snowflake has (format, start, end)
        if (call.Args.Count != 3)
            return null;

        // In the output, Args[1] becomes DATEDIFF's second argument and Args[0] its third. For
        // example, DATE_DIFF(d1, d2, 'DD') becomes DATEDIFF(part, d2, d1).
        var startExpr = Translate(call.Args[0], ctx);
        var endExpr = Translate(call.Args[1], ctx);
        var formatArg = call.Args[2] as InfExprLiteralExpr;

        var functionName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"DATEDIFF");

        // Convert format to Snowflake part
        SqlExpr formatExpr;
        // The mapped branch only assigns formatExpr and continues to the shared construction at
        // the end. The unmapped branch and the non-literal branch each return their own tagged
        // call.
        if (formatArg is not null && formatArg.Value.Kind == InfLiteralKind.String)
        {
            var format = formatArg.Value.Text.Trim('\'');
            if (InformaticaDateFormatToSnowflakePart.TryGetValue(format, out var snowflakeFormat))
            {
                // A mapped part is emitted as a bare name, not a quoted string as in the
                // DATE_TRUNC paths.
                formatExpr = SqlEmit.Instance.SingleNameExpr((SqlIdent)snowflakeFormat);
            }
            else
            {
                // Fallback to literal if no mapping found, tagged for review.
                formatExpr = Translate(call.Args[2], ctx);
                var unmappedFormatFunc = SqlEmit.Instance.FunctionExpr(
                    functionName,
                    SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                    {
                        SqlEmit.Instance.Argument(formatExpr),
                        SqlEmit.Instance.Argument(endExpr),
                        SqlEmit.Instance.Argument(startExpr)
                    })
                );
                return ctx.AddEwiToExpression(
                    unmappedFormatFunc,
                    IssueName.UnknownDateDiffFormat,
                    $"DATE_DIFF with format '{format}'"
                );
            }
        }
        else
        {
            // Non-literal format, pass through as-is and tag for review
            formatExpr = Translate(call.Args[2], ctx);
            var nonLiteralFormatFunc = SqlEmit.Instance.FunctionExpr(
                functionName,
                SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
                {
                    SqlEmit.Instance.Argument(formatExpr),
                    SqlEmit.Instance.Argument(endExpr),
                    SqlEmit.Instance.Argument(startExpr)
                })
            );
            return ctx.AddEwiToExpression(
                nonLiteralFormatFunc,
                IssueName.UnknownDateDiffFormat,
                "DATE_DIFF with non-literal format"
            );
        }

        // Only a string format found in the mapping table reaches this point, and this result
        // carries no issue marker.
        var functionExpr = SqlEmit.Instance.FunctionExpr(
            functionName,
            SqlEmit.Instance.ArgumentList(new SqlArgumentBase[]
            {
                SqlEmit.Instance.Argument(formatExpr),
                SqlEmit.Instance.Argument(endExpr),
                SqlEmit.Instance.Argument(startExpr)
            })
        );

        return functionExpr;
    }
}
