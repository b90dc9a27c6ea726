/*
 * Decides whether a select body is a top-level batch statement by walking its ancestors. The body
 * must be its SqlSelect's body, optionally wrapped by a WITH. That statement must be a TSqlsStat's
 * statement, and the stat must appear among its TSqlsBatch's statements.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static class BatchLevelSelectHelper
{
    public static bool IsBatchLevelSelectBody(SqlSelectBody body, SearchState state)
    {
        // A body with an INTO clause is never treated as batch-level.
        if (body.IntoClause is not null)
        {
            return false;
        }

        ArrayList<Zenletia.Common.AST.Compound>.Array parents = state.GetParents();
        int index = AncestorSearch.IndexOf(parents, body);
        SqlSelect? select = AncestorSearch.FindNextAncestor<SqlSelect>(parents, ref index);
        if (select is null || !ReferenceEquals(select.SelectBody, body))
        {
            return false;
        }

        object statement = select;
        // The CTE probe moves a copy of the cursor, so the stat search starts above the select
        // when no WITH owns it.
        int attachmentIndex = index;
        if (AncestorSearch.FindNextAncestor<SqlWithCte>(parents, ref attachmentIndex) is { } cte
            && ReferenceEquals(cte.Statement, select))
        {
            statement = cte;
            index = attachmentIndex;
        }

        TSqlsStat? stat = AncestorSearch.FindNextAncestor<TSqlsStat>(parents, ref index);
        if (stat is null || !ReferenceEquals(stat.Statement, statement))
        {
            return false;
        }

        TSqlsBatch? batch = AncestorSearch.FindNextAncestor<TSqlsBatch>(parents, ref index);
        return batch?.Statements.Any(batchStatement => ReferenceEquals(batchStatement, stat)) == true;
    }
}
