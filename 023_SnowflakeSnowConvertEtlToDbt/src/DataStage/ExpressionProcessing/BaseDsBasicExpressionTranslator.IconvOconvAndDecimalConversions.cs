using System;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Snowflake.Ds.DsBasicExpr.AST;
using Operator = Snowflake.Ds.DsBasicExpr.AST.Operator;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

/// <summary>
/// Abstract base class for DataStage BASIC expression translation.
/// </summary>
public abstract partial class BaseDsBasicExpressionTranslator
{
    /// <summary>
    /// Reads a numeric literal, possibly wrapped in a chain of unary + / - operators, and
    /// returns the digits after its decimal point (leading zeros trimmed) as a SQL number
    /// literal, negated when the sign is negative. Returns null if any other unary operator
    /// appears, if the operand is not an integer or decimal literal, or if the fraction
    /// holds anything but digits.
    /// </summary>
    private static SqlExpr? TryTranslateLiteralMantissa(DsBasicExprExpression expr)
    {
        // The sign is tracked as a toggle, so "- -5" nets out positive. A sign written inside the
        // literal text toggles it as well.
        var negate = false;
        while (expr is DsBasicExprUnaryExpr u)
        {
            if (u.Operator.Kind == Operator.Plus) { expr = u.Expr; continue; }
            if (u.Operator.Kind == Operator.Minus) { negate = !negate; expr = u.Expr; continue; }
            return null;
        }
        if (expr is not DsBasicExprLiteralExpr literalExpr || literalExpr.Value is not { } atom ||
            (atom.Kind != Snowflake.Ds.DsBasicExpr.AST.LiteralKind.Integer &&
             atom.Kind != Snowflake.Ds.DsBasicExpr.AST.LiteralKind.RealNumber))
        {
            return null;
        }
        var text = atom.Text;
        // Only the fraction is kept, so the sign is peeled off first to keep it out of the digit
        // text. For example, "-3.0450" yields 450, negated.
        if (text.Length > 0 && text[0] == '+') text = text.Substring(1);
        else if (text.Length > 0 && text[0] == '-') { negate = !negate; text = text.Substring(1); }
        var dot = text.IndexOf('.');
        var frac = dot < 0 ? string.Empty : text.Substring(dot + 1);
        foreach (var ch in frac)
        {
            if (!char.IsDigit(ch)) return null;   // e.g. "1.E2".
        }
        // Trimming leading zeros makes ".05" give 5, not 05. A fraction that is all zeros, or that
        // is absent as in an integer literal, returns a plain 0 with no sign.
        var trimmed = frac.TrimStart('0');
        if (trimmed.Length == 0)
        {
            return Sql.LiteralExpr(Sql.Literal(0));
        }
        // The trimmed digits are emitted as the number text itself, so an arbitrarily long
        // fraction never goes through a C# numeric type.
        SqlExpr result = Sql.LiteralExpr(Sql.Literal(trimmed, Miberia.AnsiSql.AST.LiteralKind.Number));
        return negate ? Sql.Negate(result) : result;
    }

    /// <summary>
    /// DataStage decimal-to-string conversion: TO_CHAR(value [, format]). The two-argument
    /// form requires a string literal format; anything else is emitted as an unsupported call.
    /// Recognized literal formats: FIX_ZERO (fixed precision/scale + leading spaces) and
    /// SUPPRESS_ZERO.
    /// </summary>
    private SqlExpr TranslateDecimalToString(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        var argExprs = call.Args.Count;
        if (argExprs != 1 && argExprs != 2)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        var value = Translate(call.Args[0], ctx);
        if (call.Args.Count == 1)
        {
            return CallFn("TO_VARCHAR", value);
        }
        // Matching is case-insensitive. A format that is not a string literal reads as null and
        // falls to the default arm.
        var format = TryReadStringLiteralValue(call.Args[1])?.ToUpperInvariant();
        switch (format)
        {
            case "FIX_ZERO":
            {
                // The precision and scale come from the source argument's resolved type, not from
                // the target column. A precision below the scale would give a negative REPEAT
                // count, so that case is rejected.
                if (!TryParseNumberPrecisionScale(ctx.ResolveType(call.Args[0]), out var precision, out var scale) || precision < scale)
                {
                    return EmitUnsupportedCall(call, ctx);
                }
                // DataStage "fix_zero" semantics: '0' x (precision - scale) + '.' + '0' x scale,
                // with LTRIM removing the leading spaces TO_CHAR prepends for the sign slot.
                var integerDigits = Sql.LiteralExpr(Sql.Literal(precision - scale));
                var scaleDigits = Sql.LiteralExpr(Sql.Literal(scale));
                var zeroChar = Sql.LiteralExpr(Sql.Literal("0"));
                var formatExpr = Sql.Concatenation(
                    CallFn("REPEAT", zeroChar, integerDigits),
                    Sql.Concatenation(
                        Sql.LiteralExpr(Sql.Literal(".")),
                        CallFn("REPEAT", zeroChar, scaleDigits)));
                return CallFn("LTRIM", CallFn("TO_CHAR", value, formatExpr), Sql.LiteralExpr(Sql.Literal(" ")));
            }
            case "SUPPRESS_ZERO":
                return EmitDecimalToStringSuppressZero(value);
            default:
                return EmitUnsupportedCall(call, ctx);
        }
    }

