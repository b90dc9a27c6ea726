/*
 * Recognizes three shapes of a transformer derivation that refers to its own target, named by
 * selfName. The first is an If on INROWNUM = 1 whose else branch is the target. The second is a
 * chain of Ifs that ends in the target and uses it nowhere else. The third is a sum of the target
 * and another term. Nested wrappers are unwrapped before each type test, and names match
 * case-insensitively on the part after the last dot.
 */
using System;
using Snowflake.Ds.DsBasicExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

internal static class DsxTransformerAccumulatorPatterns
{
    private const string InrownumName = "INROWNUM";
    private const string FirstRowNumber = "1";

    /// <summary>
    /// Strips nested wrappers to any depth, e.g. ((x)) becomes x, so that parentheses never block a
    /// match.
    /// </summary>
    internal static DsBasicExprExpression Unwrap(DsBasicExprExpression expression)
    {
        var current = expression;
        while (current is DsBasicExprNestedExpr nested)
        {
            current = nested.Expr;
        }
        return current;
    }

    /// <summary>
    /// True only when the whole expression is a single identifier; e.g. "lnk.Total" matches a
    /// selfName of "total".
    /// </summary>
    internal static bool IsBareSelf(DsBasicExprExpression expression, string selfName) =>
        Unwrap(expression) is DsBasicExprIdentRef id
        && string.Equals(UnqualifiedName(id.Id.Text), selfName, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Looks at every identifier anywhere in the tree; used to make sure the target appears only
    /// where a pattern allows it.
    /// </summary>
    internal static bool NamesSelf(DsBasicExprExpression expression, string selfName)
    {
        foreach (var identifier in DsBasicExpressionAst.CollectIdentifierTexts(expression))
        {
            if (string.Equals(UnqualifiedName(identifier), selfName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The then branch is returned unchecked and may itself name the target.
    /// </summary>
    internal static bool TryMatchPattern1(
        DsBasicExprExpression expression,
        string selfName,
        out DsBasicExprExpression thenExpr)
    {
        thenExpr = null;
        if (Unwrap(expression) is not DsBasicExprIfExpression ifExpr)
        {
            return false;
        }
        if (!IsInrownumEqualsOne(ifExpr.Condition))
        {
            return false;
        }
        if (!IsBareSelf(ifExpr.ElseExpr, selfName))
        {
            return false;
        }
        thenExpr = ifExpr.ThenExpr;
        return true;
    }

    /// <summary>
    /// Example: "If A Then 1 Else If B Then 2 Else self" matches, while "If A Then self Else self"
    /// does not, because the target appears in a then branch.
    /// </summary>
    internal static bool TryMatchPattern2(
        DsBasicExprExpression expression,
        string selfName,
        out DsBasicExprIfExpression ifRoot)
    {
        ifRoot = null;
        if (Unwrap(expression) is not DsBasicExprIfExpression ifExpr)
        {
            return false;
        }
        if (!IsKeepIf(ifExpr, selfName))
        {
            return false;
        }
        ifRoot = ifExpr;
        return true;
    }

    internal static bool TryMatchPattern3(
        DsBasicExprExpression expression,
        string selfName,
        out DsBasicExprExpression term)
    {
        term = null;
        // Only a Plus at the top level is considered, with the target on either side. "self +
        // self" fails because the other operand names the target.
        if (Unwrap(expression) is not DsBasicExprBinaryExpr binary
            || binary.Operator is not { Kind: Operator.Plus })
        {
            return false;
        }
        if (IsBareSelf(binary.Left, selfName) && !NamesSelf(binary.Right, selfName))
        {
            term = binary.Right;
            return true;
        }
        if (IsBareSelf(binary.Right, selfName) && !NamesSelf(binary.Left, selfName))
        {
            term = binary.Left;
            return true;
        }
        return false;
    }

    /// <summary>
    /// IsKeepIf and IsKeepElse recurse into each other. The chain succeeds only if every else path
    /// ends in the bare target.
    /// </summary>
    private static bool IsKeepIf(DsBasicExprIfExpression ifExpr, string selfName)
    {
        if (NamesSelf(ifExpr.Condition, selfName) || NamesSelf(ifExpr.ThenExpr, selfName))
        {
            return false;
        }
        return IsKeepElse(ifExpr.ElseExpr, selfName);
    }

    private static bool IsKeepElse(DsBasicExprExpression expression, string selfName)
    {
        var current = Unwrap(expression);
        if (IsBareSelf(current, selfName))
        {
            return true;
        }
        return current is DsBasicExprIfExpression nested && IsKeepIf(nested, selfName);
    }

    private static bool IsInrownumEqualsOne(DsBasicExprExpression condition)
    {
        if (Unwrap(condition) is not DsBasicExprBinaryExpr comparison
            || comparison.Operator is not { Kind: Operator.Eq })
        {
            return false;
        }
        // The INROWNUM variable must be on the left, so "1 = INROWNUM" does not match.
        if (Unwrap(comparison.Left) is not DsBasicExprAtVariable variable)
        {
            return false;
        }
        if (!string.Equals(variable.Name.Text, InrownumName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        // The "1" is matched only as an integer literal with the exact text "1", so forms such
        // as "01" do not match.
        return Unwrap(comparison.Right) is DsBasicExprLiteralExpr literal
            && literal.Value.Kind == LiteralKind.Integer
            && string.Equals(literal.Value.Text, FirstRowNumber, StringComparison.Ordinal);
    }

    /// <summary>
    /// "a.b.c" gives "c". A name with no dot, or one ending in a dot such as "abc.", is returned
    /// unchanged.
    /// </summary>
    private static string UnqualifiedName(string identifier)
    {
        int dot = identifier.LastIndexOf('.');
        return dot < 0 || dot == identifier.Length - 1
            ? identifier
            : identifier[(dot + 1)..];
    }
}
