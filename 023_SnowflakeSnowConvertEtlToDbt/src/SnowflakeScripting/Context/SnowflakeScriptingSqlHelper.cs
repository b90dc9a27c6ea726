using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Microsoft.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Miberia.Transact.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;

/// <summary>
/// Provides utility methods for generating SQL statements and CTE wrappers
/// using the SQL AST.
/// </summary>
public static class SnowflakeScriptingSqlHelper
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Builds a <c>CREATE OR REPLACE TEMP TABLE &lt;name&gt; AS (&lt;query&gt;)</c> statement
    /// from an existing query.  Used to stage Execute SQL ParameterBinding SELECT results
    /// before the main INSERT.
    /// </summary>
    public static ISqlStatement BuildTemporaryTableFromSelect(string tempTableName, ISqlQuery query)
    {
        var createStart = Sql.CreateTableStart(
            Sql.OrReplace(),
            Sql.TemporaryScope(TempOrTemporaryKeyword.Temporary));
        var subQ = Sql.SubQuery(query);
        // AS is printed: Snowflake reads CREATE TABLE t AS SELECT ..., so the temp table holds the query's rows.
        var subClause = Sql.AsSubqueryClause(subQ, null, true);
        return Sql.CreateTable(
            createStart,
            Sql.SimpleName(tempTableName),
            null,
            subClause);
    }

    /// <summary>
    /// Wraps <paramref name="body"/> in a WITH clause holding <paramref name="ctes"/>.
    /// Returns the body unchanged when there are no CTEs.
    /// </summary>
    public static ISqlQuery WrapCtesFlatteningNestedWith(
        ISqlQuery body,
        IReadOnlyList<SqlCommonTableExpression> ctes)
    {
        // An empty list yields the body itself, so callers may pass it without checking.
        if (ctes.Count == 0)
            return body;

        // If the body is itself a WITH clause, FLATTEN its CTEs into the combined WITH clause
        // instead of producing an illegal nested WITH (WITH a AS (...) WITH b AS (...) SELECT).
        if (body is SqlWithCte nestedWith && nestedWith.Statement is ISqlQuery nestedBody)
        {
            // Outer CTEs go first so names defined in ctes stay visible to the nested WITH's CTEs
            // that may refer to them.
            var combinedCtes = ctes.Cast<SqlWithElement>()
                .Concat(nestedWith.CTEs)
                .ToArray()
                .ToSeq<SqlWithElement, SqlComma>();
            // The nested WITH's inner query becomes the body, dropping one level of WITH.
            return Sql.WithCte(nestedBody, null, combinedCtes, null);
        }

        var ctesSeq = ctes.Cast<SqlWithElement>().ToArray().ToSeq<SqlWithElement, SqlComma>();
        return Sql.WithCte(body, null, ctesSeq, null);
    }
}