    /// <summary>
    /// DataStage string-to-decimal conversion. The one-argument form truncates toward zero
    /// (DataStage rule) and keeps the target derivation's precision/scale. The two-argument
    /// forms apply the named rounding mode after taking the text's value.
    /// </summary>
    private SqlExpr TranslateStringToDecimal(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        var argExprs = call.Args.Count;
        if (argExprs != 1 && argExprs != 2)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        // Declared precision and scale win over derived ones. Without both, no DECIMAL target can
        // be built.
        var precision = ctx.TargetColumn?.DeclaredPrecision ?? ctx.TargetColumn?.Precision;
        var scale = ctx.TargetColumn?.DeclaredScale ?? ctx.TargetColumn?.Scale;
        if (precision == null || scale == null)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        var value = Translate(call.Args[0], ctx);
        // Parsing as NUMBER(38,10) keeps up to 10 fraction digits, which is enough for the
        // rounding step that follows to act on. Unparseable text gives NULL rather than an error.
        var parsed = CallFn("TRY_TO_NUMBER", CastToVarchar(value), Sql.LiteralExpr(Sql.Literal(38)), Sql.LiteralExpr(Sql.Literal(10)));
        var scaleExpr = Sql.LiteralExpr(Sql.Literal(scale.Value));
        var precisionExpr = Sql.LiteralExpr(Sql.Literal(precision.Value));
        if (call.Args.Count == 1)
        {
            // TRUNC moves toward zero, so -1.239 at scale 2 gives -1.23, while FLOOR would give
            // -1.24.
            return BuildToDecimal(BuildScaleFn("TRUNC", parsed, scaleExpr), precisionExpr, scaleExpr);
        }
        SqlExpr? rounded = TryReadStringLiteralValue(call.Args[1])?.ToUpperInvariant() switch
        {
            "CEIL" => BuildScaleFn("CEIL", parsed, scaleExpr),
            "FLOOR" => BuildScaleFn("FLOOR", parsed, scaleExpr),
            "ROUND_INF" => BuildScaleFn("ROUND", parsed, scaleExpr),
            "TRUNC_ZERO" => BuildScaleFn("TRUNC", parsed, scaleExpr),
            _ => null
        };
        if (rounded == null)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        return BuildToDecimal(rounded, precisionExpr, scaleExpr);
    }

    /// <summary>
    /// DataStage internal dates count days from this epoch, so day 0 is 1967-12-31 and day 1 is
    /// 1968-01-01. Every ICONV date result and every OCONV epoch-days input must use this same
    /// date, or the round trip drifts.
    /// </summary>
    private static SqlExpr DsInternalDateEpoch => Sql.DateLiteral(Sql.Literal("1967-12-31"));

