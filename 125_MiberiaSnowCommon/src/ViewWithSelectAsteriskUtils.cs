using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public static class ViewWithSelectAsteriskUtils
{
    public static bool IsSelectValidFormat(SqlViewQueryExpression node)
    {
        // Only accept SELECT * statements (not numeric literals or other query expressions)
        return node.QueryExpression is SqlSelect select &&
               IsSelectAsterisk(select) &&
               !HasInvalidSelectBodyClause(select);
    }

    private static bool IsSelectAsterisk(SqlSelect node)
    {
        // Exactly one column that is a bare star with an empty ignored-columns list; a null
        // ignored list fails the check.
        if (node.SelectBody?.Columns.Count == 1 &&
            node.SelectBody.Columns.First is ISqlSelectAllColumns star &&
            star.HasAsterisk &&
            star.IgnoredColumns?.Count == 0)
        {
            return true;
        }

        return false;
    }

    private static bool HasInvalidSelectBodyClause(SqlSelect node)
    {
        // A SELECT with no body clauses, and so no FROM, is rejected.
        if (node.SelectBody.SelectBodyClauses.IsEmpty == false)
        {
            return node.SelectBody.SelectBodyClauses.Any(IsFilterClause);
        }

        // Reached only when the clause list is empty.
        return true; // No SelectBodyClauses, consider it invalid
    }

    /// <summary>
    /// Determines if a SelectBodyClause represents a filter that should disqualify the view.
    /// FROM clauses with valid tables and AS, GROUP BY and ORDER BY clauses are not filters.
    /// </summary>
    private static bool IsFilterClause(SqlSelectBodyClause node) =>
        node switch
        {
            // FROM clause is only a filter if it contains more than simple table(s)
            SqlFromClause fromClause => !IsValidFromClause(fromClause),

            // AS, GROUP BY and ORDER BY are not filters
            SqlAsClause _ or SqlGroupBy _ or SqlOrderBy _ => false,


            // Unknown clause types default to filter for safety
            _ => true
        };

    /// <summary>
    /// Determines if a FROM clause has valid table(s).
    /// Currently
    /// - a single table or query factor, or
    /// - a single Oracle name object reference
    /// </summary>
    private static bool IsValidFromClause(SqlFromClause node)
    {
        var tables = node.Tables;
        // Exactly one table factor or Oracle name reference; joins or several tables make the FROM
        // a filter.
        return tables is
               {
                   Count: 1,
                   First: SqlTableOrQueryFactor or Ora.Sql.Ast.OraNameObjectReference
               };
    }
}
