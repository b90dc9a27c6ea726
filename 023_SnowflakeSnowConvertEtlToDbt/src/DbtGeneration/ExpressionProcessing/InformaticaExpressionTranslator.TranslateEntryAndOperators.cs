/*
 * Converts Informatica expression trees into Snowflake SQL expression nodes by recursive dispatch
 * on node type. The constructor fills two case-insensitive tables that map function names to
 * handler methods. Translate sends each node kind to its handler. Function calls try a registered
 * transformer first, and fall back to a generic call built under the context's renamed name when
 * no transformer exists or it returns null. The handlers shown build SQL through the shared
 * SqlEmit instance and attach issue markers through the TranslationContext, and node kinds with no
 * case throw NotImplementedException.
 */
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.InfExpr.AST;
using LiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

/// <summary>
/// Translates Informatica INFA expression trees into Snowflake SQL expression trees (SqlExpr).
/// </summary>
public partial class InformaticaExpressionTranslator
{
    /// <summary>
    /// Both tables are filled with collection initializers, so a duplicate key throws
    /// ArgumentException when the translator is constructed. Because keys compare ignoring case,
    /// the upper-case "SYSTIMESTAMP" entry also matches a call written as systimestamp.
    /// </summary>
    public InformaticaExpressionTranslator()
    {
        functionCallTransformers = new Dictionary<string, FunctionCallTransformer>(StringComparer.OrdinalIgnoreCase)
        {
            { "abort", TranslateAbortFunction },
            { "add_to_date", TranslateAddToDateFunction },
            { "avg", TranslateAvgFunction },
            { "concat", TranslateConcatFunction },
            { "count", TranslateCountFunction },
            { "crc32", TranslateCrc32Function },
            { "cume", TranslateCumeFunction },
            { "date_compare", TranslateDateCompareFunction },
            { "date_diff", TranslateDateDiffFunction },
            { "decode", TranslateDecodeFunction },
            { "error", TranslateErrorFunction },
            { "first", TranslateFirstFunction },
            { "get_date_part", TranslateGetDatePartFunction },
            { "greatest", TranslateGreatestFunction },
            { "iif", TranslateIifFunction },
            { "in", TranslateInFunction },
            { "indexof", TranslateIndexOfFunction },
            { "instr", TranslateInstrFunction },
            { "is_date", TranslateIsDateFunction },
            { "isnull", TranslateIsNullFunction },
            { "is_number", TranslateIsNumberFunction },
            { "is_spaces", TranslateIsSpacesFunction },
            { "last", TranslateLastFunction },
            { "least", TranslateLeastFunction },
            { "make_date_time", TranslateMakeDateTimeFunction },
            { "max", TranslateMaxFunction },
            { "md5", TranslateMd5Function },
            { "median", TranslateMedianFunction },
            { "min", TranslateMinFunction },
            { "percentile", TranslatePercentileFunction },
            { "reg_extract", TranslateRegExtractFunction },
            { "reg_replace", TranslateRegReplaceFunction },
            { "replacechr", TranslateReplaceChrFunction },
            { "replacestr", TranslateReplaceStrFunction },
            { "round", TranslateRoundFunction },
            { "setcountvariable", TranslateSetCountVariableFunction },
            { "set_date_part", TranslateSetDatePartFunction },
            { "setmaxvariable", TranslateSetMaxVariableFunction },
            { "setminvariable", TranslateSetMinVariableFunction },
            { "setvariable", TranslateSetVariablePassthroughFunction },
            { "stddev", TranslateStddevFunction },
            { "sum", TranslateSumFunction },
            { "SYSTIMESTAMP", TranslateSystimestampFunction },
            { "to_bigint", TranslateToBigintFunction },
            { "to_char", TranslateToCharFunction },
            { "to_date", TranslateToDateFunction },
            { "to_decimal", TranslateToDecimalFunction },
            { "to_float", TranslateToFloatFunction },
            { "to_integer", TranslateToIntegerFunction },
            { "trunc", TranslateTruncFunction },
            { "variance", TranslateVarianceFunction }
        };
        // This second table reuses three names from the function table and maps each to a separate
        // predicate-form handler, so one Informatica name can have two translations.
        booleanPredicateTranslators = new(StringComparer.OrdinalIgnoreCase)
        {
            { "is_date", TranslateIsDateAsBooleanPredicate },
            { "is_number", TranslateIsNumberAsBooleanPredicate },
            { "is_spaces", TranslateIsSpacesAsBooleanPredicate }
        };
    }