    private SqlExpr TranslateIconv(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        if (call.Args.Count != 2)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        if (TryReadStringLiteralValue(call.Args[1]) is not { } conversion)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        var value = Translate(call.Args[0], ctx);
        // The trim applies both to the table lookup and to the named conversions. The table lookup
        // itself uses the trimmed text as written, before any upper-casing.
        conversion = conversion.Trim();
        if (IconvDateFormats.TryGetValue(conversion, out var dateFormat))
        {
            return EmitDaysSinceDsInternalDateEpoch(EmitTryToDateCast(value, dateFormat));
        }
        return conversion.ToUpperInvariant() switch
        {
            "DYMD" => EmitDaysSinceDsInternalDateEpoch(CallFn("COALESCE", EmitTryToDateCast(value, "YYYYMMDD"), EmitTryToDateCast(value, "YYMMDD"))),
            "MD2," => EmitIconvCommaDecimal(value, 2),
            "MD4," => EmitIconvCommaDecimal(value, 4),
            "MCN" => EmitIconvMcn(value),
            _ => EmitUnsupportedCall(call, ctx),
        };
    }

    /// <summary>
    /// ICONV "MD2,"/"MD4," reads a string carrying a comma decimal separator: the comma is
    /// replaced by a point, then the text goes through TRY_TO_DECIMAL with the given scale.
    /// </summary>
    private static SqlExpr EmitIconvCommaDecimal(SqlExpr translatedValue, int scale)
    {
        // Only the first argument has its comma replaced. A string that also carries thousands
        // points, such as "1.234,5", becomes "1.234.5" and parses to NULL.
        return CallFn("TRY_TO_DECIMAL",
            CallFn("REPLACE", translatedValue, Sql.LiteralExpr(Sql.Literal(",")), Sql.LiteralExpr(Sql.Literal("."))),
            Sql.LiteralExpr(Sql.Literal(38)),
            Sql.LiteralExpr(Sql.Literal(scale)));
    }

    /// <summary>
    /// DATEDIFF counts from the epoch to the parsed date, so dates before 1967-12-31 give negative
    /// day numbers. A failed TRY_TO_DATE yields NULL, and NULL passes straight through.
    /// </summary>
    private static SqlExpr EmitDaysSinceDsInternalDateEpoch(SqlExpr parsedDate)
    {
        return CallFn("DATEDIFF", Sql.LiteralExpr(Sql.Literal("day")), DsInternalDateEpoch, parsedDate);
    }

    private static SqlExpr EmitTryToDateCast(SqlExpr translatedValue, string format)
    {
        return CallFn("TRY_TO_DATE", CastToVarchar(translatedValue), Sql.LiteralExpr(Sql.Literal(format)));
    }

    private static SqlExpr EmitIconvMcn(SqlExpr translatedValue)
    {
        // DataStage ICONV MCN picks the number out of a mixed text value. When both
        // separators appear, the comma is taken as the thousands group and dropped; a lone
        // comma is taken as the decimal point. All other characters except digits and '-'
        // are stripped before TRY_TO_DOUBLE.
        var cleaned = CallFn("TRY_TO_DOUBLE", CallFn("REGEXP_REPLACE", translatedValue, Sql.LiteralExpr(Sql.Literal("[^0-9.-]")), Sql.LiteralExpr(Sql.Literal(string.Empty))));
        // This branch is used only when a comma appears without a point. The comma becomes the
        // decimal point, so "1,5" gives 1.5.
        var cleaned2 = CallFn("TRY_TO_DOUBLE", CallFn("REPLACE", CallFn("REGEXP_REPLACE", translatedValue, Sql.LiteralExpr(Sql.Literal("[^0-9,-]")), Sql.LiteralExpr(Sql.Literal(string.Empty))), Sql.LiteralExpr(Sql.Literal(",")), Sql.LiteralExpr(Sql.Literal("."))));
        // The order of the WHEN arms matters. The both-separators test must come first, because
        // the lone-comma arm would also match "1.234,5" and treat its comma as the decimal point.
        return Sql.CaseExpr(
            null,
            new SqlCaseOption[]
            {
                Sql.CaseWhen(Sql.And(Sql.LikeExpression(translatedValue, Sql.LiteralExpr(Sql.Literal("%.%"))), Sql.LikeExpression(translatedValue, Sql.LiteralExpr(Sql.Literal("%,%")))), cleaned),
                Sql.CaseWhen(Sql.LikeExpression(translatedValue, Sql.LiteralExpr(Sql.Literal("%,%"))), cleaned2),
                Sql.CaseElse(cleaned),
            });
    }

