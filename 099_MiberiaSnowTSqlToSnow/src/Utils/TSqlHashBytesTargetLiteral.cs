using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Doubles the backslashes in the quoted literals of a conversion target, so each keeps its bytes
/// once backslash escapes are read.
/// </summary>
public static class TSqlHashBytesTargetLiteral
{
    private const char Backslash = '\\';

    /// <summary>
    /// Rewrites <paramref name="target"/>'s quoted literals so their backslashes are escaped, or
    /// reports when one cannot be reached.
    /// </summary>
    /// <param name="target">The conversion target, possibly wrapped in <c>CONVERT</c>/<c>CAST</c>.</param>
    /// <param name="ctx">The translation context, for the substituted nodes' copy tracker.</param>
    /// <param name="result">The rewritten target, or <paramref name="target"/> unchanged when there was nothing to do.</param>
    /// <returns>
    /// <c>false</c> when a literal carrying a backslash cannot be rewritten; <paramref name="result"/>
    /// is then <paramref name="target"/>.
    /// </returns>
    public static bool TryEscapeLiterals(SqlExpr target, TSqlToSnowContext ctx, out SqlExpr result)
    {
        result = target;
        // A target with no backslash in any quoted literal is returned as it is and counts as
        // success.
        return !CarriesBackslash(target) || TryRewrite(target, ctx, out result);
    }

    /// <summary>
    /// Whether the expression is, or contains, a quoted literal carrying a backslash.
    /// </summary>
    private static bool CarriesBackslash(SqlExpr target)
        => target is SqlLiteralExpr literal && NeedsEscaping(literal)
           || target.Descendants().OfType<SqlLiteralExpr>().Any(static literal => NeedsEscaping(literal));

    /// <summary>
    /// Whether a quoted literal carries a backslash, which is the only character needing an escape.
    /// </summary>
    private static bool NeedsEscaping(SqlLiteralExpr literal)
    {
        var text = literal.Literal.Text;
        return text is ['\'', .., '\''] && text.Contains(Backslash);
    }

    /// <summary>
    /// Rewrites the literals reached through casts, binary operations and function arguments, and
    /// reports a backslash it cannot reach.
    /// </summary>
    private static bool TryRewrite(SqlExpr target, TSqlToSnowContext ctx, out SqlExpr result)
    {
        switch (target)
        {
            case SqlLiteralExpr literal when NeedsEscaping(literal):
                // The quotes are stripped before escaping; the emitter is left to add them back
                // around the escaped text.
                result = Sql.LiteralExpr(Escape(literal.Literal.Text[1..^1]));
                return true;

            // The operand is rewritten only when it has a value; a failed rewrite falls through
            // the later cases to the default.
            case SqlCastSpecification { CastOperand.Operand: { HasValue1: true, Value1: var operand } } cast
                when TryRewrite(operand, ctx, out var newOperand):
                result = cast.Copy(
                    castOperand: Sql.CastOperand(newOperand),
                    target: null,
                    trackerTokenSource: ctx);
                return true;

            case SqlExplicitCast cast when TryRewrite(cast.Expr, ctx, out var newOperand):
                result = cast.Copy(
                    expr: newOperand,
                    dataType: null,
                    trackerTokenSource: ctx);
                return true;

            // Both sides must rewrite; if either fails, the operation falls to the default, which
            // fails when a backslash remains.
            case SqlBinaryOperation operation
                when TryRewrite(operation.Left, ctx, out var left) && TryRewrite(operation.Right, ctx, out var right):
                result = operation.Copy(left, right, trackerTokenSource: ctx);
                return true;

            case SqlFunctionExpr function:
                return TryRewriteFunction(function, ctx, out result);

            default:
                result = target;
                // A node that is not walked succeeds only when nothing under it carries a
                // backslash.
                return !CarriesBackslash(target);
        }
    }

    /// <summary>
    /// Rewrites the literals of a function's arguments, and reports failure when an argument cannot
    /// be rewritten.
    /// </summary>
    private static bool TryRewriteFunction(SqlFunctionExpr function, TSqlToSnowContext ctx, out SqlExpr result)
    {
        result = function;
        var arguments = new List<SqlArgumentBase>();

        foreach (var argumentBase in function.ArgumentList.Arguments)
        {
            if (argumentBase is not SqlArgument argument)
            {
                // An argument that is not plain cannot be copied, so the call succeeds unchanged
                // only when nothing in the function carries a backslash.
                return !CarriesBackslash(function);
            }

            if (!TryRewrite(argument.Expr, ctx, out var expression))
            {
                // One argument that cannot be rewritten fails the whole call; result is still the
                // original function.
                return false;
            }

            // Every argument is copied, even one without a backslash, so the new argument list
            // keeps its order and length.
            arguments.Add(argument.Copy(colon: null, expression, trackerTokenSource: ctx));
        }

        result = function.Copy(
            name: null,
            argumentList: Sql.ArgumentList(arguments),
            trackerTokenSource: ctx);
        return true;
    }

    /// <summary>Doubles each backslash in <paramref name="text"/>.</summary>
    private static string Escape(string text) => text.Replace(Backslash.ToString(), new string(Backslash, 2), StringComparison.Ordinal);

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
