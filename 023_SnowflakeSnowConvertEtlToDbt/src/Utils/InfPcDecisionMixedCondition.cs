// Written from its caller (no file of the first commit holds it): InfPcDecisionTaskTranslator tries it
// after InfPcStatusCondition, for a condition that ANDs/ORs task status predicates with variable leaves.
using Miberia.AnsiSql.AST;

using Snowflake.SnowConvert.InfExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

internal static class InfPcDecisionMixedCondition
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Translates an AND/OR tree whose leaves are status predicates (through InfPcStatusCondition)
    /// or other conditions (through <paramref name="translateLeaf"/>). Returns null when a leaf does
    /// not translate, or when no leaf is a status predicate (the generic path handles that).
    /// </summary>
    public static SqlExpr? TryTranslate(
        InfExprExpression ast,
        Func<string, string?> resolveDdlName,
        Func<InfExprExpression, SqlExpr?> translateLeaf)
    {
        var hasStatus = false;
        var result = Translate(ast, resolveDdlName, translateLeaf, ref hasStatus);
        return hasStatus ? result : null;
    }

    private static SqlExpr? Translate(
        InfExprExpression ast,
        Func<string, string?> resolveDdlName,
        Func<InfExprExpression, SqlExpr?> translateLeaf,
        ref bool hasStatus)
    {
        ast = InfPcWorkflowLinkSql.UnwrapParentheses(ast);
        if (ast is InfExprBinaryOperation binary and (InfExprAnd or InfExprOr))
        {
            var left = Translate(binary.Left, resolveDdlName, translateLeaf, ref hasStatus);
            var right = left is null ? null : Translate(binary.Right, resolveDdlName, translateLeaf, ref hasStatus);
            if (left is null || right is null)
            {
                return null;
            }

            return ast is InfExprAnd
                ? Sql.And(Sql.ParenthesizedExpr(new[] { left }), Sql.ParenthesizedExpr(new[] { right }))
                : Sql.Or(Sql.ParenthesizedExpr(new[] { left }), Sql.ParenthesizedExpr(new[] { right }));
        }

        if (InfPcStatusCondition.TryMatchComparison(ast, out _, out _, out _))
        {
            var status = InfPcStatusCondition.TryTranslate(ast, resolveDdlName);
            hasStatus |= status is not null;
            return status;
        }

        return translateLeaf(ast);
    }
}