    /// <summary>
    /// Chooses a SQL operator node for each Informatica binary operator subtype. Any subtype
    /// without a case throws with its type name.
    /// </summary>
    private SqlExpr TranslateBinaryOperation(InfExprBinaryOperation binaryOp, TranslationContext ctx)
    {
        // Concatenation pipes return here before the generic operand translation, so
        // TranslateConcatPipe receives the untranslated node.
        if (binaryOp is InfExprConcatPipe concatPipe)
            return TranslateConcatPipe(concatPipe, ctx);
        // Both operands are translated left then right before the operator is matched, so an
        // unknown operator type throws only after its operands have been processed.
        var leftExpr = Translate(binaryOp.Left, ctx);
        var rightExpr = Translate(binaryOp.Right, ctx);
        // Three Informatica spellings of inequality all become the same Different node.
        return binaryOp switch
        {
            InfExprDiv => SqlEmit.Instance.Div(leftExpr, rightExpr),
            InfExprMultiply => SqlEmit.Instance.Mult(leftExpr, rightExpr),
            InfExprModulus => SqlEmit.Instance.Mod(leftExpr, rightExpr),
            InfExprMinus => SqlEmit.Instance.Minus(leftExpr, rightExpr),
            InfExprPlus => SqlEmit.Instance.Plus(leftExpr, rightExpr),
            InfExprAnd => SqlEmit.Instance.And(leftExpr, rightExpr),
            InfExprOr => SqlEmit.Instance.Or(leftExpr, rightExpr),
            InfExprGreaterThan => SqlEmit.Instance.Gt(leftExpr, rightExpr),
            InfExprGreaterEqualThan => SqlEmit.Instance.GtEq(leftExpr, rightExpr),
            InfExprLessThan => SqlEmit.Instance.Lt(leftExpr, rightExpr),
            InfExprLessEqualThan => SqlEmit.Instance.LtEq(leftExpr, rightExpr),
            InfExprEqualsThan => SqlEmit.Instance.Eql(leftExpr, rightExpr),
            InfExprNotEqualToThan or InfExprDifferent or InfExprCaretNotEqualToThan => SqlEmit.Instance.Different(leftExpr, rightExpr),
            _ => throw new NotImplementedException(binaryOp.GetType().Name),
        };
    }

    /// <summary>
    /// Recursive entry point: each branch translates its own children by calling back into this
    /// method. A nested expression keeps its parentheses as a ParenthesizedExpr around the
    /// translated inner expression.
    /// </summary>
    public SqlExpr Translate(InfExprExpression expr, TranslationContext ctx)
    {
        return expr switch
        {
            InfExprBinaryOperation binaryOp => TranslateBinaryOperation(binaryOp, ctx),
            InfExprCall funcExpr => TranslateFunctionExpr(ctx, funcExpr),
            InfExprLookupCall lookupCall => TranslateLookupCall(ctx, lookupCall),
            InfExprSpCall spCall => TranslateSpCall(ctx, spCall),
            InfExprUdfCall udfCall => TranslateUdfCall(ctx, udfCall),
            InfExprIdAccess idExpr => TranslateId(ctx, idExpr),
            InfExprVarRefAccess varAccess => TranslateVariableAccess(varAccess, ctx),
            InfExprTaskPropertyAccess taskPropertyAccess => TranslateTaskPropertyAccess(taskPropertyAccess, ctx),
            InfExprInstanceTableNameAccess instanceTableNameAccess =>
                TranslateInstanceTableNameAccess(instanceTableNameAccess, ctx),
            InfExprLiteralExpr literal => TranslateLiteral(literal, ctx),
            InfExprNot notExpr => TranslateExprNot(notExpr, ctx),
            InfExprNestedExpr nested => SqlEmit.Instance.ParenthesizedExpr(new SqlExpr[] { Translate(nested.Expr, ctx) }),
            InfExprNegative nExpr => TranslateExprNegative(nExpr, ctx),
            InfExprPositive pExpr => TranslateExprPositive(pExpr, ctx),
            InfExprStar => SqlEmit.Instance.SingleNameExpr((SqlIdent)"*"),
            _ => throw new NotImplementedException(expr.GetType().Name),
        };
    }

