/*
 * Turns the parsed DataStage BASIC expression tree into Snowflake SQL expression nodes, and holds
 * the small helpers that build SQL function calls and casts. A source is accepted only when it
 * parsed without errors into exactly one expression. That expression is then sent by node type to
 * a per-kind translator, and function calls go through the `translators` lookup. Any node that
 * cannot be handled is recorded on the shared context and replaced by the `_` placeholder.
 * `TranslateOutcome` checks that context after translating to report success or failure.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.Ds.DsBasicExpr.AST;
using Operator = Snowflake.Ds.DsBasicExpr.AST.Operator;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

public abstract partial class BaseDsBasicExpressionTranslator
{
    /// <summary>
    /// Renders a number as text with no padding zeros. It takes the digits of ABS(d), strips
    /// leading zeros from the integer part and trailing zeros from the fraction, and then adds '-'
    /// back when d &lt; 0. Example: -12.500 gives abs '12.500', integer part '12', fraction
    /// RTRIM('500','0') = '5', then '12.5', and finally '-12.5'. For 3.000 the result is '3.',
    /// which the outer RTRIM of '.' cuts to '3'. A zero d returns '0' directly.
    /// </summary>
    private static SqlExpr EmitDecimalToStringSuppressZero(SqlExpr d)
    {
        var abs = CallFn("TO_VARCHAR", CallFn("ABS", d));
        var zero = Sql.LiteralExpr(Sql.Literal("0"));
        var empty = Sql.LiteralExpr(Sql.Literal(string.Empty));
        var dot = Sql.LiteralExpr(Sql.Literal("."));
        var dash = Sql.LiteralExpr(Sql.Literal("-"));

        var intPart = CallFn("SPLIT_PART", abs, dot, Sql.LiteralExpr(Sql.Literal(1)));
        var decPart = CallFn("SPLIT_PART", abs, dot, Sql.LiteralExpr(Sql.Literal(2)));

        // LTRIM of '0' on an all-zero part such as the '0' in 0.5 leaves an empty string, so this
        // puts back a single '0' and the result is '0.5' rather than '.5'.
        SqlExpr CaseOnEmptyZero(SqlExpr value)
            => BuildIff(Sql.Eql(value, empty), zero, value);

        var intStr = CaseOnEmptyZero(CallFn("LTRIM", intPart, zero));
        var decStrFull = CaseOnEmptyZero(CallFn("LTRIM", abs, zero));
        var decStrVoided = CallFn("RTRIM", CallFn("CONCAT", intStr, dot, CallFn("RTRIM", decPart, zero)), dot);

        // POSITION returns 0 when abs has no '.', and then there is no fraction to trim, so only
        // the leading zeros of the whole string are stripped.
        var decStr = Sql.CaseExpr(null, new SqlCaseOption[] {
            Sql.CaseWhen(Sql.Eql(CallFn("POSITION", dot, abs), Sql.LiteralExpr(Sql.Literal(0))), decStrFull),
            Sql.CaseElse(decStrVoided) });

        var nonZeroFormatted = CallFn("CONCAT",
            Sql.CaseExpr(null, new SqlCaseOption[] { Sql.CaseWhen(Sql.Lt(d, Sql.LiteralExpr(Sql.Literal(0))), dash), Sql.CaseElse(empty) }),
            decStr);

        return Sql.CaseExpr(null, new SqlCaseOption[] {
            Sql.CaseWhen(Sql.NullPredicate(d, Sql.NullPredicateIsNotNull()), Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null))),
            Sql.CaseWhen(Sql.Eql(d, Sql.LiteralExpr(Sql.Literal(0))), zero),
            Sql.CaseElse(nonZeroFormatted) });
    }

    /// <summary>
    /// Builds NAME(arg1, …, argN) in the order given. It is the variadic form of the fixed-arity
    /// builders below.
    /// </summary>
    private static SqlExpr CallFn(string name, params SqlExpr[] args)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(args.Select(arg => Sql.Argument(arg)).ToArray()));

    /// <summary>
    /// Atoms such as names, literals, member access and existing parentheses are returned as they
    /// are. Anything else is wrapped so that a following cast applies to the whole expression.
    /// Without the wrap, a + b would cast only b.
    /// </summary>
    private static SqlExpr ParenthesizeIfNeededForCast(SqlExpr expr)
    {
        if (expr is SqlParenthesizedExpr or SqlSingleNameExpr or SqlLiteralExpr or SqlMemberAccessExpr)
        {
            return expr;
        }

        return Sql.ParenthesizedExpr(new[] { expr });
    }

    private static SqlExpr CastToVarchar(SqlExpr expr)
        => Sql.ExplicitCast(expr, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VarChar)));

    /// <summary>
    /// TRY_TO_DOUBLE yields NULL instead of raising an error when its input cannot be parsed as a
    /// number.
    /// </summary>
    private static SqlExpr BuildTryToDouble(SqlExpr expr)
        => Sql.FunctionExpr(Sql.SingleNameExpr("TRY_TO_DOUBLE"), Sql.ArgumentList(Sql.Argument(expr)));

    private static SqlExpr BuildIff(SqlExpr condition, SqlExpr thenExpr, SqlExpr elseExpr)
        => Sql.FunctionExpr(Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(Sql.Argument(condition), Sql.Argument(thenExpr), Sql.Argument(elseExpr)));

    private static SqlExpr BuildToDecimal(SqlExpr valueExpr, SqlExpr precisionLiteral, SqlExpr scaleLiteral)
        => Sql.FunctionExpr(Sql.SingleNameExpr("TO_DECIMAL"),
            Sql.ArgumentList(Sql.Argument(valueExpr), Sql.Argument(precisionLiteral), Sql.Argument(scaleLiteral)));

    private static SqlExpr BuildScaleFn(string functionName, SqlExpr valueExpr, SqlExpr scaleLiteral)
        => Sql.FunctionExpr(Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(Sql.Argument(valueExpr), Sql.Argument(scaleLiteral)));

    /// <summary>
    /// Returns null for anything that is not a quoted string literal. For a string literal it drops
    /// the first and last characters of the raw text, so 'abc' becomes abc. Text shorter than two
    /// characters is returned unchanged.
    /// </summary>
    private static string TryReadStringLiteralValue(DsBasicExprExpression arg)
    {
        if (arg is not DsBasicExprLiteralExpr { Value: { Kind: Snowflake.Ds.DsBasicExpr.AST.LiteralKind.SingleQuoteString or Snowflake.Ds.DsBasicExpr.AST.LiteralKind.DoubleQuoteString or Snowflake.Ds.DsBasicExpr.AST.LiteralKind.BackslashString } literal })
        {
            return null;
        }

        var text = literal.Text;
        return text.Length >= 2 ? text.Substring(1, text.Length - 2) : text;
    }

    private static SqlExpr BuildCoalesce(SqlExpr expr, SqlExpr fallback)
        => Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"),
            Sql.ArgumentList(Sql.Argument(expr), Sql.Argument(fallback)));

    /// <summary>
    /// Translates a source into an explicit success/failure result. This is the
    /// outcome-shaped counterpart to <see cref="Translate"/>.
    /// </summary>
    public DsBasicTranslationOutcome TranslateOutcome(DsBasicExprSource exprSource, DsxBasicExpressionTranslationContext ctx)
    {
        // The source is accepted only when it has no parse errors and its root program holds
        // exactly one expression. Zero or several expressions fall through to Unsupported.
        if (exprSource is { Errors.Count: 0, Root: DsBasicExprProg { Exprs.Count: 1 } prog })
        {
            return TranslateOutcome(prog.Exprs[0], ctx);
        }

        return DsBasicTranslationOutcome.Unsupported("Cannot translate expression source");
    }

    /// <summary>
    /// Translates an expression into an explicit success/failure result.
    /// </summary>
    public DsBasicTranslationOutcome TranslateOutcome(DsBasicExprExpression expr, DsxBasicExpressionTranslationContext ctx)
    {
        // Translation reports failure only through ctx.UnsupportedReason, so the check must come
        // after Translate has walked the whole tree.
        var expression = Translate(expr, ctx);
        return ctx.UnsupportedReason is null
            ? DsBasicTranslationOutcome.Success(expression)
            : DsBasicTranslationOutcome.Unsupported(ctx.UnsupportedReason);
    }

    /// <summary>
    /// When the source itself is rejected, the placeholder is returned without anything being
    /// marked on ctx.
    /// </summary>
    public SqlExpr Translate(DsBasicExprSource exprSource, DsxBasicExpressionTranslationContext ctx)
        => TranslateOutcome(exprSource, ctx) is DsBasicTranslationSuccess success
            ? success.Expression
            : UnsupportedPlaceholder();

    /// <summary>
    /// A null expr matches no type pattern, so it reaches the default arm and is reported as
    /// "unknown expression".
    /// </summary>
    public SqlExpr Translate(DsBasicExprExpression expr, DsxBasicExpressionTranslationContext ctx)
        => expr switch
        {
            DsBasicExprUnaryExpr unaryExpr => TranslateUnaryExpr(unaryExpr, ctx),
            DsBasicExprNot notExpr => TranslateNotExpr(notExpr, ctx),
            DsBasicExprNestedExpr nestedExpr => TranslateNestedExpr(nestedExpr, ctx),
            DsBasicExprIfExpression ifExpression => TranslateIfExpression(ifExpression, ctx),
            DsBasicExprIdentRef identRef => TranslateIdRef(identRef, ctx),
            DsBasicExprBinaryExpr { Left: var left, Operator: var op, Right: var right } =>
                TranslateBinaryExpression(left, op, right, ctx),
            DsBasicExprKeywordBinaryExpr { Left: var left, Operator: var op, Right: var right } =>
                TranslateKeywordBinaryExpression(left, op, right, ctx),
            DsBasicExprNullPredicate nullPredicate => TranslateNullPredicate(nullPredicate, ctx),
            DsBasicExprLiteralExpr literalExpr => TranslateLiteral(literalExpr.Value, ctx),
            DsBasicExprAtVariable atVariable => TranslateAtVariable(atVariable),
            DsBasicExprCall funcCall => TranslateCall(funcCall, ctx),
            DsBasicExprSubstringAccess substringAccess => TranslateSubstringAccess(substringAccess, ctx),
            _ => Unsupported(ctx, expr?.GetType().Name ?? "unknown expression")
        };

    /// <summary>
    /// The name `_` marks where SQL could not be produced. It is returned together with a reason
    /// recorded on the context.
    /// </summary>
    private static SqlExpr UnsupportedPlaceholder() => Sql.SingleNameExpr("_");

    private SqlExpr Unsupported(DsxBasicExpressionTranslationContext ctx, string reason)
    {
        ctx.MarkUnsupported(reason);
        return UnsupportedPlaceholder();
    }

    /// <summary>
    /// Unary plus is dropped. '!' maps to SQL NOT. The default arm reports the operator's type
    /// name, not its kind.
    /// </summary>
    private SqlExpr TranslateUnaryExpr(DsBasicExprUnaryExpr unaryExpr, DsxBasicExpressionTranslationContext ctx)
        => unaryExpr.Operator.Kind switch
        {
            Operator.Plus => Translate(unaryExpr.Expr, ctx),
            Operator.Minus => Sql.Negate(Translate(unaryExpr.Expr, ctx)),
            Operator.Exclamation => Sql.Not(Translate(unaryExpr.Expr, ctx)),
            _ => Unsupported(ctx, unaryExpr.Operator.GetType().Name)
        };

    private SqlExpr TranslateNotExpr(DsBasicExprNot notExpr, DsxBasicExpressionTranslationContext ctx)
        => Sql.Not(Translate(notExpr.Expr, ctx));

    private SqlExpr TranslateNestedExpr(DsBasicExprNestedExpr nestedExpr, DsxBasicExpressionTranslationContext ctx)
        => Sql.ParenthesizedExpr(new[] { Translate(nestedExpr.Expr, ctx) });

    /// <summary>
    /// The three parts are translated in order, so an unsupported condition is recorded before the
    /// branches are visited. The result is the same IFF shape that BuildIff produces.
    /// </summary>
    private SqlExpr TranslateIfExpression(DsBasicExprIfExpression ifExpression, DsxBasicExpressionTranslationContext ctx)
    {
        var condition = Translate(ifExpression.Condition, ctx);
        var thenExpr = Translate(ifExpression.ThenExpr, ctx);
        var elseExpr = Translate(ifExpression.ElseExpr, ctx);

        return Sql.FunctionExpr(Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(Sql.Argument(condition), Sql.Argument(thenExpr), Sql.Argument(elseExpr)));
    }

    private SqlExpr TranslateCall(DsBasicExprCall call, DsxBasicExpressionTranslationContext ctx)
    {
        // Functions are looked up by the raw text of their name. Any name that is not registered
        // goes to EmitUnsupportedCall.
        if (translators.TryGetValue(call.FunctionName.Text, out var handler))
        {
            return handler(call, ctx);
        }

        return EmitUnsupportedCall(call, ctx);
    }

    private SqlExpr TranslateSubstringAccess(DsBasicExprSubstringAccess substringAccess, DsxBasicExpressionTranslationContext ctx)
    {
        var indices = substringAccess.Indices;
        // The number of indices selects the form: one index is a tail, two are a start/length
        // slice, and three are field extraction. Any other count keeps the translated string and
        // attaches a translation issue to it instead of replacing it with the placeholder.
        return indices.Count switch
        {
            1 => TranslateSubstringTail(substringAccess.Str, indices[0], ctx),
            2 => TranslateSubstringSlice(substringAccess.Str, indices[0], indices[1], ctx),
            3 => TranslateFieldExtraction(substringAccess.Str, indices[0], indices[1], indices[2], ctx),
            _ => ctx.AddEwiToExpression(
                Translate(substringAccess.Str, ctx),
                IssueName.TranslationErrorDsx,
                $"Substring access with {indices.Count} indices")
        };
    }
}
