using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Shared analysis for recognizing T-SQL query shapes that return result
/// rows. Shared by visitors and converters without duplicating query-shape
/// logic.
/// </summary>
public static class TSqlResultSetQueryHelper
{
    /// <summary>
    /// Recognizes T-SQL query roots that return result rows to the caller.
    /// Covers normal SELECTs and set operations, with optional root parentheses
    /// and common table expressions. SELECTs that assign local variables or
    /// carry an INTO clause are not result-set queries.
    /// </summary>
    public static bool IsResultSetQuery(ISqlSetQuery query)
    {
        var selectNode = GetSelectToValidate(query);
        // A shape the analyzer cannot reach reads as not a result set, the same as a skipped
        // SELECT.
        return selectNode != null && !ShouldSkipSelect(selectNode);
    }

    /// <summary>
    /// True when <paramref name="query"/> has a root SELECT that the
    /// result-set predicate can inspect.
    /// </summary>
    public static bool CanClassify(ISqlSetQuery query)
        => GetSelectToValidate(query) != null;

    /// <summary>
    /// Extracts the root <see cref="SqlSelect"/> from a set-query node,
    /// peeling <see cref="SqlSetOperation"/> (left side of a UNION/EXCEPT/..),
    /// <see cref="TSqlParenthesizedSelect"/> (parenthesized root query), and common
    /// table expressions (<see cref="SqlWithCte"/>) down one level. Returns
    /// null when the inner statement is not a recognized query wrapper.
    /// </summary>
    public static SqlSelect GetSelectToValidate(ISqlSetQuery queryNode)
        => queryNode switch
        {
            SqlSelect selectNode => selectNode.SelectBody != null ? selectNode : null,
            SqlSetOperation unionNode => GetLeftSelect(unionNode),
            TSqlParenthesizedSelect { SetQuery: SqlSelect innerSelect }
                when innerSelect.SelectBody is not null
                => innerSelect,
            TSqlParenthesizedSelect { SetQuery: SqlSetOperation innerSetOperation }
                => GetLeftSelect(innerSetOperation),
            SqlWithCte { Statement: SqlSelect selectNode } when selectNode.SelectBody != null
                => selectNode,
            SqlWithCte { Statement: SqlSetOperation unionNode }
                => GetLeftSelect(unionNode),
            _ => null
        };

    public static bool ShouldSkipSelect(SqlSelect select)
        => ContainsLocalVariableAssignments(select) || ContainsIntoClause(select);

    private static SqlSelect GetLeftSelect(SqlSetOperation setOperation)
        => setOperation.Left switch
        {
            SqlSelect directLeftSelect => directLeftSelect,
            TSqlParenthesizedSelect { SetQuery: SqlSelect leftSelect } => leftSelect,
            _ => null
        };

    /// <summary>
    /// True when the SELECT body contains a T-SQL <c>@var = expr</c> column,
    /// proving the analyzed node was a variable-assignment statement
    /// rather than a genuine query root.
    /// </summary>
    private static bool ContainsLocalVariableAssignments(SqlSelect selectStatement) =>
        selectStatement.SelectBody.Columns.Any(column =>
            column is TSqlLocalVariableAssignExpression);

    /// <summary>
    /// True when the SELECT body has a T-SQL <c>INTO</c> clause. A SELECT-INTO
    /// is a table-creation statement, not a result-set query.
    /// </summary>
    private static bool ContainsIntoClause(SqlSelect selectStatement) =>
        selectStatement.SelectBody.SelectBodyClauses.Any(clause => clause is SqlInto);
}
