using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Classifies the derived table of an APPLY for the APPLY normalizer:
/// whether it is LATERAL-safe, whether it yields exactly one row, and
/// whether it can be inlined into the outer query.
/// Pure, side-effect free: emits nothing, only classifies.
/// </summary>
internal static class ApplyLateralSafetyHelper
{
    /// <summary>
    /// A derived table is LATERAL-safe when it is a subquery over a
    /// SqlSelect that carries no OFFSET / FETCH, whose body has no LIMIT,
    /// FETCH FIRST or result offset clause, no ORDER BY with OFFSET or
    /// FETCH, and no start-option TOP.
    /// </summary>
    public static bool IsSafeForLateral(SqlDerivedTableFactor derivedTable)
    {
        // Only a plain SELECT subquery qualifies; set operations or other query expressions are
        // rejected.
        if (derivedTable.DerivedTable is not SqlSubQuery subQuery || subQuery.QueryExpression is not SqlSelect selectQuery)
        {
            return false;
        }

        // Any row limit changes the result once the table is evaluated per outer row, so every
        // kind of limit is rejected.
        if (selectQuery.ResultOffset.HasValue || selectQuery.FetchFirstClause.HasValue)
        {
            return false;
        }

        var selectBody = selectQuery.SelectBody;
        if (selectBody == null)
        {
            return false;
        }

        if (selectBody.LimitClause != null || selectBody.FecthFirstClause != null || selectBody.ResultOffsetClause != null)
        {
            return false;
        }

        // A T-SQL ORDER BY can carry its own OFFSET / FETCH.
        if (selectBody.OrderByClause is TSqlOrderBy orderBy
            && (orderBy.ResultOffset.HasValue || orderBy.Fetch.HasValue))
        {
            return false;
        }

        // A TOP start option limits the rows as well.
        foreach (var startOption in selectBody.StartOptions)
        {
            if (startOption is TSqlTopClause)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when the derived table is LATERAL-safe and its SELECT body has
    /// no FROM, WHERE, GROUP BY, or HAVING, so it yields exactly one row.
    /// <paramref name="body"/> is that SELECT body.
    /// </summary>
    public static bool YieldsOneRow(
        SqlDerivedTableFactor derivedTable, [NotNullWhen(true)] out SqlSelectBody body)
    {
        body = null;
        // With no FROM, WHERE, GROUP BY or HAVING, a SELECT of expressions yields one row, for
        // example SELECT (subquery) AS a.
        if (IsSafeForLateral(derivedTable)
            && derivedTable.DerivedTable is SqlSubQuery subQuery
            && subQuery.QueryExpression is SqlSelect selectQuery
            && selectQuery.SelectBody is { FromClause: null, WhereClause: null, GroupByClause: null, HavingClause: null } selectBody)
        {
            body = selectBody;
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when this one-row APPLY source projects only aliased scalar
    /// subqueries and at least one of them is decorated as a safe
    /// correlated scalar aggregate.
    /// </summary>
    public static bool IsSingleRowCorrelatedAggregateSource(
        SqlDerivedTableFactor derivedTable, IDecorable instance)
    {
        return YieldsOneRow(derivedTable, out var body)
            && ProjectsOnlyAliasedSubqueries(body)
            && body.Columns.Any(column => column is SqlExprAliasBase { Expr: SqlSubQuery subQuery }
                && Decorations.GetDecorationIsSafeCorrelatedScalarAggregate(subQuery, instance));
    }

    /// <summary>
    /// True when every output column is an explicit alias for a scalar
    /// subquery, the aliases are non-empty and case-insensitive unique,
    /// and there is at least one column.
    /// </summary>
    public static bool ProjectsOnlyAliasedSubqueries(SqlSelectBody body)
    {
        var keys = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var column in body.Columns)
        {
            if (column is not SqlExprAliasBase { Expr: SqlSubQuery } aliased)
            {
                return false;
            }

            // Aliases are compared undelimited and case-insensitively, so [A] and a collide and
            // the body is rejected.
            var name = TSqlIdentifierName.Undelimit(aliased.GetAliasName());
            if (name.Length == 0 || !keys.Add(name))
            {
                return false;
            }
        }

        // An empty projection list is rejected rather than treated as vacuously true.
        return keys.Count > 0;
    }

    /// <summary>
    /// True when the derived table can be inlined into the outer query the
    /// APPLY lives in: the derived body has no GROUP BY and projects only
    /// aliased subqueries, the derived table has an alias, the outer FROM
    /// has a single item, every outer column that references the derived
    /// table names one of its projected columns, and no other outer
    /// expression or clause except FROM references it.
    /// </summary>
    public static bool OuterQueryAdmitsInlining(
        SqlSelectBody applyBody,
        SqlDerivedTableFactor derivedTable,
        SqlSelectBody derivedBody)
    {
        // GROUP BY could change how many rows the body yields, so inlining is refused.
        if (derivedBody.GroupByClause != null || !ProjectsOnlyAliasedSubqueries(derivedBody)
            || derivedTable.GetOption<SqlAsCorrelationName>() is not { CorrelationName.HasValue: true } alias)
        {
            return false;
        }

        var name = Undelimit(alias.CorrelationName.Value);
        // A single outer FROM item means the APPLY's derived table is the only source, so inlining
        // leaves nothing else to join.
        if (name.Length == 0 || applyBody.FromClause?.Tables.Count != 1)
        {
            return false;
        }

        var projected = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var column in derivedBody.Columns)
        {
            if (column is SqlExprAliasBase aliased)
            {
                projected.Add(TSqlIdentifierName.Undelimit(aliased.GetAliasName()));
            }
        }

        foreach (var column in applyBody.Columns)
        {
            if (IsApplyColumnReference(column, name, out var colName))
            {
                // A reference to the derived table must name one of its
                // projected columns.
                if (colName == null || !projected.Contains(colName))
                {
                    return false;
                }
            }
            else if (MentionsApply(column, name, projected))
            {
                return false;
            }
        }

        // Every outer clause other than FROM must not reference the
        // derived table.
        foreach (var clause in applyBody.SelectBodyClauses)
        {
            // FROM holds the derived table itself, so it is skipped.
            if (clause is not SqlFromClause && MentionsApply(clause, name, projected))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when <paramref name="column"/>'s qualifier names the APPLY derived
    /// table. <paramref name="columnName"/> is the referenced column,
    /// null for a multi-level reference.
    /// </summary>
    public static bool IsApplyColumnReference(SqlExpr column, string alias, out string columnName)
    {
        columnName = null;
        if (column is SqlQualifiedNameExprBase qualified
            && Qualifier(qualified.GetLeftPart()) is { } head
            && SameName(head, alias))
        {
            columnName = Qualifier(qualified.GetRightPart());
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when <paramref name="node"/> - itself or any descendant node -
    /// references the derived table <paramref name="alias"/>, directly
    /// (<c>alias.col</c>) or through a bare name of a projected column.
    /// </summary>
    public static bool MentionsApply(Compound node, string alias, HashSet<string> projected)
    {
        if (IsApplyReference(node, alias, projected))
        {
            return true;
        }

        // DescendentCompounds(false) is taken not to yield the node itself, which is checked
        // separately above.
        foreach (var descendant in node.DescendentCompounds(false))
        {
            if (IsApplyReference(descendant, alias, projected))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the WHERE and HAVING of <paramref name="body"/> can move to
    /// the outer query: a HAVING has exactly one condition, and neither
    /// clause contains an aggregate function or a bare name of a projected
    /// column alias.
    /// </summary>
    public static bool CanMoveFilterToOuterQuery(SqlSelectBody body)
    {
        // A HAVING with zero or several conditions is rejected; a missing HAVING passes.
        if (body.HavingClause is { Conditions.Count: not 1 })
        {
            return false;
        }

        var projections = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var column in body.Columns)
        {
            if (column is SqlExprAliasBase aliased)
            {
                projections.Add(TSqlIdentifierName.Undelimit(aliased.GetAliasName()));
            }
        }

        return CanMoveCondition(body.WhereClause, projections)
            && CanMoveCondition(body.HavingClause, projections);
    }

    private static bool CanMoveCondition(
        SqlSelectBodyClause clause,
        HashSet<string> projections)
    {
        if (clause == null)
        {
            return true;
        }

        foreach (var node in clause.DescendentCompounds(false))
        {
            // Aggregates depend on the inner grouping, so they cannot be evaluated in the outer
            // query.
            if (node is SqlFunctionExpr functionExpr
                    && TSqlAggregateFunctionNames.All.Contains(FunctionArgumentUtils.GetFunctionName(functionExpr, NameFormat.Identifier)))
            {
                return false;
            }

            // A bare name matching a projection alias would bind differently once moved, so it
            // blocks the move. Qualified names are exempt.
            if (node is SqlExprName name
                && node is not SqlQualifiedNameExprBase
                && projections.Contains(TSqlIdentifierName.Undelimit(name.GetName(NameFormat.Identifier))))
            {
                return false;
            }
        }

        return true;
    }

    // A qualified name whose qualifier is the alias, or a bare name that
    // matches a projected column, references the derived table.
    private static bool IsApplyReference(Compound node, string alias, HashSet<string> projected)
    {
        if (node is SqlQualifiedNameExprBase qualified
            && Qualifier(qualified.GetLeftPart()) is { } head
            && SameName(head, alias))
        {
            return true;
        }

        return node is SqlExprName exprName
               && node is not SqlQualifiedNameExprBase
               && projected.Contains(Undelimit(exprName));
    }

    private static string Qualifier(ISqlName name)
    {
        // A qualified qualifier, such as schema.table, yields null and never matches the alias.
        return name is SqlQualifiedNameExprBase ? null : Undelimit(name);
    }

    private static string Undelimit(ISqlName name)
    {
        return TSqlIdentifierName.Undelimit(name.GetName(NameFormat.Identifier));
    }

    private static bool SameName(string left, string right)
    {
        return System.String.Equals(left, right, System.StringComparison.OrdinalIgnoreCase);
    }
}
