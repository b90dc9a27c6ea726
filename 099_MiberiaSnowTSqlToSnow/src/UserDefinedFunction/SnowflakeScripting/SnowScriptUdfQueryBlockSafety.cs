using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Constrains how helper calls land inside a single query block. When the same helper is invoked with the
/// same arguments more than once in one expression's query block, each helper call is rebuilt as a scalar
/// subquery so that every occurrence is evaluated in its own block. A rebuild that cannot be completed, or
/// that still leaves repeated calls in the block, returns null so the caller can escalate.
/// </summary>
public static class SnowScriptUdfQueryBlockSafety
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public static SqlExpr MakeQueryBlockSafe(SqlExpr expr, Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        if (!HasRepeatedCall(expr, isHelperCall)) return expr;

        // Isolation changes the tree only when a repeat exists, so expressions without repeats
        // keep their exact shape.
        var isolated = IsolateCalls(expr, isHelperCall, ctx);
        // Return null when the rebuild fails or still repeats a call: the caller escalates.
        if (isolated is null || HasRepeatedCall(isolated, isHelperCall)) return null;
        return isolated;
    }

    public static bool HasRepeatedCall(SqlExpr expr, Func<SqlFunctionExpr, bool> isHelperCall)
    {
        var calls = new List<SqlFunctionExpr>();
        CollectCallsInBlock(expr, isHelperCall, calls);
        // Pairwise structural comparison is quadratic in the number of calls, and any one matching
        // pair is enough to report a repeat.
        for (var i = 0; i < calls.Count; i++)
            for (var j = i + 1; j < calls.Count; j++)
                if (calls[i].SEquals(calls[j])) return true;
        return false;
    }

    /// <summary>Collects helper calls in the query block only: a nested select starts a new block, so its
    /// calls belong to that block and are not descended into here.</summary>
    private static void CollectCallsInBlock(ICompound node, Func<SqlFunctionExpr, bool> isHelperCall,
        List<SqlFunctionExpr> calls)
    {
        // A nested select opens its own query block, so identical calls inside it are not repeats
        // of calls out here.
        if (node is SqlSelectExpr) return;
        if (node is SqlFunctionExpr fn && isHelperCall(fn)) calls.Add(fn);
        foreach (var child in node.Children(false)) CollectCallsInBlock(child, isHelperCall, calls);
    }

    /// <summary>Rebuilds an expression so that every helper call becomes a scalar subquery over the same call;
    /// every call-containing ancestor of a supported kind is rebuilt with the lifted parts, and a call-free
    /// expression is returned as is. Returns null when a call sits inside an unsupported construct.</summary>
    private static SqlExpr IsolateCalls(SqlExpr expr, Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        // Each helper call is lifted into its own scalar subquery, so two identical calls become
        // two separate query blocks that no longer share one evaluation.
        if (expr is SqlFunctionExpr fn && isHelperCall(fn))
        {
            // The lifted call opens its own block: repeated helper calls in its arguments are isolated
            // first, so that block holds no repeats.
            if (!HasRepeatedCall(fn, isHelperCall)) return AsScalarSubquery(fn);
            return RebuildFunction(fn, isHelperCall, ctx) is SqlFunctionExpr rebuilt ? AsScalarSubquery(rebuilt) : null;
        }
        // A call-free subtree is returned unchanged, so unsupported node kinds only fail when they
        // actually hold a helper call.
        if (!ContainsCall(expr, isHelperCall)) return expr;

        switch (expr)
        {
            case SqlBinaryOperation b:
                return RebuildBinary(b, isHelperCall, ctx);
            case SqlParenthesizedExpr p:
                return RebuildParenthesized(p, isHelperCall, ctx);
            case SqlParenthesizedBooleanValueExpression pb:
                return RebuildBooleanParenthesized(pb, isHelperCall, ctx);
            case SqlInPredicate i:
                return RebuildInPredicate(i, isHelperCall, ctx);
            case SqlCaseExpr c:
                return RebuildCaseExpr(c, isHelperCall, ctx);
            case SqlFunctionExpr f:
                // A non-helper call that contains a helper call: its arguments are rebuilt.
                return RebuildFunction(f, isHelperCall, ctx);
            default:
                return null; // A call inside any other construct cannot be isolated.
        }
    }

    /// <summary>Both operands are isolated and the operation is copied with the rebuilt operands.</summary>
    private static SqlExpr RebuildBinary(SqlBinaryOperation binary, Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        var left = IsolateCalls(binary.Left, isHelperCall, ctx);
        var right = IsolateCalls(binary.Right, isHelperCall, ctx);
        // Both operands are isolated before this check, so one failing side fails the whole
        // operation even when the other side succeeded.
        if (left is null || right is null) return null;
        return binary.Copy(left, right, ctx);
    }

    /// <summary>Parenthesized expressions keep their explicit shape; only the inner expression sequence is
    /// isolated.</summary>
    private static SqlExpr RebuildParenthesized(SqlParenthesizedExpr parenthesized, Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        var builder = new SequenceBuilder<SqlExpr, SqlComma>(null);
        foreach (var inner in parenthesized.Expr)
        {
            var rebuilt = IsolateCalls(inner, isHelperCall, ctx);
            // One inner expression that cannot be isolated fails the whole parenthesized list; a
            // partial list is never built.
            if (rebuilt is null) return null;
            builder.Add(rebuilt);
        }
        return parenthesized.Copy(builder.Build(), ctx);
    }

    private static SqlExpr RebuildBooleanParenthesized(SqlParenthesizedBooleanValueExpression parenthesized,
        Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        var inner = IsolateCalls(parenthesized.BooleanValueExpression, isHelperCall, ctx);
        return inner is null ? null : parenthesized.Copy(inner, ctx);
    }

    /// <summary>The row value and the in-value side are isolated independently.</summary>
    private static SqlExpr RebuildInPredicate(SqlInPredicate inPredicate, Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        var left = IsolateCalls(inPredicate.RowValuePredicand, isHelperCall, ctx);
        var right = IsolateCalls(inPredicate.InPredicateValue, isHelperCall, ctx);
        // The middle argument of Copy is passed as null.
        return left is null || right is null ? null : inPredicate.Copy(left, null, right, ctx);
    }

    /// <summary>The case operand, every option condition and every option value isolate independently; a
    /// call that cannot be isolated safely fails the whole case.</summary>
    private static SqlExpr RebuildCaseExpr(SqlCaseExpr caseExpr, Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        // A searched case has no operand, so it stays null and is passed on as an empty option.
        SqlExpr operand = null;
        if (caseExpr.Expr.HasValue)
        {
            operand = IsolateCalls(caseExpr.Expr.Value, isHelperCall, ctx);
            if (operand is null) return null;
        }

        var options = new List<SqlCaseOption>();
        foreach (var option in caseExpr.CaseOption)
        {
            switch (option)
            {
                case SqlCaseWhen whenOption: {
                    var condition = IsolateCalls(whenOption.Condition, isHelperCall, ctx);
                    var value = IsolateCalls(whenOption.Expr, isHelperCall, ctx);
                    if (condition is null || value is null) return null;
                    options.Add(whenOption.Copy(condition, value, ctx));
                    break;
                }
                case SqlCaseElse els: {
                    var elseValue = IsolateCalls(els.Expr, isHelperCall, ctx);
                    if (elseValue is null) return null;
                    options.Add(els.Copy(elseValue, ctx));
                    break;
                }
                default:
                    // An option kind other than WHEN or ELSE fails the whole case rather than
                    // being dropped, which would change the result.
                    return null;
            }
        }
        return caseExpr.Copy((Option<SqlExpr>)operand, Sequence.Create(options), ctx);
    }

    /// <summary>Only scalar argument expressions are isolated: the name stays verbatim and other argument
    /// kinds keep their position by being kept as is. A helper call inside such another argument kind fails
    /// the whole rebuild.</summary>
    private static SqlExpr RebuildFunction(SqlFunctionExpr function, Func<SqlFunctionExpr, bool> isHelperCall, TSqlToSnowContext ctx)
    {
        var builder = new SequenceBuilder<SqlArgumentBase, SqlComma>(null);
        foreach (var argument in function.ArgumentList.Arguments)
        {
            if (argument is not SqlArgument scalar)
            {
                // A non-scalar argument is kept unchanged only when it holds no helper call, since
                // such an argument cannot be rebuilt.
                if (ContainsCall(argument, isHelperCall)) return null;
                builder.Add(argument);
                continue;
            }
            var rebuilt = IsolateCalls(scalar.Expr, isHelperCall, ctx);
            if (rebuilt is null) return null;
            // Each argument is copied around its rebuilt expression so its position in the list is
            // preserved.
            builder.Add(scalar.Copy(null, rebuilt, ctx));
        }
        // A non-helper function is rebuilt with the new argument list, while its name stays as
        // written.
        return function.Copy(null, Sql.ArgumentList(builder.Build(), default), ctx);
    }

    /// <summary> <c>(SELECT call)</c>: the call wrapped in a scalar subquery. </summary>
    private static SqlExpr AsScalarSubquery(SqlFunctionExpr call)
    {
        var builder = new SequenceBuilder<SqlExpr, SqlComma>(null);
        builder.Add(call);
        // The select body is built with a single item, the call itself, and no FROM clause, which
        // gives the form (SELECT call).
        return Sql.SelectExpr(
            Sql.Select(
                Sql.SelectBody(null,
                    builder.Build(),
                    null)));
    }

    private static bool ContainsCall(ICompound node, Func<SqlFunctionExpr, bool> isHelperCall)
    {
        // A helper call found here ends the search without descending into it, and unlike block
        // collection this search also walks into nested selects.
        if (node is SqlFunctionExpr fn && isHelperCall(fn)) return true;
        foreach (var child in node.Children(false))
            if (ContainsCall(child, isHelperCall)) return true;
        return false;
    }
}