    /// <summary>
    /// Looks up a builtin Informatica constant by name. Returns <c>false</c> when
    /// <paramref name="constantName"/> is not registered; <paramref name="expr"/> is set to <c>null</c>
    /// in that case.
    /// </summary>
    public static bool TryToTranslateBuiltinConstant(string constantName, out SqlExpr expr)
        => builtinConstants.TryGetValue(constantName, out expr);

    /// <summary>
    /// The unary handlers translate the operand first, then wrap the result in the matching SQL
    /// unary node.
    /// </summary>
    private SqlExpr TranslateExprNegative(InfExprNegative e, TranslationContext ctx)
    {
        var translated = Translate(e.Expr, ctx);
        return SqlEmit.Instance.Negate(translated);
    }

    private SqlExpr TranslateExprPositive(InfExprPositive e, TranslationContext ctx)
    {
        var translated = Translate(e.Expr, ctx);
        return SqlEmit.Instance.Positive(translated);
    }

    private SqlExpr TranslateExprNot(InfExprNot infExprNot, TranslationContext ctx)
    {
        var translated = Translate(infExprNot.Expr, ctx);
        return SqlEmit.Instance.Not(translated);
    }

    /// <summary>
    /// A null result from a transformer means "not handled" and falls through to the generic call.
    /// For example, abort with two arguments makes TranslateAbortFunction return null, so a generic
    /// call is built under the context's renamed name for abort.
    /// </summary>
    protected virtual SqlExpr TranslateFunctionExpr(TranslationContext ctx, InfExprCall e)
    {
        if (functionCallTransformers.TryGetValue(e.FunctionName.Text, out var functionTransformer) &&
            functionTransformer(e, ctx) is { } transformed)
        {
            return transformed;
        }

        var funcName = e.FunctionName.Text;
        // The emitted name is always the alias out value, even when the lookup fails. In that case
        // the call is still built, with every argument translated, and then flagged with the
        // original name.
        var hasAlias = ctx.TryGetRenaming(funcName, out var alias);
        var functionNameExpr = SqlEmit.Instance.SingleNameExpr((SqlIdent)alias);
        var argsList = e.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();
        var funcExpr = SqlEmit.Instance.FunctionExpr(functionNameExpr, SqlEmit.Instance.ArgumentList(argsList));

        if (!hasAlias)
        {
            // Unsupported function with no alias registered.
            return ctx.AddEwiToExpression(funcExpr, EtlIssues.ConceptNotSupported, funcName);
        }

        // power has a registered rename but is still marked as needing its function defined.
        if (string.Equals(funcName, "power", StringComparison.OrdinalIgnoreCase))
            return ctx.AddEwiToExpression(funcExpr, EtlIssues.FunctionConceptNeedsToBeDefined);
        return funcExpr;
    }

    /// <summary>
    /// Quoted text that contains a newline or carriage return has its outer single quotes stripped
    /// and becomes an NlString. For example, 'a' + LF + 'b' in quotes gives the inner text a + LF +
    /// b. Text without the wrapping quotes, or without line breaks, stays a plain string literal
    /// with its quotes kept.
    /// </summary>
    private static SqlExpr BuildStringLiteralExpr(string quotedText)
    {
        if (quotedText.AsSpan().ContainsAny('\n', '\r') && quotedText.Length >= 2 &&
            quotedText[0] == '\'' && quotedText[^1] == '\'')
        {
            var inner = quotedText[1..^1];
            return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.NlString(inner));
        }

