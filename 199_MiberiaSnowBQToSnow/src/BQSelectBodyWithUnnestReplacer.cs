/*
 * Rewrites SELECT bodies that carry an UNNEST table-name decoration into references Snowflake can
 * use. Before children are visited, the plain column names of the select list are added to
 * ctx.SelectColumnNames. After they are visited, that set is replaced by a fresh case-insensitive
 * set, so each body's names reach only its own subtree. NewNode leaves the body unchanged inside
 * an array pattern. Otherwise a lone unqualified asterisk becomes a SELECT * with an EXCLUDE list.
 * Any other list has its unnest table and offset column names turned into aliased VALUE or INDEX
 * references.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Replacer to process SELECT statements containing a reference to an UNNEST item.
/// </summary>
[Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class BQSelectBodyWithUnnestReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, BQToSnowContext>
{
    protected override void BeforeChildren(SqlSelectBody node, BQToSnowContext ctx)
    {
        // Register all existing select column names.
        foreach (SqlSingleNameExpr expr in node.Columns.OfType<SqlSingleNameExpr>())
        {
            ctx.SelectColumnNames.Add(expr.GetName(NameFormat.Qualified));
        }

        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlSelectBody node, BQToSnowContext ctx)
    {
        // Avoid registering the next unnesting select columns with the current names.
        ctx.SelectColumnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        base.AfterChildren(node, ctx);
    }

    protected override bool IsApplicable(SqlSelectBody node, BQToSnowContext context)
    {
        return BQDecorations.GetUnnestTableNames(node, context.ItemInstance) is not null;
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, BQToSnowContext ctx)
    {
        // Inside an array pattern neither the asterisk rewrite nor the column rewrite happens.
        if (ctx.IsInsideArrayPattern)
        {
            return node;
        }

        Sequence<SqlExpr, SqlComma> originalSelectItems = node.Columns;
        HashSet<string> unnestTableNames = BQDecorations.GetUnnestTableNames(node, ctx.ItemInstance);
        Dictionary<string, string> unnestOffsetColumns = BQDecorations.GetUnnestOffsetColumnsInformation(node, ctx.ItemInstance);

        // Not an asterisk select.
        if (!IsAsteriskSelect(originalSelectItems))
        {
            // Every list that is not a single unqualified asterisk, including one holding a single
            // ordinary column, takes the per-column rewrite.
            return node.Copy(null, GetNewSelectColumnsList(originalSelectItems, unnestOffsetColumns, unnestTableNames));
        }

        // Just one UNNEST item is supported.
        if (unnestTableNames.Count > 1)
        {
            // With more than one UNNEST source, the asterisk is kept as it is and the node only
            // gets an EWI decoration.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SelectAsteriskWithMultipleUnnestTabes);
            return node;
        }

        // Extract the only entry.
        string unnestTableName = unnestTableNames.First();
        // Only the first offset column key is used. With none, the empty string makes
        // GetNewAsteriskSelect exclude INDEX as well.
        string unnestOffsetColumn = unnestOffsetColumns.Count > 0 ? unnestOffsetColumns.Keys.First() : string.Empty;

        List<SqlExpr> newSelectItems = new() { GetNewAsteriskSelect((ISqlSelectAllColumns)originalSelectItems.First, unnestTableName, unnestOffsetColumn), };
        return node.Copy(null, newSelectItems);
    }

    /// <summary>
    /// True only when the list has at most one item and that item is an asterisk with no referenced
    /// table, so `t.*` and `*, a` both give false.
    /// </summary>
    private bool IsAsteriskSelect(Sequence<SqlExpr, SqlComma> expressions)
    {
        if (expressions.Count > 1)
        {
            return false;
        }

        // the only select column expression should be asterisk.
        if (expressions.First is ISqlSelectAllColumns currentAsterisk)
        {
            return currentAsterisk.HasAsterisk && string.IsNullOrEmpty(currentAsterisk.ReferencedTable);
        }

        return false;
    }

    /// <summary>
    /// The EXCLUDE set starts with SEQ, KEY, PATH and THIS, is merged case-insensitively with the
    /// asterisk's existing exclusions, and gains INDEX when no offset column exists. For example,
    /// an existing exclusion of `x` and an empty offset column yield SEQ, KEY, PATH, THIS, x and
    /// INDEX.
    /// </summary>
    private SfSelectAsterisk GetNewAsteriskSelect(ISqlSelectAllColumns currentAsterisk, string unnestTable, string offsetColumn)
    {
        HashSet<string> ignoredColumns = new(StringComparer.OrdinalIgnoreCase)
        {
            "SEQ",
            "KEY",
            "PATH",
            "THIS",
        };

        // Existing 'Exclude' columns
        ISet<string> originalExcludedColumns = currentAsterisk.IgnoredColumns;
        ignoredColumns.UnionWith(originalExcludedColumns);

        if (string.IsNullOrEmpty(offsetColumn))
        {
            ignoredColumns.Add("INDEX");
        }

        // Each excluded name becomes a single-name argument of a function-shaped EXCLUDE(...)
        // expression, which is attached to a bare `*`.
        IEnumerable<SqlArgumentBase> expressionArguments = ignoredColumns.Select(x => Sql.Argument(Sql.SingleNameExpr(x)));
        SqlFunctionExpr newReferenceColumnIgnore = Sql.FunctionExpr(Sql.SingleNameExpr("EXCLUDE"), Sql.ArgumentList(expressionArguments.ToList()));

        return Sf.SelectAsterisk(Sql.SingleNameExpr("*"), newReferenceColumnIgnore);
    }

    /// <summary>
    /// Only plain single-name columns are rewritten, and a match on an unnest table name wins over
    /// a match in the offset map. Everything else is kept in its original order. For example,
    /// unnest table `arr` with offset map {`pos` -&gt; `arr`} turns `arr, pos, x` into `arr.VALUE
    /// AS arr, arr.INDEX AS pos, x`.
    /// </summary>
    private List<SqlExpr> GetNewSelectColumnsList(Sequence<SqlExpr, SqlComma> originalList, Dictionary<string, string> offsetColumns, HashSet<string> unnestTables)
    {
        List<SqlExpr> outputExpressions = new();
        foreach (SqlExpr expression in originalList)
        {
            if (expression is SqlSingleNameExpr column)
            {
                string columnName = column.GetName(NameFormat.Qualified);
                if (unnestTables.Contains(columnName))
                {
                    outputExpressions.Add(GetAliasExpr(columnName, string.Empty));
                    continue;
                }

                if (offsetColumns.TryGetValue(columnName, out string offsetAlias))
                {
                    outputExpressions.Add(GetAliasExpr(columnName, offsetAlias));
                    continue;
                }
            }

            outputExpressions.Add(expression);
        }

        return outputExpressions;
    }

    /// <summary>
    /// An empty table name gives `column.VALUE AS column`. A non-empty one gives `table.INDEX AS
    /// column`.
    /// </summary>
    private SqlExprAlias GetAliasExpr(string unnestColumnName, string unnestTableName = "")
    {
        string leftName = unnestColumnName;
        string rightName = "VALUE";

        if (!string.IsNullOrEmpty(unnestTableName))
        {
            leftName = unnestTableName;
            rightName = "INDEX";
        }

        SqlQualifiedNameExpr dataRef = Sql.QualifiedNameExpr(Sql.SingleNameExpr(leftName), Sql.SingleNameExpr(rightName));
        return Sql.ExprAlias(dataRef, Sql.AsClause(Sql.SimpleName(unnestColumnName), true));
    }
}