    private SqlExpr TranslateOconv(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        if (call.Args.Count != 2)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        if (TryReadStringLiteralValue(call.Args[1]) is not { } conversion)
        {
            return EmitUnsupportedCall(call, ctx);
        }
        conversion = conversion.Trim();
        if (OconvDateFormats.TryGetValue(conversion, out var dateFormat))
        {
            return EmitOconvToCharDate(call.Args[0], ctx, dateFormat);
        }
        return conversion.ToUpperInvariant() switch
        {
            "D-DMY[2,A3,4]" => EmitOconvAlphaMonth(call.Args[0], ctx),
            "MTS" or "MTS:" => EmitOconvToCharTime(call.Args[0], ctx, "HH24:MI:SS"),
            "MT" => EmitOconvToCharTime(call.Args[0], ctx, "HH24:MI"),
            // OCONV MCP replaces every character outside printable ASCII (0x20-0x7E) with a blank.
            "MCP" => CallFn("REGEXP_REPLACE", CastToVarchar(Translate(call.Args[0], ctx)), Sql.LiteralExpr(Sql.Literal("[^ -~]")), Sql.LiteralExpr(Sql.Literal(" "))),
            "MCN" => CallFn("REGEXP_REPLACE", CastToVarchar(Translate(call.Args[0], ctx)), Sql.LiteralExpr(Sql.Literal("[^0-9]")), Sql.LiteralExpr(Sql.Literal(string.Empty))),
            "MD0P" => EmitOconvMd0P(Translate(call.Args[0], ctx)),
            _ => EmitUnsupportedCall(call, ctx),
        };
    }

    private SqlExpr EmitOconvToCharDate(DsBasicExprExpression arg, DsxBasicExpressionTranslationContext ctx, string format)
    {
        return CallFn("TO_CHAR", ResolveOconvDate(arg, ctx), Sql.LiteralExpr(Sql.Literal(format)));
    }

    /// <summary>
    /// OCONV("D-DMY[2,A3,4]") → day, upper-case month abbreviation and four-digit year
    /// joined by dashes ('DD-MON-YYYY').
    /// </summary>
    private SqlExpr EmitOconvAlphaMonth(DsBasicExprExpression arg, DsxBasicExpressionTranslationContext ctx)
    {
        var date = ResolveOconvDate(arg, ctx);
        var day = CallFn("TO_CHAR", date, Sql.LiteralExpr(Sql.Literal("DD")));
        var monthUpper = CallFn("UPPER", CallFn("TO_CHAR", date, Sql.LiteralExpr(Sql.Literal("MON"))));
        var year = CallFn("TO_CHAR", date, Sql.LiteralExpr(Sql.Literal("YYYY")));
        var dash = Sql.LiteralExpr(Sql.Literal("-"));
        // For example, a day value of 18264 renders as "01-JAN-2018".
        return Sql.Concatenation(day, Sql.Concatenation(dash, Sql.Concatenation(monthUpper, Sql.Concatenation(dash, year))));
    }

    /// <summary>
    /// Source date for the OCONV date lowerings: DATE / @DATE becomes CURRENT_DATE,
    /// DATE - n becomes DATEADD(day, -n, CURRENT_DATE), and any other value is read as a
    /// DataStage internal date (days since 1967-12-31).
    /// </summary>
    private SqlExpr ResolveOconvDate(DsBasicExprExpression arg, DsxBasicExpressionTranslationContext ctx)
    {
        if (IsNowCallOrAt(arg, "DATE"))
        {
            return CallFn("CURRENT_DATE");
        }
        // Only the pattern DATE minus n is recognized. DATE plus n falls through and is treated as
        // an epoch-days expression.
        if (arg is DsBasicExprBinaryExpr { Operator.Kind: Operator.Minus } binary
            && IsNowCallOrAt(binary.Left, "DATE"))
        {
            // Negating the right side turns the subtraction into DATEADD with -n days from today.
            return CallFn("DATEADD", Sql.LiteralExpr(Sql.Literal("day")), Sql.Negate(Translate(binary.Right, ctx)), CallFn("CURRENT_DATE"));
        }
        // Plain epoch-days value → decode into a SQL DATE.
        return EmitDateFromDsInternalDateEpochDays(Translate(arg, ctx));
    }

