using Miberia.AnsiSql.AST;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// The top-level AND operands of a condition (written from its caller, RSSelectBodyReplacer): a AND (b AND c)
/// gives a, b and c; an operand under OR or NOT stays whole; a null condition gives none.
/// </summary>
public static class SqlExprConjuncts
{
    public static IEnumerable<SqlExpr> SplitConjuncts(this SqlExpr? expression)
    {
        if (expression is null)
            yield break;
        if (expression is SqlAnd and)
        {
            foreach (var conjunct in and.Left.SplitConjuncts())
                yield return conjunct;
            foreach (var conjunct in and.Right.SplitConjuncts())
                yield return conjunct;
            yield break;
        }
        yield return expression;
    }
}
