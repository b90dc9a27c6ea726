using Miberia.AnsiSql.AST;

namespace Miberia.Snow.PgToSnow;

public static class PgParenthesizedExprBind
{
    /// <summary>
    /// Walks an expression — recursing through <see cref=
    /// "SqlParenthesizedExpr"/> wrappers — and applies
    /// <paramref name="bindLeaf"/> to every non-wrapper leaf it reaches.
    /// When a wrapper is encountered the whole node is rebuilt through
    /// the tracker-aware <c>Copy</c> path.
    /// </summary>
    public static SqlExpr Recurse(SqlExpr expr, Func<SqlExpr, SqlExpr> bindLeaf, PgToSnowContext ctx)
    {
        // Leaves go straight to the callback; only wrappers are rebuilt.
        if (expr is not SqlParenthesizedExpr paren)
            return bindLeaf(expr);

        var inner = new List<SqlExpr>();
        foreach (var e in paren.Expr)
        {
            inner.Add(Recurse(e, bindLeaf, ctx));
        }
        // Children are rebuilt comma-separated in their original order, so the wrapper keeps its
        // arity.
        var newParen = Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(inner.ToArray());
        return paren.Copy(newParen, trackerTokenSource: ctx);
    }
}
