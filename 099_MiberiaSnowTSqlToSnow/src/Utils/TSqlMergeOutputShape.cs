using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Decides whether a MERGE's OUTPUT clause can be lowered onto another carrier statement and provides
/// the shared name/shape helpers used to build that carrier.
/// </summary>
/// <remarks>
/// Snowflake's MERGE has no OUTPUT clause. Three carrier shapes are recognized:
/// <list type="bullet">
///   <item>the MERGE as the sole row source of an INSERT ... SELECT, with an aliased $action column;</item>
///   <item>OUTPUT $action INTO a table variable;</item>
///   <item>a single WHEN MATCHED UPDATE whose OUTPUT INSERTED columns go INTO a target.</item>
/// </list>
/// Other output shapes are not lowered.
/// </remarks>
public static class TSqlMergeOutputShape
{
    private const string ActionPseudoColumn = "$action";
    private const string InsertedTable = "INSERTED";
    private const string DeletedTable = "DELETED";
    private const string AllColumns = "*";

    /// <summary>Classifies which carrier, if any, can take the merge's OUTPUT clause.</summary>
    public static TSqlMergeOutputLoweringKind Classify(TSqlMergeStatement merge,
        bool isComposableInsertSource, bool isPositionalIntoTarget)
    {
        // A CTE on the MERGE, no OUTPUT, or any match operation outside INSERT/UPDATE/DELETE rules
        // out every carrier, so no further shape check runs.
        if (!merge.OutputClause.HasValue || merge.WithCommonTableExpressions.HasValue
            || !TryGetClauses(merge, out List<SqlMergeWhenMatchedClause> clauses))
        {
            return TSqlMergeOutputLoweringKind.None;
        }

        SqlOutputClause output = merge.OutputClause.Value;
        // When the MERGE is an insert's row source, only the composable shape is tried; the
        // INTO-based shapes are never considered even if they would match.
        if (isComposableInsertSource)
        {
            return IsComposableInsertUpdate(merge, output, clauses)
                ? TSqlMergeOutputLoweringKind.ComposableInsertUpdate
                : TSqlMergeOutputLoweringKind.None;
        }

        // Both INTO-based shapes need a target whose columns line up by position; without one
        // nothing is lowered.
        if (!isPositionalIntoTarget)
        {
            return TSqlMergeOutputLoweringKind.None;
        }

        // A WHEN NOT MATCHED BY SOURCE branch blocks the table-variable shape but not the
        // update-only check below, which rejects it anyway by requiring one WHEN MATCHED clause.
        if (IsActionIntoTableVariable(output) && !HasNotMatchedBySource(clauses))
        {
            return TSqlMergeOutputLoweringKind.ActionIntoTableVariable;
        }

        return IsUpdateOnlyInsertedInto(merge, output, clauses)
            ? TSqlMergeOutputLoweringKind.UpdateOnlyInsertedInto
            : TSqlMergeOutputLoweringKind.None;
    }


    /// <summary>
    /// True when the merge is the insert's sole FROM row source, so the inserting INSERT ... SELECT
    /// reads from the merged carrier exactly once: two MERGE sources in one FROM would cross join with
    /// cardinality duplicates.
    /// </summary>
    public static bool IsSoleRowSourceOf(SqlInsertStatement insert, TSqlMergeStatement merge)
    {
        // Any TOP or OUTPUT on the insert itself adds rows or effects the carrier cannot
        // reproduce, so each disqualifies the insert.
        return insert.Body is TSqlInsertBodyStatement body
            && !body.Top.HasValue
            && !body.OutputClause.HasValue
            && !(body.IntoBody is TSqlInsertIntoBodyStatement intoBody && intoBody.OutputClause.HasValue)
            && TSqlInsertIntoWithDmlFactorUtilities.IsApplicable(insert)
            && GetSourceFromClause(insert) is { } from
            && from.Tables is { Count: 1 }
            && TSqlInsertIntoWithDmlFactorUtilities.GetMergeStatement(insert) == merge;
    }

