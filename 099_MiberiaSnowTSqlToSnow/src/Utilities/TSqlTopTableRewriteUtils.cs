/*
 * Rewrites a T-SQL DELETE or UPDATE limited by a row count into an INSERT that refills the same
 * table from a SELECT over that table. When a condition is given, a derived table tags each row
 * with a helper flag column (1 where the condition holds, 0 otherwise). Rows are then numbered
 * within each flag value in SEQ8 order, and flagged rows numbered up to the row count are the
 * targeted rows. Deletes keep only the untargeted rows through QUALIFY. Updates keep every row but
 * swap assigned columns through REPLACE with IFF. EXCLUDE drops the helper column, and both paths
 * finish in BuildInsertOverwrite.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Builds the structural rewrite pattern used when Snowflake does not support a T-SQL
/// TOP selector on a table path.
/// </summary>
public static class TSqlTopTableRewriteUtils
{
    /// <summary>
    /// Name of the helper flag column. It is added next to every table column by the derived table,
    /// serves as the row-numbering partition key and is removed from the final projection.
    /// </summary>
    public const string MatchColumnName = "__SC_TOP_MATCH";
    private const int MatchedValue = 1;
    private const int UnmatchedValue = 0;

    /// <summary>
    /// Shared emitter instances used to build every node; Sf supplies the SELECT * with
    /// EXCLUDE/REPLACE form and the insert start.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    public static SqlInsertStatement BuildDeleteRewrite(SqlName tableName, SqlExpr condition, SqlExpr rowCount)
    {
        // Example: rows A..E, condition true for B, D and E, rowCount 2. The flags are 0,1,0,1,1,
        // so B, D and E get numbers 1,2,3 in their partition. B and D are selected, and QUALIFY
        // keeps A, C and E.
        var keptRows = BuildKeptRowsPredicate(condition, rowCount);
        var projection = BuildProjection(condition, null);
        var select = Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(projection), Sequence.Create<SqlSelectBodyClause>(
            BuildFromClause(tableName, condition),
            Sql.Qualify(keptRows))));

        return BuildInsertOverwrite(tableName, select);
    }

    public static bool TryBuildUpdateRewrite(
        SqlName tableName,
        SqlExpr? condition,
        SqlExpr rowCount,
        SqlUpdateSetClause setClause,
        out SqlInsertStatement? rewrite)
    {
        // The out value stays null whenever false is returned.
        rewrite = null;
        if (!TryReadAssignments(setClause, out var assignments))
        {
            return false;
        }

        // With a condition this is "flag = 1 AND row number <= rowCount". Without one it is "row
        // number <= rowCount" over the whole table.
        var selectedRows = BuildSelectedRowsPredicate(condition, rowCount);
        // Each assigned column becomes IFF(selectedRows, value, column) AS column. Targeted rows
        // take the new value and all other rows keep their own.
        var replacementArguments = assignments
            .Select(assignment => BuildReplacement(assignment.Column, assignment.Value, selectedRows))
            .ToList();
        var replaceClause = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"REPLACE"),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(replacementArguments)));
        var projection = BuildProjection(condition, replaceClause);

        // Update uses no QUALIFY, because every row must survive and only the REPLACE values
        // differ.
        var select = Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(projection), Sequence.Create<SqlSelectBodyClause>(
            BuildFromClause(tableName, condition))));

        rewrite = BuildInsertOverwrite(tableName, select);
        return true;
    }

    public static bool TryReadAssignments(
        SqlUpdateSetClause setClause,
        out List<(SqlName Column, SqlExpr Value)> assignments)
    {
        // On a false return the list may already hold the assignments read before the unsupported
        // element.
        assignments = new List<(SqlName Column, SqlExpr Value)>();
        foreach (var element in setClause.SetClauseList)
        {
            // First accepted form: a column assignment whose target is a single unqualified name.
            if (element is ISqlColumnAssignment assignment &&
                assignment.GetAssignedColumn() is SqlSimpleName column)
            {
                assignments.Add((column, assignment.GetAssignedValue()));
                continue;
            }

            // Second accepted form: a plain "name = expr" expression, whose left name is rebuilt
            // as a simple name in its original spelling.
            if (element is SqlUpdateSetExprElement { Expr: SqlEql eql } &&
                eql.Left is ISqlSingleNameExpr left)
            {
                assignments.Add((
                    Sql.SimpleName((SqlIdent)left.GetName(NameFormat.Original)),
                    eql.Right));
                continue;
            }

            // Any other element makes the whole update unsupported.
            return false;
        }

        // An empty SET list also yields false, so the caller never gets an update with no
        // replacements.
        return assignments.Count > 0;
    }

    public static SqlArgumentBase BuildReplacement(
        SqlName column,
        SqlExpr value,
        SqlExpr? selectedRows)
    {
        var replacement = value;
        // A null predicate means the value applies to every row; otherwise IFF falls back to the
        // column's current value. The alias reuses the column name so REPLACE swaps that column.
        if (selectedRows is not null)
        {
            replacement = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"IFF"),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
                {
                    Sql.Argument(selectedRows),
                    Sql.Argument(value),
                    Sql.Argument(column.ToNameExpr()),
                })));
        }

        return Sql.Argument(Sql.ExprAlias(replacement, Sql.AsClause(column)));
    }

    private static SqlExpr BuildProjection(SqlExpr? condition, SqlFunctionExpr? replaceClause)
    {
        SqlFunctionExpr? exclude = null;
        // EXCLUDE is added only when a condition exists, because only then does the derived table
        // add the helper column.
        if (condition is not null)
        {
            exclude = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"EXCLUDE"),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(Sql.SingleNameExpr((SqlIdent)MatchColumnName)))));
        }

        return Sf.SelectAsterisk(
            Sql.SingleNameExpr((SqlIdent)"*"),
            exclude,
            replaceClause,
            null);
    }

    private static SqlSelectBodyClause BuildFromClause(SqlName tableName, SqlExpr? condition)
    {
        // With no condition the table is read directly, and row numbering runs over all rows.
        if (condition is null)
        {
            return Sql.FromClause(
                tables: Sequence.Create<SqlFromElement, SqlComma>(Sql.TableOrQueryFactor(tableName)));
        }

        // Evaluates the condition once per row into 1 or 0, so the outer query can partition and
        // test on it.
        var matchExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"IFF"),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                Sql.Argument(condition),
                Sql.Argument(Sql.SignedNumericLiteral(MatchedValue)),
                Sql.Argument(Sql.SignedNumericLiteral(UnmatchedValue)))));
        var matchExprAlias = Sql.ExprAlias(matchExpr, Sql.AsClause(Sql.SimpleName((SqlIdent)MatchColumnName)));

        var innerSelect = Sql.Select(Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr((SqlIdent)"*"), matchExprAlias),
            Sequence.Create<SqlSelectBodyClause>(Sql.FromClause(tables: Sequence.Create<SqlFromElement, SqlComma>(Sql.TableOrQueryFactor(tableName))))));
        // The derived table takes the table's full name as its alias, so outer expressions that
        // qualify columns with that name still refer to the same columns.
        var derivedFactor = Sql.DerivedTableFactor(
            Sql.SubQuery(innerSelect),
            Sequence.Create<ISqlTableFactorOption>(
                Sql.AsCorrelationName(correlationName: Sql.SimpleName((SqlIdent)tableName.GetName(NameFormat.Fullname)))));

        return Sql.FromClause(tables: Sequence.Create<SqlFromElement, SqlComma>(derivedFactor));
    }

    private static SqlExpr? BuildSelectedRowsPredicate(SqlExpr? condition, SqlExpr rowCount)
    {
        if (condition is null)
        {
            return Sql.LtEq(BuildRowNumber(partitioned: false), rowCount);
        }

        return Sql.And(
            BuildMatchedPredicate(),
            Sql.LtEq(BuildRowNumber(partitioned: true), rowCount));
    }

    private static SqlExpr BuildKeptRowsPredicate(SqlExpr? condition, SqlExpr rowCount)
    {
        if (condition is null)
        {
            // Without a condition, rows past the first rowCount are kept; for rowCount 3, rows
            // numbered 1 to 3 are deleted.
            return Sql.Gt(BuildRowNumber(partitioned: false), rowCount);
        }

        // Deletion keeps exactly the complement of the update's selection, wrapped in parentheses
        // so that NOT covers the whole AND.
        var selectedRows = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(BuildSelectedRowsPredicate(condition, rowCount)!));
        return Sql.Not(selectedRows);
    }

    private static SqlExpr BuildMatchedPredicate()
    {
        return Sql.Eql(
            Sql.SingleNameExpr((SqlIdent)MatchColumnName),
            Sql.SignedNumericLiteral(MatchedValue));
    }

    private static SqlExpr BuildRowNumber(bool partitioned)
    {
        SqlWindowPartitionClause? partition = null;
        // Partitioning by the flag numbers matching rows separately from non-matching ones, so
        // matching rows are counted from 1.
        if (partitioned)
        {
            partition = Sql.WindowPartitionClause(
                partitionReference: Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr((SqlIdent)MatchColumnName)));
        }

        // SEQ8() orders the numbering, since there is no ORDER BY in the TOP being rewritten.
        var order = Sql.OrderDirection(
            Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"SEQ8"),
                Sql.ArgumentList()));
        var specification = Sql.WindowSpecification(
            orderByClause: Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(order)),
            partitionClause: partition);
        var over = Sql.OverExpression(Sql.WindowNameOrSpecification(specification));

        return Sql.CompositeFunction(
            Sql.SingleNameExpr((SqlIdent)"ROW_NUMBER"),
            Sql.ArgumentList(),
            Sequence.Create<ISqlPostFunction>(over));
    }

    public static SqlInsertStatement BuildInsertOverwrite(SqlName tableName, SqlSelect select)
    {
        var values = Sql.InsertValuesSubQuery(select);
        // The insert targets the same table it selects from, with true passed as the second
        // argument, so the select output becomes the table's rows.
        var insert = Sql.InsertIntoBody(
            Sql.InsertionTargetName(tableName),
            true,
            values);

        return Sql.InsertStatement(Sf.InsertStatementStart(), insert);
    }
}
