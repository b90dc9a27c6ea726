using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select
{
    /// <summary>
    /// Removes SQL Server SELECT XML/JSON FOR clauses.
    /// </summary>
    public static class TSqlForClauseRemover
    {
        /// <summary>
        /// Removes the SQL Server FOR clause from a SELECT body.
        /// </summary>
        public static TSqlSelectBody WithoutForClause(
            TSqlSelectBody body,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            // Every TSqlForClause is dropped from the clause list; other clauses keep their
            // relative order.
            var clauses = body.SelectBodyClauses.RemoveElementsFromSequence<
                SqlSelectBodyClause,
                TSqlForClause>();

            // The body is copied with the context as tracker source, so the input node is never
            // mutated.
            return body.Copy(
                trackerTokenSource: trackerTokenSource,
                selectBodyClauses: clauses);
        }

        /// <summary>
        /// Removes the SQL Server FOR clause from a SELECT query.
        /// </summary>
        public static SqlSelect WithoutForClause(
            SqlSelect select,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            // Non-T-SQL bodies cannot carry a TSqlForClause, so the original query is returned
            // unchanged rather than copied.
            if (select.SelectBody is not TSqlSelectBody selectBody)
            {
                return select;
            }

            return select.Copy(
                selectBody: WithoutForClause(selectBody, trackerTokenSource),
                trackerTokenSource: trackerTokenSource);
        }
    }
}