    /// <summary>The inserting INSERT ... SELECT's direct FROM clause; null if it has none.</summary>
    public static SqlFromClause? GetSourceFromClause(SqlInsertStatement insert)
    {
        // Only INSERT ... SELECT qualifies; an INSERT ... VALUES or a body without INSERT yields
        // null.
        return insert.Body is TSqlInsertBodyStatement body
            && body.IntoBody is { } into
            && into.InsertBody.HasValue
            && into.InsertBody.Value is SqlInsertValuesSubQuery { QueryExpression: SqlSelect select }
                ? select.SelectBody.FromClause
                : null;
    }

    /// <summary>True when the column is the $action pseudo-column (an optional qualifier is ignored).</summary>
    public static bool IsActionColumn(SqlExpr column)
    {
        return string.Equals(
            NameManipulationUtils.GetExpressionName(Unalias(column), NameFormat.FullyQualified),
            ActionPseudoColumn,
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when the output column is an INSERTED.<paramref name="columnName"/> reference. INSERTED
    /// alone is not a whole-row reference; INSERTED.* returns false with no column name.
    /// </summary>
    public static bool TryGetInsertedColumn(SqlExpr column, out string columnName)
    {
        columnName = string.Empty;
        SqlExprName? name = Unalias(column) as SqlExprName;
        // Exactly two parts are required, so a bare INSERTED or a three-part name is rejected.
        if (name is null || name.Names.ToList() is not [var qualifier, var target] || !IsNamed(qualifier, InsertedTable))
        {
            return false;
        }

        columnName = target;
        // INSERTED.* reaches here as the name "*"; it fails the check but still leaves columnName
        // set to "*".
        return columnName.Length > 0 && columnName != AllColumns;
    }

    /// <summary>The bare name behind optional Snowflake identifier quotes for case-insensitive matching.</summary>
    public static string NormalizeColumnName(string columnName)
        => CommonUtils.StripIdentifierDelimiters(columnName);

    /// <summary>The expression behind an optional output alias.</summary>
    public static SqlExpr Unalias(SqlExpr column)
        => column is SqlExprAliasBase aliased ? aliased.Expr : column;

    /// <summary>The output column's alias or column-name alias; empty when it carries none.</summary>
    public static string GetAlias(SqlExpr column)
        => column is SqlExprAliasBase aliased ? aliased.GetAliasName() : string.Empty;

    /// <summary>
    /// Reads OUTPUT's INTO target and its column list. A function-shaped INTO target decomposes into
    /// the table name and its column-name arguments.
    /// </summary>
    public static bool TryGetIntoTarget(SqlOutputClause output, out ISqlName target, out List<string> columns)
    {
        target = null!;
        columns = [];
        // OUTPUT without INTO has no carrier target.
        if (!output.Into.HasValue || !output.TableVariable.HasValue)
        {
            return false;
        }

        SqlExpr tableVariable = output.TableVariable.Value;
        // A target written like a call, e.g. @t(a, b), arrives as a function; each argument must
        // be a plain name, so @t(a + 1) fails.
        if (tableVariable is SqlFunctionExpr function)
        {
            foreach (SqlArgumentBase argument in function.ArgumentList.Arguments)
            {
                if (argument.ToRegularArgument()?.Expr is not SqlExprName columnName)
                {
                    return false;
                }

                columns.Add(NameManipulationUtils.GetExpressionName(columnName, NameFormat.FullyQualified));
            }

            // The table name replaces the function so the shape check below sees only the name.
            tableVariable = function.Name;
        }

        // An explicit column list is appended after any call-style columns, so both sources land
        // in one list in that order.
        if (output.ColumnNameList.HasValue)
        {
            foreach (SqlName columnName in output.ColumnNameList.Value.ColumnNames)
            {
                columns.Add(columnName.GetName(NameFormat.FullyQualified));
            }
        }

        if (tableVariable is not SqlExprName name)
        {
            return false;
        }

        target = name;
        return true;
    }

    private static bool HasNotMatchedBySource(List<SqlMergeWhenMatchedClause> clauses)
        => clauses.Any(clause => clause.GetBranchKind() is SqlBranchKind.MERGE_WHEN_NOT_MATCHED_BY_SOURCE);

    /// <summary>True for OUTPUT $action INTO a @table_variable with at most one target column.</summary>
    private static bool IsActionIntoTableVariable(SqlOutputClause output)
        => output.ColumnList.Count == 1
            && IsActionColumn(output.ColumnList[0])
            && TryGetIntoTarget(output, out ISqlName target, out List<string> columns)
            && target is TSqlAtNameExpr
            && columns.Count <= 1;

    /// <summary>
    /// True for a single WHEN MATCHED UPDATE whose OUTPUT INSERTED columns read either unassigned
    /// columns or plain row-value assignments, written INTO a target. Any other pseudo-column
    /// reference falls back.
    /// </summary>
    private static bool IsUpdateOnlyInsertedInto(TSqlMergeStatement merge, SqlOutputClause output,
        List<SqlMergeWhenMatchedClause> clauses)
    {
        // Only a plain, un-negated WHEN MATCHED UPDATE on a named target with no TOP qualifies;
        // several clauses, any WHEN NOT MATCHED branch, or a duplicate SET target all fall back.
        if (merge.TopClause.HasValue || merge.Target is not SqlMergeTargetName || clauses.Count != 1 ||
            clauses[0] is not { Not.HasValue: false } clause || clause.MergeQuerySpecification is not
                SqlMergeUpdateSpecification update
            || !TryGetAssignments(update, out Dictionary<string, SqlExpr> assignments)
            || !TryGetIntoTarget(output, out ISqlName target, out List<string> columns))
        {
            return false;
        }

        foreach (SqlExpr outputColumn in output.ColumnList)
        {
            // INSERTED.* or * cannot be mapped to single assigned values.
            if (IsAllColumns(outputColumn))
            {
                return false;
            }

            if (!IsActionColumn(outputColumn))
            {
                // INSERTED.col is accepted when col is not assigned (the row keeps its value) or
                // is assigned a value with no function or subquery.
                if (TryGetInsertedColumn(outputColumn, out string outputColumnName))
                {
                    if (!assignments.TryGetValue(NormalizeColumnName(outputColumnName), out SqlExpr assignedExpression)
                        || IsRowValueExpression(assignedExpression))
                    {
                        continue;
                    }

                    return false;
                }
                // Other columns may be any expression that touches neither INSERTED, DELETED nor
                // $action; $action itself is allowed.
                if (ReferencesPseudoColumns(outputColumn))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// True for a MERGE whose branches are only WHEN NOT MATCHED ... INSERT and WHEN MATCHED ... UPDATE,
    /// without OUTPUT INTO. $action must be aliased so the carrier can name its result column.
    /// </summary>
    private static bool IsComposableInsertUpdate(TSqlMergeStatement merge, SqlOutputClause output,
        List<SqlMergeWhenMatchedClause> clauses)
    {
        // OUTPUT INTO is excluded because the rows go to the enclosing INSERT; at least one clause
        // is needed.
        if (merge.TopClause.HasValue || output.Into.HasValue || merge.Target is not SqlMergeTargetName
            || clauses.Count == 0)
        {
            return false;
        }

        foreach (SqlMergeWhenMatchedClause clause in clauses)
        {
            // Each branch must be NOT MATCHED BY TARGET ... INSERT or MATCHED ... UPDATE; one
            // DELETE or BY SOURCE branch rejects the whole MERGE.
            bool isInsert = clause.GetBranchKind() is SqlBranchKind.MERGE_WHEN_NOT_MATCHED_BY_TARGET
                && clause.MergeQuerySpecification.Type == MergeAction.INSERT;
            bool isUpdate = clause.GetBranchKind() is SqlBranchKind.MERGE_WHEN_MATCHED
                && clause.MergeQuerySpecification.Type == MergeAction.UPDATE;
            if (!isInsert && !isUpdate)
            {
                return false;
            }
        }

        bool hasAction = false;
        foreach (SqlExpr column in output.ColumnList)
        {
            if (IsActionColumn(column))
            {
                // Without an alias the carrier's result column would have no name.
                if (string.IsNullOrEmpty(GetAlias(column)))
                {
                    return false;
                }

                hasAction = true;
                continue;
            }
            // Other columns need an alias unless they are a plain name, and must not use
            // pseudo-tables or names of three or more parts.
            if ((string.IsNullOrEmpty(GetAlias(column)) && column is not SqlExprName)
                || ReferencesPseudoColumns(column) || HasMultiPartNames(column))
            {
                return false;
            }
        }

        // Names of three or more parts are also refused in the ON and WHEN conditions; hasAction
        // makes $action required.
        return !HasMultiPartNames(merge.SearchCondition)
            && !clauses.Any(clause => clause.SearchCondition.HasValue
                && HasMultiPartNames(clause.SearchCondition.Value))
            && hasAction;
    }

    private static bool TryGetAssignments(SqlMergeUpdateSpecification update, out Dictionary<string, SqlExpr> assignments)
    {
        // Keys ignore case and quotes, so "Col" and col collide and make TryAdd fail.
        assignments = new(StringComparer.OrdinalIgnoreCase);
        foreach (SqlExpr setClause in update.SetClauseList)
        {
            if (setClause is not SqlEql assignment || assignment.Left is not SqlExprName target
                || !assignments.TryAdd(NormalizeColumnName(
                    NameManipulationUtils.GetExpressionName(target, NameFormat.ShortTyped)),
                    assignment.Right))
            {
                return false;
            }
        }
        // An UPDATE with no SET items gives nothing to map.
        return assignments.Count > 0;
    }

    private static bool IsRowValueExpression(SqlExpr expression)
    {
        // Only the top node and its descendants are checked; a function or subquery anywhere makes
        // the value not row-local.
        return expression is not SqlFunctionExpr and not SqlSubQuery
            && !expression.Descendants().Any(node => node is SqlFunctionExpr or SqlSubQuery);
    }

    private static bool IsAllColumns(SqlExpr column)
        => Unalias(column) is SqlQualifiedAsterisk or ISqlSelectAllColumns { HasAsterisk: true };

    /// <summary>True when the expression or any descendant references the INSERTED or DELETED pseudo-table.</summary>
    private static bool ReferencesPseudoColumns(SqlExpr expression)
        => IsPseudoColumnReference(expression) || expression.Descendants().Any(IsPseudoColumnReference);

    private static bool IsPseudoColumnReference(IAst node)
    {
        if (node is not SqlExprName name)
        {
            return false;
        }

        List<string> parts = name.Names.ToList();
        if (parts.Count == 0)
        {
            return false;
        }

        // A bare $action counts; a qualified one like t.$action does not unless the qualifier is
        // INSERTED or DELETED.
        if (parts.Count == 1 && IsNamed(parts[0], ActionPseudoColumn))
        {
            return true;
        }

        // Any name starting with INSERTED or DELETED counts, whatever its part count.
        return IsNamed(parts[0], InsertedTable) || IsNamed(parts[0], DeletedTable);
    }

    /// <summary>True when the column name behind any identifier quotes matches the pseudo-column name.</summary>
    private static bool IsNamed(string part, string pseudoName)
        => string.Equals(NormalizeColumnName(part), pseudoName, StringComparison.OrdinalIgnoreCase);

    /// <summary>True when the expression contains a name with more than two parts.</summary>
    private static bool HasMultiPartNames(SqlExpr expression)
        => IsMultiPartName(expression) || expression.Descendants().Any(IsMultiPartName);

    /// <summary>
    /// Skip(2).Any() is true from three parts on, e.g. db.t.c, while t.c passes.
    /// </summary>
    private static bool IsMultiPartName(IAst node)
        => node is SqlExprName name && name.Names.Skip(2).Any();

    /// <summary>
    /// Collects the MERGE match clauses. Fails when any operation is not a match clause with an
    /// INSERT, UPDATE or DELETE action, or when there are no clauses at all.
    /// </summary>
    private static bool TryGetClauses(TSqlMergeStatement merge, out List<SqlMergeWhenMatchedClause> clauses)
    {
        clauses = [];
        foreach (ISqlMergeMatchOperation operation in merge.MergeOperation)
        {
            if (operation is not SqlMergeWhenMatchedClause
                {
                    MergeQuerySpecification:
                        { Type: MergeAction.INSERT or MergeAction.UPDATE or MergeAction.DELETE },
                } clause)
            {
                return false;
            }

            clauses.Add(clause);
        }

        return clauses.Count > 0;
    }
}
