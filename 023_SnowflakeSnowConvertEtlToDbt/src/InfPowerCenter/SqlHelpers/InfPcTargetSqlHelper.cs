using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

/// <summary>
/// Builds and injects the CTE prelude of a statement emitted for an
/// INFORMATICA TARGET.
/// </summary>
public static class InfPcTargetSqlHelper
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Injects the given <c>SqlWithCte</c> entries before the statement's root query.
    /// Supports <c>INSERT INTO &lt;target&gt; VALUES (SELECT ...)</c>, <c>MERGE INTO
    /// &lt;target&gt; USING (&lt;subselect&gt;)</c>, <c>DELETE</c> with an IN subquery and
    /// <c>CREATE TABLE ... AS SELECT</c>. Returns the statement unchanged when there are
    /// no ctes; any other shape is wrapped in a <c>WITH</c> as a whole.
    /// </summary>
    public static ISqlStatement InjectCtesIntoInsertSource(
        ISqlStatement insertStatement,
        IReadOnlyList<SqlCommonTableExpression> ctes)
    {
        if (ctes.Count == 0)
        {
            return insertStatement;
        }

        // Unwrap a terminated statement first, or none of the shape checks below can match. The
        // result is returned without its termination.
        if (insertStatement is ISqlStatementWithTermination terminated)
        {
            insertStatement = terminated.GetStatement();
        }
        else if (insertStatement is SqlStatementWithTermination { Statement: ISqlStatement innerStatement })
        {
            insertStatement = innerStatement;
        }

        // Only the VALUES-subquery form is rewritten. An INSERT with literal rows or no body falls
        // through to the whole-statement WITH at the end.
        if (insertStatement is SqlInsertStatement { Body: SqlInsertIntoBody { InsertBody.HasValue: true } intoBody } insert
            && intoBody.InsertBody.Value is SqlInsertValuesSubQuery valuesSubQuery)
        {
            // The CTEs go inside the subquery, so the statement still starts with INSERT and its
            // target and column list are kept.
            var queryWithCtes = Sql.WithCte(valuesSubQuery.QueryExpression, cTEs: ctes.ToArray<SqlWithElement>());

            var insertBody = Sql.InsertIntoBody(
                intoBody.InsertionTarget,
                true,
                Sql.InsertValuesSubQuery(queryWithCtes, valuesSubQuery.ColumnList.HasValue ? valuesSubQuery.ColumnList.Value : null));

            return Sql.InsertStatement(insert.InsertStart, insertBody);
        }

        if (insertStatement is SqlMergeStatement mergeStatement)
        {
            return InjectCtesIntoMergeUsing(mergeStatement, ctes);
        }

        if (insertStatement is SfDelete delete)
        {
            return InjectCtesIntoDeleteKeySubquery(delete, ctes);
        }

        if (insertStatement is SqlCreateTable createTable)
        {
            return InjectCtesIntoCreateTableAsSelect(createTable, ctes);
        }

        // Fallback for shapes not handled above: the whole statement is prefixed with WITH.
        return Sql.WithCte(insertStatement, cTEs: ctes.ToArray<SqlWithElement>());
    }

    /// <summary>
    /// Injects the CTE prelude into a <c>CREATE [OR REPLACE] TABLE t AS SELECT ...</c>
    /// statement by wrapping its table-contents source query.
    /// </summary>
    private static ISqlStatement InjectCtesIntoCreateTableAsSelect(
        SqlCreateTable createTable,
        IReadOnlyList<SqlCommonTableExpression> ctes)
    {
        // Only CREATE TABLE with an AS-subquery source is rewritten. A plain column definition
        // falls back to wrapping the whole statement.
        if (createTable.TableContentsSource is { HasValue: true, Value: SqlAsSubqueryClause { TableSubquery.QueryExpression: { } innerQuery } })
        {
            var queryWithCtes = InfPcSourceQualifierSqlHelper.WrapCtesFlatteningNestedWith(innerQuery, ctes);

            // The rebuilt statement keeps only the start, the name and the new source. Nothing
            // else from the original node is carried over.
            return Sql.CreateTable(
                createTable.TableStart,
                createTable.TableName,
                tableContentsSource: Sql.AsSubqueryClause(
                    Sql.SubQuery(queryWithCtes),
                    aas: true));
        }

        return Sql.WithCte(createTable, cTEs: ctes.ToArray<SqlWithElement>());
    }

    /// <summary>
    /// Injects the CTE prelude into the key lookup subquery of a DELETE target
    /// (<c>DELETE FROM t WHERE col [NOT] IN (&lt;subquery&gt;)</c>).
    /// </summary>
    private static ISqlStatement InjectCtesIntoDeleteKeySubquery(
        SfDelete delete,
        IReadOnlyList<SqlCommonTableExpression> ctes)
    {
        // Only a DELETE without USING whose WHERE is a single IN predicate over a subquery is
        // rewritten. Any other condition wraps the whole statement.
        if (delete is { SfUsing.HasValue: false }
            && delete.Where is { HasValue: true, Value: { Condition: SqlInPredicate { InPredicateValue: SqlSubQuery { QueryExpression: { } innerQuery } subQuery } inPredicate } deleteWhere })
        {
            var queryWithCtes = InfPcSourceQualifierSqlHelper.WrapCtesFlatteningNestedWith(innerQuery, ctes);

            // The node is copied instead of rebuilt, so its other parts stay as they were and only
            // the inner query is replaced.
            var newSubQuery = subQuery.Copy(default, queryWithCtes);
            var newInPredicate = inPredicate.Copy(null, default, newSubQuery);

            return delete.Copy(null, default, (Option<SqlWhereClause>)deleteWhere.Copy(newInPredicate));
        }

        return Sql.WithCte(delete, cTEs: ctes.ToArray<SqlWithElement>());
    }

    /// <summary>
    /// Injects the CTE prelude into the USING source of a MERGE statement by
    /// wrapping it as <c>USING (&lt;with-query&gt;)</c>, keeping its alias.
    /// </summary>
    private static ISqlStatement InjectCtesIntoMergeUsing(
        SqlMergeStatement merge,
        IReadOnlyList<SqlCommonTableExpression> ctes)
    {
        if (merge.MergeUsing is not SfMergeUsing sfMergeUsing)
        {
            return Sql.WithCte(merge, cTEs: ctes.ToArray<SqlWithElement>());
        }

        // A subquery source is used as is. A bare table name becomes SELECT * FROM name so it can
        // carry a WITH. Any other expression leaves source null.
        ISqlQuery? source = (sfMergeUsing.Expression as SqlSubQuery)?.QueryExpression
            ?? ((sfMergeUsing.Expression as SqlSingleNameExpr)?.Name is { } sourceName
                ? SelectAllFrom(sourceName)
                : null);

        if (source is null)
        {
            return Sql.WithCte(merge, cTEs: ctes.ToArray<SqlWithElement>());
        }

        var sourceWithCtes = InfPcSourceQualifierSqlHelper.WrapCtesFlatteningNestedWith(source, ctes);

        // The USING source is parenthesised again because a WITH query cannot stand bare in USING.
        var subQuery = Sql.SubQuery(sourceWithCtes, true, true);

        var newMergeUsing = SfEmit.Instance.MergeUsing(subQuery, sfMergeUsing.AsName.HasValue ? sfMergeUsing.AsName.Value : null);

        var mergeWithCtes =
            Sql.MergeStatement(
                merge.Target,
                newMergeUsing,
                merge.SearchCondition,
                true,
                merge.AsCorrelationName.HasValue ? merge.AsCorrelationName.Value : null,
                merge.MergeOperation);

        // Comments are cut from the old node and put on the rebuilt one so they are not lost when
        // it is replaced.
        var comments = CommentUtils.CutNodeComments(
            ref merge,
            EmbeddedCommentsBehavior.None);


        return mergeWithCtes.AddOriginalComments(comments);
    }

    private static SqlSelect SelectAllFrom(SqlName relation)
    {
        return SqlEmit.Instance.Select(
            SqlEmit.Instance.SelectBody(null, [SqlEmit.Instance.SingleNameExpr("*")], [SqlEmit.Instance.FromClause(true, [SqlEmit.Instance.TableOrQueryFactor(relation)])]));
    }
}
