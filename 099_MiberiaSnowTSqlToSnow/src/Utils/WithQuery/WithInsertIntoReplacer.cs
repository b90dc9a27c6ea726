/*
 * Rewrites a WITH clause that precedes a T-SQL INSERT so the CTEs move inside the INSERT's source
 * query. GetNewInsertStatement takes the query out of the INSERT's subquery, puts it under the
 * original CTE list, and puts the resulting WITH back as the INSERT's source.
 * GetNewWithInsertQuery wraps that result as a semicolon-terminated statement. IsApplicable and
 * IsInsertUsingQuery check the shapes that GetNewInsertStatement's casts assume.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery
{
    [Export(typeof(WithInsertIntoReplacer))]
    [Export(typeof(IWithInsertIntoDetector))]
    [Export(typeof(IWithInsertIntoRewriter))]
    public class WithInsertIntoReplacer : IWithInsertIntoRewriter, IWithInsertIntoDetector
    {
        /// <summary>
        /// True only when the WITH's statement is an INSERT with a T-SQL insert body; a null node
        /// gives false.
        /// </summary>
        public bool IsApplicable(SqlWithCte node) => (node?.Statement as SqlInsertStatement)?.Body is TSqlInsertBodyStatement;
        public void IsFirstElementSelectStatement(SqlWithElement withElement, IWithQueryElements ctx)
        {
            if (withElement is SqlCommonTableExpression)
            {
                // The flag is only ever set here, never cleared, so a later non-CTE element leaves
                // an earlier true in place.
                ctx.IsFirstElementSelect = true;
            }
        }
        public SqlQuery GetNewSelectQuery(SqlWithCte withQuery, SqlWithCte withClause)
        {
            // Parentheses are kept only when both the left and the right one exist, and one flag
            // drives both sides of the new WITH.
            var hasLpar = withQuery.Lpar.HasValue && withQuery.Rpar.HasValue;
            var sqlEmit = SqlEmit.Instance;
            var tsqlEmit = TSqlEmit.Instance;
            // The cast throws if the last CTE is not a SqlCommonTableExpression; its name becomes
            // the FROM target of "SELECT * FROM lastCte".
            var lastCte = (SqlCommonTableExpression)withQuery.CTEs[withQuery.CTEs.Count - 1];
            var exprs = new List<SqlExpr> { tsqlEmit.SingleNameExpr("*") };
            var fromElements = new List<SqlFromElement> { sqlEmit.TableOrQueryFactor(lastCte.QueryName) };
            var selBody = sqlEmit.SelectBodySequence(sqlEmit.FromClause(true, fromElements));
            var selectStatement = sqlEmit.Select(sqlEmit.SelectBody(null, exprs, selBody));

            // The new SELECT is wrapped with the CTEs of withClause, which may differ from
            // withQuery's.
            return SqlEmit.Instance.WithCte(selectStatement, hasLpar, withClause.CTEs, hasLpar);
        }
        public ITSqlsStatement GetNewWithInsertQuery(SqlWithCte withQuery) =>
            TSqlsEmit.Instance.Stat(GetNewInsertStatement(withQuery), TSqlsEmit.Instance.StatementTermination(StatementTerminationEnum.Semicolon));
        public SqlInsertStatement GetNewInsertStatement(SqlWithCte withQuery)
        {
            // These casts assume a prior check with IsApplicable and IsInsertUsingQuery, because
            // an unmatched "as" yields null and a later member access throws.
            var insertStatment = withQuery.Statement as SqlInsertStatement;
            var body = insertStatment.Body as TSqlInsertBodyStatement;
            var into = body.IntoBody as TSqlInsertIntoBodyStatement;
            var insertSubQuery = body.IntoBody.InsertBody.Value as SqlInsertValuesSubQuery;
            var newWithQuery = GetNewWithQuery(withQuery, insertSubQuery);
            var newInsertInto = GetNewInsertIntoBody(into, insertSubQuery, newWithQuery);
            // TOP and OUTPUT are kept, and only the INTO part is replaced.
            var bodyStatement = body.Copy(
                body.Top,
                body.OutputClause,
                newInsertInto
            );
            return insertStatment.Copy(
                insertStatment.InsertStart,
                bodyStatement
            );
        }
        public bool IsInsertUsingQuery(ISqlStatement query)
        {
            var insert = query as SqlInsertStatement;
            var body = insert?.Body as TSqlInsertBodyStatement;
            // HasValue is tested before Value is read, so an INSERT without a source body returns
            // false rather than failing.
            if (body is not null && body.IntoBody.InsertBody.HasValue)
            {
                return body.IntoBody.InsertBody.Value is SqlInsertValuesSubQuery;
            }
            return false;
        }
        /// <summary>
        /// The same CTEs and parentheses are kept, but the statement becomes the query that the
        /// INSERT selected from.
        /// </summary>
        SqlWithCte GetNewWithQuery(SqlWithCte withQuery, SqlInsertValuesSubQuery insertValuesSubQuery) => withQuery.Copy(
                    withQuery.Lpar.HasValue,
                    withQuery.CTEs,
                    withQuery.Rpar.HasValue,
                    insertValuesSubQuery.QueryExpression);
        TSqlInsertIntoBodyStatement GetNewInsertIntoBody(TSqlInsertIntoBodyStatement insertIntoBody, SqlInsertValuesSubQuery insertValuesSubQuery, SqlWithCte withQuery) => insertIntoBody.Copy(
                    insertIntoBody.Into.HasValue,
                    insertIntoBody.InsertionTarget,
                    insertIntoBody.WithTableHint,
                    insertIntoBody.ColumnList,
                    insertIntoBody.OutputClause,
                    insertIntoBody.DefaultValues,
                    SqlEmit.Instance.InsertValuesSubQuery(
                            queryExpression: withQuery,
                            columnList: insertValuesSubQuery.ColumnList.Value,
                            overrideClause: insertValuesSubQuery.OverrideClause.Value,
                            usingClause: insertValuesSubQuery.UsingClause.Value
                            ));

    }
}