        return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(quotedText, Miberia.AnsiSql.AST.LiteralKind.String));
    }

    /// <summary>
    /// Integer and real literals both map to Number. Any other kind throws before the string check
    /// below runs.
    /// </summary>
    private SqlExpr TranslateLiteral(InfExprLiteralExpr literal, TranslationContext ctx)
    {
        var litKind = literal.Value.Kind switch
        {
            LiteralKind.Number => Miberia.AnsiSql.AST.LiteralKind.Number,
            LiteralKind.RealNumber => Miberia.AnsiSql.AST.LiteralKind.Number,
            LiteralKind.String => Miberia.AnsiSql.AST.LiteralKind.String,
            _ => throw new NotImplementedException()
        };
        // Backslashes are plain characters in Informatica strings, so they are escaped for the SQL literal.
        var valueText = literal.Value.Text;
        // Only string literals are escaped. For example, 'C:\dir' becomes 'C:\\dir' before the
        // line-break check, and the quotes are unaffected.
        if (literal.Value.Kind == LiteralKind.String)
            return BuildStringLiteralExpr(valueText.Replace("\\", "\\\\"));
        return SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(valueText, litKind));
    }

    /// <summary>
    /// With exactly one argument, abort becomes a null literal carrying an issue marker, and the
    /// argument itself is not translated. Any other count returns null, which sends the call down
    /// the generic path in TranslateFunctionExpr.
    /// </summary>
    private SqlExpr TranslateAbortFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count != 1)
            return null;

        var nullLiteral = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(InformaticaNullIdentifier, Miberia.AnsiSql.AST.LiteralKind.Null));
        return ctx.AddEwiToExpression(nullLiteral, EtlIssues.AbortFunctionNotImplemented);
    }

    /// <summary>
    /// Follows the same one-argument rule as abort, but attaches the error-function issue to the
    /// null literal.
    /// </summary>
    private SqlExpr TranslateErrorFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count != 1)
            return null;

        var nullLiteral = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(InformaticaNullIdentifier, Miberia.AnsiSql.AST.LiteralKind.Null));
        return ctx.AddEwiToExpression(nullLiteral, EtlIssues.ErrorFunctionNotImplemented);
    }

    /// <summary>
    /// Appends a block comment to the comments on the right side of the expression and returns the
    /// result of ApplyToComments.
    /// </summary>
    private static SqlExpr AddBlockCommentToTheRight(SqlExpr expr, string commentText)
        => expr.ApplyToComments(right: c => c.Add(SqlEmit.Instance.BlockComment(commentText)));

    /// <summary>
    /// Accepts 3 to 7 arguments. Other counts return null and fall back to the generic call path.
    /// </summary>
    private SqlExpr TranslateMakeDateTimeFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count is < 3 or > 7)
            return null;

        // Every accepted argument is translated in order and passed to TIMESTAMP_NTZ_FROM_PARTS.
        var timestampFunction = SqlEmit.Instance.SingleNameExpr((SqlIdent)"TIMESTAMP_NTZ_FROM_PARTS");
        var argumentList = new List<SqlArgument>();
        for (var i = 0; i < call.Args.Count; i++)
        {
            argumentList.Add(SqlEmit.Instance.Argument(Translate(call.Args[i], ctx)));
        }

        // Short lists are padded with numeric 0 up to six arguments. For example, (year, month,
        // day) becomes (year, month, day, 0, 0, 0). Lists of six or seven arguments pass through
        // unchanged.
        while (argumentList.Count < 6)
        {
            argumentList.Add(SqlEmit.Instance.Argument(SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("0", Miberia.AnsiSql.AST.LiteralKind.Number))));
        }

        return SqlEmit.Instance.FunctionExpr(timestampFunction, SqlEmit.Instance.ArgumentList(argumentList.ToArray()));
    }
}
