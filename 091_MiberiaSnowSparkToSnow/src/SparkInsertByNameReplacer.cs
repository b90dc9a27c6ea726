/*
 * Rewrites a Spark INSERT that has both a BY expression and a subquery body. It first does the
 * same copy the plain insert replacer does, because that replacer skips nodes with a BY
 * expression. It then collects the column symbols from the first scope under the resolver's
 * current top scope and turns them into an explicit insert column list, dropping the BY
 * expression. If the subquery is not a SELECT or no columns are found, the BY expression stays and
 * is marked with the SparkInsertByName issue.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Snow.SparkToSnow;

/// <summary>
/// Replaces "INSERT INTO table BY NAME" with "INSERT INTO table (col1, col2) SELECT col1, col2 FROM ..."
/// </summary>
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class SparkInsertByNameReplacer
    : SingleReplaceAstDelegate<SparkInsertIntoBody, SparkInsertIntoBody, SparkToSnowContext>
{
    protected override bool IsApplicable(SparkInsertIntoBody node, SparkToSnowContext context)
    {
        return HasByNameClause(node) && HasSelectSubquery(node);
    }

    protected override SparkInsertIntoBody NewNode(SparkInsertIntoBody node, SparkToSnowContext ctx)
    {
        // Same copy arguments as SparkInsertIntoBodyReplacer.NewNode, which never sees BY nodes.
        node = node.Copy(null, false, null, null, Option<HvPartitionClause>.Empty, null, null, null, ctx);

        var insertBody = node.InsertBody;
        if (insertBody.HasValue)
        {
            // Only a plain SqlSelect query is rewritten; other query expression types take the
            // marker path below.
            if (insertBody.Value is SqlInsertValuesSubQuery subQuery && subQuery.QueryExpression is SqlSelect selectNode)
            {
                var columns = ExtractColumnsUsingSqlSelectLoader(node, selectNode, ctx);
                // An empty list means the symbols gave no columns, so the rewrite is skipped.
                if (columns.Count > 0)
                {
                    var insertValuesSubQuery = CreateInsertBody(subQuery, columns);
                    // The BY expression is emptied because the explicit column list now does its
                    // job, and the last argument swaps in the new insert body.
                    return node.Copy(null, null, null, null, null, Option<SqlByExpr>.Empty, null, insertValuesSubQuery, ctx);
                }
            }
        }

        // Reached whenever no rewrite happened; IsApplicable already required a BY expression.
        EwiProcessor.AddEwiDecoration(node.ByExpr.Value, ctx, IssueName.SparkInsertByName, CommentPos.InPlace, "INSERT BY NAME");

        return node;
    }

    private static bool HasByNameClause(SparkInsertIntoBody node)
    {
        return node.ByExpr.HasValue;
    }

    private static bool HasSelectSubquery(SparkInsertIntoBody node)
    {
        var insertBody = node.InsertBody;
        return insertBody.HasValue && insertBody.Value is SqlInsertValuesSubQuery;
    }

    /// <summary>
    /// Whenever at least one column is found, the insert also gets an EmbeddedCode issue before the
    /// caller builds the column list.
    /// </summary>
    private List<string> ExtractColumnsUsingSqlSelectLoader(SparkInsertIntoBody node, SqlSelect selectNode, SparkToSnowContext ctx)
    {
        var columns = ExtractColumnsFromResolvedSymbol(ctx);

        if (columns.Count > 0)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.EmbeddedCode, CommentPos.InPlace);
        }

        return columns;
    }

    /// <summary>
    /// Reads whatever scope sits on top when called and keeps only column symbols, in enumeration
    /// order. Example: symbols a (column), x (not a column) and b (column) give ["a", "b"]. No
    /// scopes gives an empty list.
    /// </summary>
    private List<string> ExtractColumnsFromResolvedSymbol(SparkToSnowContext ctx)
    {
        var columns = new List<string>();
        var topScope = ctx.SymbolResolver.ScopeStack.Peek().Item1;
        var symbols = topScope.GetScopes().FirstOrDefault()?.Symbols;

        if (symbols is null)
        {
            return columns;
        }

        foreach (var symbol in symbols)
        {
            if (symbol is IColumnSymbol columnSymbol)
            {
                columns.Add(columnSymbol.Name);
            }
        }

        return columns;
    }

    /// <summary>
    /// The new column list goes into the subquery's first copy slot, and the query itself stays as
    /// it was.
    /// </summary>
    private SqlInsertValuesSubQuery CreateInsertBody(SqlInsertValuesSubQuery subQuery, List<string> columns)
    {
        var columnList = CreateColumnList(columns);
        var insertColumnList = Sql.InsertColumnList(columnList, default);

        return subQuery.Copy(insertColumnList, null, null, null, null);
    }

    /// <summary>
    /// Example: ["a", "b"] becomes the comma-separated sequence a, b of single-name expressions.
    /// </summary>
    private Sequence<SqlExpr, SqlComma> CreateColumnList(List<string> columnNames)
    {
        var columnExprs = new List<SqlExpr>();

        foreach (var columnName in columnNames)
        {
            columnExprs.Add(Sql.SingleNameExpr(columnName));
        }

        return columnExprs.ToSeq<SqlExpr, SqlComma>();
    }
}
