/*
 * Lists the table factors reached directly from a FROM element by recursing through joins and
 * parentheses, yielding them lazily from left to right.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow;

internal static class OraFromClauseUtils
{
    /// <summary>
    /// Walks the join tree looking for the immediate table factors of the
    /// outer query, without crossing into subqueries or derived tables.
    /// </summary>
    public static IEnumerable<SqlTableFactor> DirectFactors(SqlFromElement element)
    {
        // Any other element kind yields nothing. A matched factor is returned whole, and nothing
        // inside it is examined.
        switch (element)
        {
            case SqlJoinedTable joined:
                foreach (SqlTableFactor factor in DirectFactors(joined.TableReference))
                {
                    yield return factor;
                }

                // The right-hand side may be null, in which case it is skipped. For A JOIN B the
                // order is A, then B.
                SqlTableReference right = joined.Join.TableReference2.Value;
                if (right is not null)
                {
                    foreach (SqlTableFactor factor in DirectFactors(right))
                    {
                        yield return factor;
                    }
                }
                break;

            case SqlParenthesizedJoinedTable parenthesized:
                foreach (SqlTableFactor factor in DirectFactors(parenthesized.Element))
                {
                    yield return factor;
                }
                break;

            case SqlTableFactor factor:
                yield return factor;
                break;
        }
    }
}
