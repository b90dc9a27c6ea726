/*
 * Translates DataStage BASIC function calls into SQL expression trees using a case-insensitive
 * table from function name to translating lambda, filled once in the constructor. Each lambda
 * translates its arguments recursively through Translate with the same context, then wraps them in
 * SQL function calls, casts, COALESCE or IFF forms. Calls with an unexpected argument count, or a
 * shape that cannot be mapped, fall back to EmitUnsupportedCall. Translations that are produced
 * but doubtful carry an EWI issue attached through the context. Target-column and
 * identifier-column metadata from the context drive the decimal precision and scale choices.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

/// <summary>
/// Shared translation logic for DataStage basic expressions (<see cref="DsBasicExprCall"/>).
/// </summary>
public abstract partial class BaseDsBasicExpressionTranslator
{
    /// <summary>
    /// Name-to-lambda dispatch table. Each translator is a lambda that knows how to
    /// build the SQL for its DataStage function.
    /// </summary>
    private readonly Dictionary<string, Func<DsBasicExprCall, DsxBasicExpressionTranslationContext, SqlExpr>> translators =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Registers every supported function name; because the indexer is used, a later registration
    /// of the same key replaces an earlier one, and OrdinalIgnoreCase makes "Trim", "TRIM" and
    /// "trim" share one entry.
    /// </summary>
    protected BaseDsBasicExpressionTranslator()
    {
        translators["NULLTOVALUE"] = TranslateNullToValue;
        translators["NVL"] = TranslateNullToValue; // NVL aliases NullToValue
        translators["NULLTOZERO"] = TranslateNullToZero;
        translators["NULLTOEMPTY"] = TranslateNullToEmpty;
        translators["ISNULL"] = TranslateIsNull;
        translators["ISNOTNULL"] = TranslateIsNotNull;
        translators["SETNULL"] = TranslateSetNull;
        translators["TRIM"] = TranslateTrim;

        // Pure renames pass every argument through unchanged and in order, so the DataStage and
        // Snowflake argument lists must already line up.
        translators["MOD"]      = TranslateRename("MOD");
        translators["COS"]      = TranslateRename("COS");
        translators["SIN"]      = TranslateRename("SIN");
        translators["ACOS"]     = TranslateRename("ACOS");
        translators["CEIL"]     = TranslateRename("CEIL");
        translators["FLOOR"]    = TranslateRename("FLOOR");
        translators["FABS"]     = TranslateRename("ABS");
        translators["DIV"]      = TranslateDiv;

        // Numeric conversions mostly check the argument count and otherwise build casts, TRY_
        // conversions or rounding wrappers.
        translators["DECIMALTODECIMAL"]       = TranslateDecimalToDecimal;
        translators["NUM"]                    = TranslateNum;
        translators["STRTONUM"]               = TranslateStrToNum;
        translators["ASFLOAT"]                = TranslateAsFloat;
        translators["ASINTEGER"]              = TranslateAsInteger;
        translators["MANTISSAFROMDECIMAL"]    = TranslateMantissaFromDecimal;
        translators["DECIMALTOSTRING"]        = TranslateDecimalToString;
        translators["STRINGTODECIMAL"]        = TranslateStringToDecimal;

        translators["LEFT"]          = TranslateRename("LEFT");
        translators["RIGHT"]         = TranslateRename("RIGHT");
        translators["LEN"]           = TranslateRename("LEN");
        translators["UPCASE"]        = TranslateRename("UPPER");
        translators["DOWNCASE"]      = TranslateRename("LOWER");
        translators["TRIMB"]         = TranslateRename("RTRIM");
        translators["TRIMF"]         = TranslateRename("LTRIM");
        translators["TRIMLEADINGTRAILING"] = TranslateRename("TRIM");
        translators["SPACE"]         = TranslateSpace;
        translators["SPACES"]        = TranslateRename("SPACE");
        translators["STRIPWHITESPACE"] = TranslateStripWhiteSpace;
        translators["PADSTRING"]     = TranslatePadString;
        translators["STR"]           = TranslateStr;
        translators["CHAR"]          = TranslateChar;
        translators["CONVERT"]       = TranslateConvert;
        translators["USTRINGTOSTRING"] = TranslateUstringToString;
        translators["STRINGTOUSTRING"] = TranslateStringToUstring;
        translators["FIELD"]         = TranslateField;
        translators["SUBSTRINGS"]    = TranslateSubstrings;
        translators["INDEX"]         = TranslateIndex;
        translators["CHANGE"]        = TranslateChange;
        translators["EREPLACE"]      = TranslateEreplace;
        translators["ICONV"]         = TranslateIconv;
        translators["OCONV"]         = TranslateOconv;

        // Date and time entries are added after all the entries above.
        RegisterDateTimeTranslators();
    }

    /// <summary>
    /// Maps to COALESCE(first, second), so the second argument is returned only when the first is
    /// NULL.
    /// </summary>
    private SqlExpr TranslateNullToValue(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        SqlExpr left = Translate(call.Args[0], ctx);
        SqlExpr right = Translate(call.Args[1], ctx);
        return BuildCoalesce(left, right);
    }

    /// <summary>
    /// COALESCE with literal 0, e.g. NullToZero(x) where x is NULL gives 0.
    /// </summary>
    private SqlExpr TranslateNullToZero(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => BuildCoalesce(Translate(call.Args[0], ctx), Sql.LiteralExpr(Sql.Literal(0)));

    private SqlExpr TranslateNullToEmpty(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        DsBasicExprExpression arg = call.Args[0];
        SqlExpr expr = BuildCoalesce(Translate(arg, ctx), Sql.LiteralExpr(Sql.Literal(string.Empty)));
        // The COALESCE is emitted either way; a non-string argument only adds a translation-error
        // EWI to it, since an empty-string fallback mixes types.
        if (ctx.ResolvedTypeIsString(arg))
        {
            return expr;
        }
        return ctx.AddEwiToExpression(expr, IssueName.TranslationErrorDsx, "NULLTOEMPTY on non-string type");
    }

    private SqlExpr TranslateIsNull(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        SqlExpr inner = Translate(call.Args[0], ctx);
        // Uses the predicate form without the NOT keyword, unlike TranslateIsNotNull below, which
        // passes Sql.NotKeyword().
        return Sql.NullPredicate(inner, Sql.NullPredicateIsNotNull());
    }

    private SqlExpr TranslateIsNotNull(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        SqlExpr inner = Translate(call.Args[0], ctx);
        return Sql.NullPredicate(inner, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
    }

    /// <summary>
    /// Ignores its arguments and always yields a bare NULL literal.
    /// </summary>
    private SqlExpr TranslateSetNull(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null));

    /// <summary>
    /// Translates DataStage Trim(expr) → REGEXP_REPLACE(TRIM(expr), '[[:space:]]+', ' '),
    /// removing leading/trailing whitespace and collapsing inner whitespace runs to a single space.
    /// </summary>
    private SqlExpr TranslateTrim(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        // Any other arity is emitted as an unsupported call rather than guessed.
        if (call.Args.Count != 1)
        {
            return EmitUnsupportedCall(call, ctx);
        }

        // Example: "  a   b " becomes "a   b" after TRIM, then REGEXP_REPLACE collapses the inner
        // run to give "a b".
        SqlExpr inner = Translate(call.Args[0], ctx);
        SqlFunctionExpr trimmed = Sql.FunctionExpr(
            Sql.SingleNameExpr("TRIM"),
            Sql.ArgumentList(Sql.Argument(inner))
        );
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("REGEXP_REPLACE"),
            Sql.ArgumentList(
                Sql.Argument(trimmed),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("[[:space:]]+"))),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(" ")))
            )
        );
    }

    private SqlExpr TranslateSpace(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        if (call.Args.Count != 1)
        {
            return EmitUnsupportedCall(call, ctx);
        }

        SqlExpr count = Translate(call.Args[0], ctx);
        SqlExpr spaceExpr = CallFn("SPACE", count);
        // A NULL count still yields SPACE(NULL), but the result is flagged with an UnknownSource
        // EWI.
        if (ExpressionUtils.IsNullExpression(count))
        {
            return ctx.AddEwiToExpression(spaceExpr, IssueName.UnknownSource);
        }

        return spaceExpr;
    }

    /// <summary>
    /// Returns a translator that renames the DataStage function to a Snowflake equivalent.
    /// </summary>
    private Func<DsBasicExprCall, DsxBasicExpressionTranslationContext, SqlExpr> TranslateRename(string targetFunctionName)
    {
        // The returned lambda captures targetFunctionName, e.g. FABS(x) becomes ABS(x) and
        // UPCASE(s) becomes UPPER(s).
        return (call, ctx) => Sql.FunctionExpr(
            Sql.SingleNameExpr(targetFunctionName),
            Sql.ArgumentList(call.Args.Select(arg => Sql.Argument(Translate(arg, ctx))).ToArray()));
    }

    /// <summary>
    /// Integer division is emulated by truncating the quotient toward zero: DIV(7, 2) gives
    /// TRUNC(3.5) = 3, and DIV(-7, 2) gives -3.
    /// </summary>
    private SqlExpr TranslateDiv(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        SqlExpr numerator = Translate(call.Args[0], ctx);
        SqlExpr denominator = Translate(call.Args[1], ctx);
        SqlDiv division = Sql.Div(numerator, denominator);
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TRUNC"),
            Sql.ArgumentList(Sql.Argument(division))
        );
    }

    private SqlExpr TranslateDecimalToDecimal(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        int argCount = call.Args.Count;
        if (argCount != 1 && argCount != 2)
        {
            return EmitUnsupportedDecimalToDecimal(call, ctx);
        }

        // Declared precision and scale of the target column win over its resolved values; both
        // stay null when the context has no target column.
        int? targetPrecision = ctx.TargetColumn?.DeclaredPrecision ?? ctx.TargetColumn?.Precision;
        int? targetScale = ctx.TargetColumn?.DeclaredScale ?? ctx.TargetColumn?.Scale;

        if (targetPrecision is null || targetScale is null)
        {
            // Only a plain identifier argument whose column is known can supply missing values,
            // and only its declared precision and scale are used.
            if (call.Args[0] is DsBasicExprIdentRef identRef
                && ctx.IdentifierColumns.TryGetValue(identRef.Id.Text, out Column argColumn))
            {
                targetPrecision ??= argColumn.DeclaredPrecision;
                targetScale ??= argColumn.DeclaredScale;
            }
        }

        // Scale has no default, so without one the call is reported as unsupported.
        if (targetScale is null)
        {
            return EmitUnsupportedDecimalToDecimal(call, ctx);
        }

        // Precision falls back to 38, e.g. scale 2 with no precision yields a decimal of width 38
        // and scale 2.
        if (targetPrecision is null)
        {
            targetPrecision = 38;
        }

        SqlExpr source = Translate(call.Args[0], ctx);
        // precisionLiteral carries the scale and widthLiteral carries the precision;
        // BuildToDecimal takes them as width then scale.
        SqlLiteralExpr precisionLiteral = Sql.LiteralExpr(Sql.Literal(targetScale.Value));
        SqlLiteralExpr widthLiteral = Sql.LiteralExpr(Sql.Literal(targetPrecision.Value));

        if (argCount == 1)
        {
            return BuildToDecimal(source, widthLiteral, precisionLiteral);
        }

        // The rounding mode must be a string literal; a non-literal or an unknown mode yields null
        // and falls through to the unsupported path.
        string? modeLiteralValue = TryReadStringLiteralValue(call.Args[1]);
        // The mode is rounded to the target scale first, e.g. "floor" with scale 1 turns 2.37 into
        // FLOOR(2.37, 1) = 2.3 before the decimal conversion.
        SqlExpr? rounded = modeLiteralValue?.ToUpperInvariant() switch
        {
            "CEIL" => BuildScaleFn("CEIL", source, precisionLiteral),
            "FLOOR" => BuildScaleFn("FLOOR", source, precisionLiteral),
            "ROUND_INF" => BuildScaleFn("ROUND", source, precisionLiteral),
            "TRUNC_ZERO" => BuildScaleFn("TRUNC", source, precisionLiteral),
            _ => null,
        };

        if (rounded is null)
        {
            return EmitUnsupportedDecimalToDecimal(call, ctx);
        }

        return BuildToDecimal(rounded, widthLiteral, precisionLiteral);
    }

    private SqlExpr EmitUnsupportedDecimalToDecimal(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
        => EmitUnsupportedCall(call, ctx);

    private SqlExpr TranslateNum(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        if (call.Args.Count != 1)
        {
            return EmitUnsupportedCall(call, ctx);
        }

        SqlExpr argument = Translate(call.Args[0], ctx);
        SqlExpr argumentAsString = CastToVarchar(argument);
        // The flag is 1 when the text is empty or parses as a double, else 0: "12.5" gives 1,
        // "abc" gives 0, "" gives 1.
        SqlExpr validNumFlag = BuildIff(
            Sql.Or(
                Sql.Eql(argumentAsString, Sql.LiteralExpr(Sql.Literal(string.Empty))),
                Sql.NullPredicate(BuildTryToDouble(CastToVarchar(argument)), Sql.NullPredicateIsNotNull(Sql.NotKeyword()))
            ),
            Sql.LiteralExpr(Sql.Literal(1)),
            Sql.LiteralExpr(Sql.Literal(0))
        );
        // A NULL argument yields NULL instead of the 0/1 flag, because the outer IFF tests the raw
        // argument before validNumFlag is reached.
        return BuildIff(
            Sql.NullPredicate(argument, Sql.NullPredicateIsNotNull()),
            Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null)),
            validNumFlag
        );
    }

    private SqlExpr TranslateStrToNum(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        if (call.Args.Count != 1)
        {
            return EmitUnsupportedCall(call, ctx);
        }

        // The argument is cast to VARCHAR first, so numeric input also goes through TRY_TO_DOUBLE.
        return BuildTryToDouble(CastToVarchar(Translate(call.Args[0], ctx)));
    }

    private SqlExpr TranslateAsFloat(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        if (call.Args.Count != 1)
        {
            return EmitUnsupportedCall(call, ctx);
        }

        // The source is parenthesized when needed so the cast binds to the whole expression, not
        // its last operand.
        SqlExpr source = ParenthesizeIfNeededForCast(Translate(call.Args[0], ctx));
        return Sql.ExplicitCast(source, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.FLOAT)));
    }

    private SqlExpr TranslateAsInteger(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        if (call.Args.Count != 1)
        {
            return EmitUnsupportedCall(call, ctx);
        }

        SqlExpr source = Translate(call.Args[0], ctx);
        // Truncating to scale 0 before the INTEGER cast drops the fraction toward zero: 2.9 gives
        // 2 and -2.9 gives -2.
        SqlExpr truncated = BuildScaleFn("TRUNC", source, Sql.LiteralExpr(Sql.Literal(0)));
        return Sql.ExplicitCast(truncated, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.INTEGER)));
    }

    private SqlExpr TranslateMantissaFromDecimal(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        // A local function rather than a variable, so each use builds a separate translated tree
        // for the argument.
        SqlExpr Argument() => Translate(call.Args[0], ctx);

        if (call.Args.Count != 1)
        {
            return EmitUnsupportedCall(call, ctx);
        }

        // A literal argument is handled by TryTranslateLiteralMantissa; a null result means the
        // general SQL form below is needed.
        SqlExpr? literalResult = TryTranslateLiteralMantissa(call.Args[0]);
        if (literalResult is not null)
        {
            return literalResult;
        }

        // Takes the digits after the decimal point of the text form, e.g. -3.25 gives "25".
        SqlExpr fractionPart = CallFn("SPLIT_PART",
            CallFn("TO_VARCHAR", Argument()),
            Sql.LiteralExpr(Sql.Literal(".")),
            Sql.LiteralExpr(Sql.Literal(2)));
        // A value with no fractional part yields an empty or missing second part; NULLIF and
        // TRY_TO_NUMBER turn that into NULL, and COALESCE makes it 0.
        SqlExpr fractionAsNumber = BuildCoalesce(
            CallFn("TRY_TO_NUMBER", CallFn("NULLIF", fractionPart, Sql.LiteralExpr(Sql.Literal(string.Empty)))),
            Sql.LiteralExpr(Sql.Literal(0)));

        // Multiplying by SIGN restores the sign lost in the text split: -3.25 gives 25 * -1 = -25.
        return Sql.Mult(fractionAsNumber, CallFn("SIGN", Argument()));
    }
}
