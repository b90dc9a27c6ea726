/*
 * Rewrites a WITH statement as a sequence of standalone statements. Each CTE becomes a CREATE
 * TEMPORARY TABLE ... AS subquery, followed by the WITH's main statement, then a DROP TABLE for
 * every table created. A recursive WITH instead becomes a single temporary table built from the
 * whole WITH, with its final statement replaced by a SELECT of the first CTE's declared columns,
 * so the recursion still runs inside the CTE.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Script.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.Parser;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;

namespace Miberia.Snow.RSToSnow;

[Export(typeof(IRSWithClauseHelper))]
public class RSWithClauseHelper : IRSWithClauseHelper
{
    /// <summary>
    /// Order matters: tables are created before the statement that reads them and dropped after it.
    /// For example, WITH a AS (...), b AS (...) SELECT ... gives CREATE a, CREATE b, SELECT, DROP
    /// a, DROP b.
    /// </summary>
    public IEnumerable<ICompound> TransformWithClause(SqlWithCte node, ToSnowContext ctx)
    {
        List<ICompound> nodes = [];
        List<SqlDropTableStatement> dropStatements = [];

        // Enumerating here runs the CTE checks, so an invalid CTE throws during this call, before
        // anything is returned.
        foreach (var query in CreateTemporaryTables(node, ctx))
        {
            nodes.Add(query);
            dropStatements.Add(CreateDropStatements(query.TableName));
        }

        // The main statement is kept as is; it now refers to the temporary tables, which carry the
        // CTE names.
        nodes.Add(node.Statement);

        return nodes.Concat(dropStatements);
    }

    private static IEnumerable<SqlCreateTable> CreateTemporaryTables(SqlWithCte node, ToSnowContext ctx)
    {
        // A recursive WITH yields exactly one table; otherwise there is one table per CTE.
        return RSDecorations.IsRecursiveCte(node, ctx.ItemInstance)
            ? [CreateTemporaryTableRecursiveWithClause(node, ctx)]
            : CreateTemporaryTablesNonRecursiveWithClause(node, ctx);
    }

    private static SqlCreateTable CreateTemporaryTableRecursiveWithClause(SqlWithCte node, ToSnowContext ctx)
    {
        // Only the first CTE is used, and this cast throws if that entry is another kind of
        // element.
        var recursiveCte = (SqlCommonTableExpression)node.CTEs.First;
        var recursiveQuery = (ISqlQuery)CreateRecursiveCteQuery(recursiveCte);
        // Copies the WITH with its final statement swapped for the generated SELECT, so the table
        // holds the recursive CTE's full result.
        var nodeWithoutGenericQuery = node.Copy(statement: recursiveQuery, trackerTokenSource: ctx);
        var query = Sql.AsSubqueryClause(Sql.SubQuery(nodeWithoutGenericQuery));
        // create temp table
        return CreateTemporaryTable(recursiveCte.QueryName, query);
    }

    /// <summary>
    /// Builds SELECT col1, col2, ... FROM cte_name, listing the CTE's declared column names in
    /// their declared order.
    /// </summary>
    private static SqlSelect CreateRecursiveCteQuery(SqlCommonTableExpression cte)
    {
        var selectFrom = Sql.TableOrQueryFactor(cte.QueryName);
        var from = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(selectFrom));
        var columns = Sequence.Create<SqlExpr, SqlComma>(GetRecursiveCteOutputColumns(cte));
        var selectBody = Sql.SelectBody(startOptions: null, columns, Sequence.Create<SqlSelectBodyClause>(from));
        return Sql.Select(selectBody);
    }

    private static List<SqlExpr> GetRecursiveCteOutputColumns(SqlCommonTableExpression node)
    {
        // The output columns come from the declared column list, not from the query, so a
        // recursive CTE without one cannot be converted.
        if (!node.WithColumnNameList.HasValue)
        {
            throw new InvalidOperationException(
                $"The output columns are required in recursive CTEs. Please review the source code.");
        }

        List<SqlExpr> result = [];
        foreach (var column in node.WithColumnNameList.Value.ColumnNames)
        {
            result.Add(Sql.SingleNameExpr(column.GetName(NameFormat.SimpleQualified)));
        }

        return result;
    }

    private static IEnumerable<SqlCreateTable> CreateTemporaryTablesNonRecursiveWithClause(SqlWithCte node, ToSnowContext ctx)
    {
        foreach (var item in node.CTEs)
        {
            // Each entry must be a common table expression whose body is a query. Because this is
            // an iterator, the exception surfaces while the caller enumerates.
            if (item is not SqlCommonTableExpression cte || cte.Query is not ISqlQuery query)
            {
                throw new InvalidOperationException(
                    $"A CTE should contain a SELECT query; other statements are invalid. Please review the source code.");
            }

            // The CTE body becomes the AS subquery of a temporary table named after the CTE.
            var queryClause = Sql.AsSubqueryClause(Sql.SubQuery(query));
            yield return CreateTemporaryTable(cte.QueryName, queryClause);
        }
    }

    private static SqlCreateTable CreateTemporaryTable(SqlName queryName, SqlAsSubqueryClause query)
    {
        return Sql.CreateTable(
            CreateTemporaryTableStart(),
            queryName,
            null,
            query);
    }

    private static SqlCreateTableStart CreateTemporaryTableStart()
    {
        return Sql.CreateTableStart(
            null,
            Sql.TemporaryScope(TempOrTemporaryKeyword.Temporary));
    }

    /// <summary>
    /// One DROP TABLE naming just this table, with the other options left empty.
    /// </summary>
    private static SqlDropTableStatement CreateDropStatements(SqlName name)
    {
        var names = Sequence.Create<SqlName, SqlComma>(name);
        return Sql.DropTableStatement(null, names, null);
    }

    /// <summary>
    /// Shared emitter used by every builder method here.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
