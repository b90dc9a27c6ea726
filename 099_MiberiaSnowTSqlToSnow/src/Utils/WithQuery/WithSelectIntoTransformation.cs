/*
 * Rewrites a WITH query whose statement is a T-SQL SELECT ... INTO, or a CREATE TABLE built from a
 * subquery, into a single CREATE OR REPLACE TABLE ... AS (subquery) statement. The static
 * IsAppplicable decides whether a statement qualifies, and Transform then does the rewrite.
 * Transform takes the target table name from the statement and rebuilds the WITH query with the
 * same CTEs. The final statement becomes a SELECT * over a FROM clause, with the INTO and the
 * select list removed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

[Export(typeof(WithSelectIntoTransformation))]
public class WithSelectIntoTransformation
{
    private readonly SfEmit sf = SfEmit.Instance;
    private readonly SqlEmit sql = SqlEmit.Instance;

    /// <summary>
    /// For a set operation, only the leftmost branch is checked, found by recursing through Left,
    /// since that branch holds the INTO target.
    /// </summary>
    public static bool IsAppplicable(ISqlStatement query)
    {
        return query is SqlSetOperation setOperation
            ? IsAppplicable(setOperation.Left)
            : CheckIfQueryIsSelectInto(query);
    }

    /// <summary>
    /// If no name can be found, the table name is built from an empty string.
    /// </summary>
    public SqlCreateTable Transform(SqlWithCte node)
    {
        SqlSimpleName tableName = sql.SimpleName(GetTemporaryTableName(node));
        SqlWithCte newWithQuery = GetNewWithQuery(node);
        return sql.CreateTable(
                       tableStart:sql.CreateTableStart(
                                              orReplace:sql.OrReplace(),
                                              tableScope:sf.TableScope(null),
                                              ifNotExists:null),
                       tableName:tableName,
                       propertiesOptions:Sequence<ISqlCreateTableProperty>.Empty,
                       tableContentsSource:sql.AsSubqueryClause(sql.SubQuery(newWithQuery)));
    }

    private static bool CheckIfQueryIsSelectInto(ISqlStatement query)
    {
        return query is SqlSelect { SelectBody: TSqlSelectBody { IntoClause: not null } selectBody }
               && CheckIfIntoValueIsName(selectBody);
    }

    /// <summary>
    /// Matches only when the first INTO argument is a bare single name, not some other expression.
    /// </summary>
    private static bool CheckIfIntoValueIsName(TSqlSelectBody selectBody) =>
        selectBody.IntoClause.Arguments.First is SqlArgument { Expr: TSqlSingleNameExpr }
                ? true
                : false;

    /// <summary>
    /// Supported statements are CREATE TABLE, a T-SQL SELECT, or a set operation whose Left is a
    /// T-SQL SELECT; any other statement yields an empty string.
    /// </summary>
    private static string GetTemporaryTableName(SqlWithCte query)
    {
        var nameValue = string.Empty;
        switch (query.Statement)
        {
            case SqlCreateTable createTableStatement:
                nameValue = createTableStatement.TableName.GetName(NameFormat.Friendly);
                break;
            case SqlSelect selectStatement when selectStatement.SelectBody is TSqlSelectBody selectBody :
                nameValue = GetNameFromSelect(selectBody);
                break;
            case SqlSetOperation { Left: SqlSelect leftSelect } when leftSelect.SelectBody is TSqlSelectBody selectBody :
                nameValue = GetNameFromSelect(selectBody);
                break;
        }
        return nameValue;
    }

    private static string GetNameFromSelect(TSqlSelectBody tsqlSelectBody) {
        // Reads the name only when the first body clause is the INTO clause; otherwise it returns
        // empty.
        if (tsqlSelectBody.SelectBodyClauses.First is SqlInto
            {
                Arguments.First: SqlArgument { Expr: TSqlSingleNameExpr value }
            }) {
            return value.GetName(NameFormat.Friendly);
        }

        return string.Empty;
    }

    private SqlWithCte GetNewWithQuery(SqlWithCte withQuery) {
        // Comments are detached by reference before rebuilding and attached again to the new WITH
        // node, so they survive the rewrite.
        var cutComments = CommentUtils.CutNodeComments(ref withQuery, EmbeddedCommentsBehavior.All);

        SqlWithCte newWithQuery = withQuery.Statement switch
        {
            SqlCreateTable createTable => sql
                                          .WithCte(GetSelectCteFromCreateTable(createTable), cTEs:withQuery.CTEs)
                                          .AddOriginalComments(cutComments, null),
            SqlSetOperation setOperation => sql
                                            .WithCte(GetSelectFromSetOperation(setOperation), cTEs:withQuery.CTEs)
                                            .AddOriginalComments(cutComments, null),
            _ => sql
                 .WithCte(GetSelectCteFromSelect(withQuery), cTEs:withQuery.CTEs)
                 .AddOriginalComments(cutComments, null)
        };
        return newWithQuery;
    }

    /// <summary>
    /// Expects the table contents to come from an AS subquery; any other source makes the cast
    /// throw.
    /// </summary>
    private static ISqlQuery GetSelectCteFromCreateTable(SqlCreateTable createTable) =>
        ((SqlAsSubqueryClause)createTable.TableContentsSource!).TableSubquery.QueryExpression;

    /// <summary>
    /// Builds SELECT * over the left branch's FROM clause, which drops its select list and INTO,
    /// and keeps the other set-operation parts unchanged.
    /// </summary>
    private ISqlQuery GetSelectFromSetOperation(SqlSetOperation setOperation) {
        SqlFromClause fromClause = ((SqlSelect)setOperation.Left).SelectBody.FromClause;
        return sql.SetOperation(
                       left:GetNewSelect(fromClause),
                       parts:setOperation.Parts);
    }

    /// <summary>
    /// The query reads from the last CTE rather than the original FROM clause, and keeps the
    /// original WHERE. For example, WITH a AS (...), b AS (...) SELECT x INTO t FROM b WHERE y &gt;
    /// 0 becomes SELECT * FROM b WHERE y &gt; 0.
    /// </summary>
    private ISqlQuery GetSelectCteFromSelect(SqlWithCte withQuery) {
        SqlName tableName = ((SqlCommonTableExpression)withQuery.CTEs.Last).QueryName;

        SqlFromClause fromClause = sql.FromClause(
                                           from:true,
                                           tables:new List<SqlFromElement> { sql.TableOrQueryFactor(tableName) });

        SqlWhereClause whereClause = ((SqlSelect)withQuery.Statement).SelectBody.WhereClause;
        return GetNewSelect(fromClause, whereClause);
    }

    private ISqlQuery GetNewSelect(
        SqlFromClause fromClause,
        SqlWhereClause whereClause = null)
    {
        var selectElement = new List<SqlExpr> { sql.SingleNameExpr("*") };
        var bodyClauses = new List<SqlSelectBodyClause> { fromClause };
        // A null WHERE clause is left out, so the query has only a FROM clause.
        if (whereClause is not null) {
            bodyClauses.Add(whereClause);
        }

        return sql.Select(sql.SelectBody(columns:selectElement, selectBodyClauses:bodyClauses));
    }
}
