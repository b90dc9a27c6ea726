/*
 * Flattens a tree of AND expressions into its separate conjuncts, in left-to-right order.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.RSToSnow;

public static class RSSqlExpr
{
    /// <summary>
    /// Recurses into both sides of each SqlAnd, so (a AND b) AND c yields a, b, c. A null input
    /// yields nothing, and a non-AND expression yields itself.
    /// </summary>
    public static IEnumerable<SqlExpr> SplitConjuncts(this SqlExpr? expression)
    {
        if (expression is SqlAnd andExpr)
        {
            foreach (var expr in SplitConjuncts(andExpr.Left))
            {
                yield return expr;
            }
            foreach (var expr in SplitConjuncts(andExpr.Right))
            {
                yield return expr;
            }
        }
        else if (expression is not null)
        {
            yield return expression;
        }
    }
}
