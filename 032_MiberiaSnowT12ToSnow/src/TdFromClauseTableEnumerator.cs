using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Enumerates the actual table or query factors nested inside a Teradata FROM clause.
/// </summary>
public static class TdFromClauseTableEnumerator
{
    /// <summary>
    /// Returns the table or query factors of the FROM clause, descending into joined and
    /// parenthesized joined tables. Returns nothing when the clause or its tables are missing.
    /// </summary>
    public static IEnumerable<SqlTableOrQueryFactor> GetTables(SqlFromClause fromClause)
    {
        // A null clause or a null table list yields an empty sequence rather than throwing.
        if (fromClause?.Tables is null)
        {
            yield break;
        }

        // A stack is used instead of recursion, so factors come out in no fixed left-to-right
        // order; callers must not rely on order.
        var pending = new Stack<SqlTableReference>();
        foreach (var reference in fromClause.Tables)
        {
            // Entries that are not table references are dropped here and never visited.
            if (reference is SqlTableReference tableReference)
            {
                pending.Push(tableReference);
            }
        }

        while (pending.TryPop(out var node))
        {
            switch (node)
            {
                case SqlTableOrQueryFactor factor:
                    yield return factor;
                    break;
                case SqlJoinedTable joinedTable:
                    pending.Push(joinedTable.TableReference);
                    // A join without a second reference, such as a cross-join shape, contributes
                    // only its left side.
                    if (joinedTable.Join.TableReference2.HasValue)
                    {
                        pending.Push(joinedTable.Join.TableReference2.Value);
                    }
                    break;
                case SqlParenthesizedJoinedTable parenthesizedJoinedTable:
                    pending.Push(parenthesizedJoinedTable.Element);
                    break;
            }
        }
    }
}
