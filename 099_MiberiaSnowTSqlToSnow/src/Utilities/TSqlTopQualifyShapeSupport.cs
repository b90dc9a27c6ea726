using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Models the Transact-SQL <c>TOP</c> query shapes that can be rewritten to a portable <c>LIMIT</c>
    /// and decides which of those shapes are admitted for the rewrite.
    /// </summary>
    /// <remarks>
    /// Everything outside the admitted set (<c>TOP ... PERCENT</c>, a count that is not known, an ordering
    /// that may sort differently, or a projection item this phase does not admit) is declined.
    /// </remarks>
    public static class TSqlTopQualifyShapeSupport
    {
        /// <summary>
        /// Finds the <see cref="SqlSetQuantifierDistinct"/> start option of a select body, or
        /// <see langword="null"/> when there is none.
        /// </summary>
        public static SqlSetQuantifierDistinct FindDistinct(SqlSelectBody node)
        {
            // A null body yields null instead of throwing.
            return node?.StartOptions
                       .FirstOrDefault(option => option is SqlSetQuantifierDistinct) as SqlSetQuantifierDistinct;
        }

        /// <summary>
        /// Determines whether a <c>TOP n</c> query is in the admitted set that is rewritten to a
        /// <c>LIMIT</c>.
        /// </summary>
        /// <remarks>
        /// Admitted requires all of:
        /// <list type="bullet">
        /// <item><description>no <c>PERCENT</c>;</description></item>
        /// <item><description>a literal rowcount;</description></item>
        /// <item><description>only <c>TOP</c> and <c>DISTINCT</c> start options, and only FROM, WHERE and
        /// ORDER BY clauses;</description></item>
        /// <item><description>a projection of plain column names;</description></item>
        /// <item><description>an ordering that sorts the same after conversion;</description></item>
        /// <item><description>a <c>DISTINCT</c> whose kept rows do not depend on the engine.</description></item>
        /// </list>
        /// </remarks>
        public static bool IsAdmitted(TSqlSelectBody node, IAnsiSymbolResolver resolver)
        {
            // PERCENT selects a fraction of the rows, which a fixed LIMIT count cannot express.
            if (node?.StartOptions.FirstOrDefault(option => option is TSqlTopClause) is not TSqlTopClause top ||
                top.Percent.HasValue)
            {
                return false;
            }

            if (!TSqlTopRewriteUtils.IsLiteralCount(top.Expression))
            {
                // The LIMIT cutoff is deterministic only when the count is a known literal.
                return false;
            }

            // Start options and clauses are checked before the ordering, since GROUP BY, HAVING or
            // other clauses change which rows the count applies to.
            if (HasOnlyAdmittedStartOptions(node) && HasOnlyAdmittedClauses(node) &&
                node.Columns.All(IsAdmittedProjectionItem) &&
                TSqlTopOrderKeySupport.IsOrderReproducible(node.OrderByClause, node.FromClause, resolver))
            {
                // Even with a reproducible ordering, DISTINCT may keep different representatives,
                // so it is checked last.
                return IsDeduplicationReproducible(node);
            }

            // The ordering is not reproducible, so the cutoff is indeterminate and left unrewritten.
            return false;
        }

        /// <summary>
        /// Determines whether a <c>SELECT TOP (@n) ...</c> query whose count is held in a local variable is
        /// in the admitted set that is rewritten to a portable <c>LIMIT</c>.
        /// </summary>
        public static bool IsCursorVariableRowLimitAdmitted(TSqlSelectBody node, IAnsiSymbolResolver resolver)
        {
            // The count must be a local variable, either the count expression itself or one inside it.
            // Percent and ties are declined since they have no portable spelling.
            if (node?.StartOptions.FirstOrDefault(option => option is TSqlTopClause) is not TSqlTopClause top ||
                top.Percent.HasValue || top.WithTies.HasValue ||
                !(top.Expression.GetExpr() is TSqlAtNameExpr || top.Expression.Descendants(false).OfType<TSqlAtNameExpr>().Any()))
            {
                // A count expression without any local variable belongs to the literal path above,
                // not this one.
                return false;
            }

            if (!HasOnlyAdmittedStartOptions(node) || !HasOnlyAdmittedClauses(node))
            {
                return false;
            }

            // Without ORDER BY the rows the limit keeps are not defined, so the query is declined.
            if (!node.Columns.All(IsAdmittedProjectionItem) || node.OrderByClause is null)
            {
                return false;
            }

            // Every sort key must be a plain ordering direction entry.
            if (node.OrderByClause.Columns.All(column => column is SqlOrderDirection) is false)
            {
                return false;
            }

            return IsDeduplicationReproducible(node);
        }

        /// <summary>
        /// Every start option is a <c>TOP</c> clause or the <c>DISTINCT</c> set quantifier, in either order.
        /// </summary>
        private static bool HasOnlyAdmittedStartOptions(TSqlSelectBody node) =>
            node.StartOptions.All(option => option is TSqlTopClause or SqlSetQuantifierDistinct);

        /// <summary>
        /// Only FROM, WHERE and ORDER BY are allowed; any other clause declines the rewrite.
        /// </summary>
        private static bool HasOnlyAdmittedClauses(TSqlSelectBody node) =>
            node.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause or SqlOrderBy);

        /// <summary>
        /// Only bare column names are admitted; an expression, alias or star fails this check.
        /// </summary>
        private static bool IsAdmittedProjectionItem(SqlExpr column) =>
            column is ISqlSingleNameExpr;

        /// <summary>
        /// Determines whether the rows a <c>DISTINCT</c> keeps are the same regardless of the engine.
        /// </summary>
        /// <remarks>
        /// A query without <c>DISTINCT</c>, or one projecting <c>*</c>, is admitted directly. Otherwise every
        /// sort key must be a projected column, so duplicates carry an equal key.
        /// </remarks>
        private static bool IsDeduplicationReproducible(TSqlSelectBody node)
        {
            // With no DISTINCT there is nothing to deduplicate, and with * every column is
            // projected so every key is too.
            if (FindDistinct(node) is null || node.Columns.Any(column => column is ISqlSelectAllColumns star && star.HasAsterisk))
            {
                return true;
            }

            // Reached only with DISTINCT, where both callers have required an ORDER BY clause.
            return node.OrderByClause.Columns.All(column => IsProjectedKey(column, node));
        }

        /// <summary>
        /// Determines whether a sort key is the name of a projected column. A projected value is fixed per row, so a
        /// <c>DISTINCT</c> duplicate carries an equal key and the same representative is picked.
        /// </summary>
        private static bool IsProjectedKey(SqlOrderByValue column, TSqlSelectBody node)
        {
            if (column is not SqlOrderDirection { Expr: ISqlSingleNameExpr keyName })
            {
                return false;
            }

            // Matched by simple name without regard to case, the same comparison the order key
            // check uses.
            var keySimpleName = keyName.GetName(NameFormat.SNOWFLAKE);
            return node.Columns.Any(projected =>
                projected is ISqlSingleNameExpr projectedName &&
                string.Equals(projectedName.GetName(NameFormat.SNOWFLAKE), keySimpleName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