    private SqlExpr EmitOconvToCharTime(DsBasicExprExpression arg, DsxBasicExpressionTranslationContext ctx, string format)
    {
        // The current time is used only for a zero-argument TIME() call or @TIME. Any other value
        // is treated as seconds since midnight.
        if (IsNowCallOrAt(arg, "TIME"))
        {
            return CallFn("TO_CHAR", CallFn("CURRENT_TIME"), Sql.LiteralExpr(Sql.Literal(format)));
        }
        return CallFn("TO_CHAR", EmitTimeFromDsInternalSeconds(Translate(arg, ctx)), Sql.LiteralExpr(Sql.Literal(format)));
    }

    /// <summary>
    /// The cast to INTEGER drops any fraction before DATEADD. With the 1967-12-31 epoch, an input
    /// of 18264 gives 2018-01-01.
    /// </summary>
    private static SqlExpr EmitDateFromDsInternalDateEpochDays(SqlExpr days)
    {
        return CallFn("DATEADD", Sql.LiteralExpr(Sql.Literal("day")), CastToInteger(days), DsInternalDateEpoch);
    }

    /// <summary>
    /// Seconds are added to midnight, so 3661 renders as 01:01:01 under HH24:MI:SS. Values at or
    /// past 86400 depend on how the engine wraps TIME arithmetic.
    /// </summary>
    private static SqlExpr EmitTimeFromDsInternalSeconds(SqlExpr seconds)
    {
        return CallFn("DATEADD", Sql.LiteralExpr(Sql.Literal("second")), CastToInteger(seconds), Sql.TimeLiteral(Sql.Literal("00:00:00")));
    }

    /// <summary>
    /// OCONV MD0P: the value rounded to a whole number; negatives are rendered as
    /// "(value)" with the absolute value inside the parentheses.
    /// </summary>
    private static SqlExpr EmitOconvMd0P(SqlExpr x)
    {
        var numeric = Sql.ExplicitCast(x, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decimal)));
        var rounded = BuildScaleFn("ROUND", numeric, Sql.LiteralExpr(Sql.Literal(0)));
        var unsigned = CallFn("TO_VARCHAR", rounded);
        // The sign test uses the unrounded value, so -0.4 renders as "(0)" even though it rounds
        // to zero. NULL compares as not-true and lands in the parenthesized arm, where it stays
        // NULL.
        var negative = BuildIff(
            Sql.GtEq(numeric, Sql.LiteralExpr(Sql.Literal(0))),
            unsigned,
            Sql.Concatenation(
                Sql.LiteralExpr(Sql.Literal("(")),
                Sql.Concatenation(
                    CallFn("TO_VARCHAR", BuildScaleFn("ROUND", CallFn("ABS", numeric), Sql.LiteralExpr(Sql.Literal(0)))),
                    Sql.LiteralExpr(Sql.Literal(")")))));
        return negative;
    }

    private static bool IsNowCallOrAt(DsBasicExprExpression expr, string name)
    {
        // A call counts only when it has no arguments, so DATE(x) is translated as an ordinary
        // call.
        if (expr is DsBasicExprCall { Args.Count: 0 } call && call.FunctionName.Text.Equals(name, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        if (expr is DsBasicExprAtVariable atVariable && atVariable.Name.Text.Equals(name, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        return false;
    }

    private static SqlExpr CastToInteger(SqlExpr expr)
    {
        var t = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer));
        return Sql.ExplicitCast(expr, t);
    }

    private static bool TryParseNumberPrecisionScale(string? type, out int precision, out int scale)
    {
        precision = 0;
        scale = 0;
        if (type is null)
        {
            return false;
        }
        var match = NumberPrecisionScalePattern.Match(type);
        if (!match.Success)
        {
            return false;
        }
        // int.Parse can throw OverflowException when the pattern lets through more digits than an
        // int holds.
        precision = int.Parse(match.Groups["p"].Value);
        // A type with no scale group, as in NUMBER(10), is treated as scale 0.
        scale = match.Groups["s"].Success ? int.Parse(match.Groups["s"].Value) : 0;
        return true;
    }
}
