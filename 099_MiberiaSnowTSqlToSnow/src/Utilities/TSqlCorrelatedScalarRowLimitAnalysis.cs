/*
 * Sorts a correlated scalar subquery into a CorrelatedScalarRowLimitRewrite category. The decision
 * looks at the subquery's TOP clause, its ORDER BY and GROUP BY, and the resolved type of its
 * projection. Classify is the entry point: subqueries without TOP go to ClassifyWithoutTop, TOP 0
 * goes to ClassifyEmptyResult, and TOP 1 with an ORDER BY goes to ClassifyOrderedSingleRow. The
 * helpers read table-name sets, the aggregate inventory, the parent chain and the type solver from
 * the PreProcessContext. Apart from the shared column-name comparer they keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Models;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlCorrelatedScalarRowLimitAnalysis
{
    /// <summary>
    /// Matches column names by the T-SQL symbol key rules, so correlation columns taken from WHERE
    /// and grouping columns taken from GROUP BY are compared by the same key.
    /// </summary>
    private static readonly IdentifierNameComparer ColumnNameComparer = new(TSqlSymbolKeyFactory.Instance);
    private const string DescKeyword = "DESC";

    /// <summary>
    /// True only for an explicit ASC/DESC direction whose text is DESC, ignoring case; a missing
    /// direction counts as ascending.
    /// </summary>
    private static bool IsDescending(SqlOrderDirection direction)
        => direction.Direc.HasValue
           && direction.Direc.Value is SqlAscDescDirection sqlAscDescDirection
           && string.Equals(sqlAscDescDirection.Direction.Text, DescKeyword, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// emptyResultType leaves Unknown except when the result is EmptyResultRowRedundant, where it
    /// holds the type for the typed NULL.
    /// </summary>
    public static CorrelatedScalarRowLimitRewrite Classify(
        SqlSelect node,
        SqlExpr projection,
        bool isAggregateProjection,
        PreProcessContext context,
        out SqlTypeAlias emptyResultType)
    {
        emptyResultType = SqlTypeAlias.Unknown;
        var body = node.SelectBody;

        if (!body.StartOptions.Any(startOption => startOption is TSqlTopClause))
        {
            return ClassifyWithoutTop(node, body, projection, context);
        }

        // TOP must be the only start option and a plain literal count without PERCENT or WITH
        // TIES, with no OFFSET, FETCH or LIMIT also limiting rows. For example, TOP 5 PERCENT or
        // TOP @n returns Unfilterable.
        if (body.StartOptions.Count != 1
            || body.StartOptions.First is not TSqlTopClause top
            || top.Percent.HasValue
            || top.WithTies.HasValue
            || HasOtherRowLimitingClause(node, body)
            || !TryGetLiteralRowCount(top, out var rowCount))
        {
            return CorrelatedScalarRowLimitRewrite.Unfilterable;
        }

        // ORDER BY can sit on the select node or on its body; if both are present the order is
        // conflicting and no single one is chosen.
        var orderBy = GetSingleOrderBy(node, body, out var hasConflictingOrderBy);

        if (hasConflictingOrderBy)
        {
            return CorrelatedScalarRowLimitRewrite.Unfilterable;
        }

        // TOP 0 returns no rows, so the scalar subquery yields NULL; whether that NULL can be
        // typed decides the category.
        if (rowCount == 0)
        {
            return ClassifyEmptyResult(projection, orderBy, context, out emptyResultType);
        }

        // An aggregate without GROUP BY returns exactly one row, so any TOP of 1 or more changes
        // nothing. ORDER BY or GROUP BY makes the kept row depend on TOP.
        if (isAggregateProjection)
        {
            if (orderBy is null && body.GroupByClause is null)
            {
                return CorrelatedScalarRowLimitRewrite.AggregateCallRowRedundant;
            }
            return CorrelatedScalarRowLimitRewrite.Unfilterable;
        }

        // Non-aggregate projections are handled only for TOP 1; TOP 2 returns Unfilterable.
        if (rowCount != 1)
        {
            return CorrelatedScalarRowLimitRewrite.Unfilterable;
        }

        // TOP 1 without ORDER BY keeps whichever row comes first.
        return orderBy is null
            ? CorrelatedScalarRowLimitRewrite.ProjectionExpressionArbitraryRow
            : ClassifyOrderedSingleRow(projection, orderBy, context);
    }

    /// <summary>
    /// Handles subqueries with no TOP. Inside a join's ON condition the result is
    /// ExactScalarAggregate before grouping is looked at. Otherwise GROUP BY is accepted only in
    /// the single-correlated-group shape.
    /// </summary>
    private static CorrelatedScalarRowLimitRewrite ClassifyWithoutTop(
        SqlSelect node,
        SqlSelectBody body,
        SqlExpr projection,
        PreProcessContext context)
    {
        if (IsInJoinCondition(context))
        {
            return CorrelatedScalarRowLimitRewrite.ExactScalarAggregate;
        }

        if (IsSingleCorrelatedGroup(node, body, projection, context))
        {
            return CorrelatedScalarRowLimitRewrite.MultiRowCorrelatedReferenceUnawareAggregate;
        }

        return body.GroupByClause is null
            ? CorrelatedScalarRowLimitRewrite.ExactScalarAggregate
            : CorrelatedScalarRowLimitRewrite.Unfilterable;
    }

    /// <summary>
    /// Walks the parents in the order GetParents yields them and stops at the first SqlSelectBody,
    /// so only an ON found before that body counts.
    /// </summary>
    private static bool IsInJoinCondition(PreProcessContext context)
    {
        foreach (var parent in context.GetParents())
        {
            if (parent is SqlOnCondition)
            {
                return true;
            }

            if (parent is SqlSelectBody)
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Accepts GROUP BY only when every grouping column is a local column that WHERE equates to an
    /// outer column. Example: WHERE s.k = o.k GROUP BY s.k with projection MAX(s.v) passes; adding
    /// s.j to GROUP BY fails.
    /// </summary>
    private static bool IsSingleCorrelatedGroup(
        SqlSelect node,
        SqlSelectBody body,
        SqlExpr projection,
        PreProcessContext context)
    {
        var groupBy = body.GroupByClause;

        // Any HAVING, TOP, ORDER BY, row limit, grouping strategy, second column, empty grouping
        // list, missing WHERE or non-aggregate projection rejects the shape.
        if (groupBy is null
            || groupBy.Strategy.HasValue
            || groupBy.Columns.Count == 0
            || body.HavingClause is not null
            || body.StartOptions.Count != 0
            || body.Columns.Count != 1
            || body.OrderByClause is not null
            || node.OrderBy.HasValue
            || HasOtherRowLimitingClause(node, body)
            || body.WhereClause is not { } whereClause
            || !IsAggregateCall(projection, context))
        {
            return false;
        }

        var correlationColumns = new HashSet<string>(ColumnNameComparer);
        // Only top-level AND conjuncts are scanned, so an equality inside an OR adds no
        // correlation column.
        foreach (var condition in GetConjuncts(whereClause.Condition))
        {
            // Aliased equalities are skipped. Both orientations are checked, so s.k = o.k and o.k
            // = s.k each add s's column.
            if (condition is not SqlEql { Alias: { HasValue: false } } equality)
            {
                continue;
            }

            if (IsOuterColumn(equality.Right, context) && GetLocalColumnName(equality.Left, context) is { } leftColumn)
            {
                correlationColumns.Add(leftColumn);
            }

            if (IsOuterColumn(equality.Left, context) && GetLocalColumnName(equality.Right, context) is { } rightColumn)
            {
                correlationColumns.Add(rightColumn);
            }
        }

        // Each grouping element must be a plain expression naming a collected correlation column;
        // with no correlation columns, any grouping column fails.
        foreach (var groupingElement in groupBy.Columns)
        {
            if (groupingElement is not SqlGroupingExpr { Expr: var expression }
                || GetLocalColumnName(expression, context) is not { } columnName
                || !correlationColumns.Contains(columnName))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The outermost call must itself be in the aggregate inventory, and the whole expression must
    /// also pass IsAggregateExpression.
    /// </summary>
    private static bool IsAggregateCall(SqlExpr expression, PreProcessContext context)
        => expression is SqlFunctionExpr function
           && context.AggregateFunctionsInventory.Contains(function.GetFunctionName())
           && IsAggregateExpression(expression, context);

    /// <summary>
    /// Scans the expression and all its descendants. A subquery or a windowed composite function
    /// rejects it. Every column reference must fall inside an aggregate's arguments or inside a
    /// function name; COALESCE(MAX(t.a), t.b) fails on t.b.
    /// </summary>
    private static bool IsAggregateExpression(SqlExpr expression, PreProcessContext context)
    {
        List<Compound> nodes = [expression, .. expression.DescendentCompounds()];
        var readThroughAggregate = new HashSet<Compound>();
        var aggregatesRead = false;

        foreach (var current in nodes)
        {
            SqlFunctionExpr? function;

            switch (current)
            {
                case SqlSubQuery:
                    return false;
                case SqlCompositeFunction composite
                    when composite.GetFirstPostFunctionOfType<ISqlOverWindowClause>() is null:
                    function = composite;
                    break;
                case SqlCompositeFunction:
                    return false;
                case SqlFunctionExpr ordinaryFunction:
                    function = ordinaryFunction;
                    break;
                default:
                    continue;
            }

            // Parts of a function's name are marked so a qualified function name is not counted as
            // a loose column reference.
            readThroughAggregate.Add(function.Name);
            readThroughAggregate.UnionWith(function.Name.DescendentCompounds());

            if (context.AggregateFunctionsInventory.Contains(function.GetFunctionName()))
            {
                aggregatesRead = true;
                // Everything beneath an aggregate call counts as read through that aggregate.
                readThroughAggregate.UnionWith(function.DescendentCompounds());
            }
        }

        return aggregatesRead
               && !nodes.Any(current => current is SqlExprName && !readThroughAggregate.Contains(current));
    }

    /// <summary>
    /// Flattens nested ANDs and single-item parentheses into conjuncts; any other expression,
    /// including an OR, is yielded whole.
    /// </summary>
    private static IEnumerable<SqlExpr> GetConjuncts(SqlExpr condition)
    {
        var pending = new Stack<SqlExpr>();
        pending.Push(condition);

        while (pending.Count > 0)
        {
            var current = pending.Pop();

            if (current is SqlAnd conjunction)
            {
                // Right is pushed before Left so that Left is popped first and conjuncts come out
                // in source order.
                pending.Push(conjunction.Right);
                pending.Push(conjunction.Left);
                continue;
            }

            if (current is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            {
                pending.Push(parenthesized.Expr.First);
                continue;
            }

            yield return current;
        }
    }

    /// <summary>
    /// Returns the column name without its table part for a qualified name whose first part is a
    /// subquery table; unqualified names give null.
    /// </summary>
    private static string? GetLocalColumnName(SqlExpr expression, PreProcessContext context)
    {
        if (expression is not SqlExprName { Names: { } names } name
            || names.Count() < 2
            || !context.SubqueryTableNames.Contains(names.First()))
        {
            return null;
        }

        return name.GetName(NameFormat.WithoutTableName);
    }

    /// <summary>
    /// A qualified name whose table appears in both the subquery and outer sets counts as local,
    /// not outer.
    /// </summary>
    private static bool IsOuterColumn(SqlExpr expression, PreProcessContext context)
    {
        if (expression is not SqlExprName { Names: { } names } || names.Count() < 2)
        {
            return false;
        }

        var tableName = names.First();
        return !context.SubqueryTableNames.Contains(tableName)
               && context.OuterQueryTableNames.Contains(tableName);
    }

    /// <summary>
    /// TOP 0 with an ORDER BY, or with a projection type that cannot be resolved or mapped to a
    /// cast type, is Unfilterable.
    /// </summary>
    private static CorrelatedScalarRowLimitRewrite ClassifyEmptyResult(
        SqlExpr projection,
        SqlOrderBy? orderBy,
        PreProcessContext context,
        out SqlTypeAlias emptyResultType)
    {
        emptyResultType = SqlTypeAlias.Unknown;

        return orderBy is not null || ResolveProjectionType(projection, context) is not { } projectionType
                                   || !TryGetNullCastType(projectionType, context, out emptyResultType)
            ? CorrelatedScalarRowLimitRewrite.Unfilterable
            : CorrelatedScalarRowLimitRewrite.EmptyResultRowRedundant;
    }

    private static CorrelatedScalarRowLimitRewrite ClassifyOrderedSingleRow(
        SqlExpr projection,
        SqlOrderBy orderBy,
        PreProcessContext context)
    {
        // Requires a single ORDER BY item with no NULLS FIRST/LAST and at most a plain ASC/DESC
        // direction; both the projection and the sort key must be bare names.
        if (orderBy.Columns.Count != 1
            || orderBy.Columns.First is not SqlOrderDirection
            {
                NullsDirec.HasValue: false,
                Direc: { HasValue: false } or { Value: SqlAscDescDirection }
            } orderDirection
            || projection is not SqlExprName projectedColumn
            || orderDirection.Expr is not SqlExprName orderColumn)
        {
            return CorrelatedScalarRowLimitRewrite.Unfilterable;
        }

        var descending = IsDescending(orderDirection);

        // Names are compared without the table part and ignoring case, so t.a projected and
        // ordered by A match.
        if (!string.Equals(
                projectedColumn.GetName(NameFormat.WithoutTableName),
                orderColumn.GetName(NameFormat.WithoutTableName),
                StringComparison.OrdinalIgnoreCase))
        {
            return CorrelatedScalarRowLimitRewrite.Unfilterable;
        }

        // Only numeric and datetime projections qualify; other types return Unfilterable.
        if (ResolveProjectionType(projection, context) is not { } projectionType
            || !OrdersIdenticallyOnBothEngines(projectionType, context))
        {
            return CorrelatedScalarRowLimitRewrite.Unfilterable;
        }

        return descending
            ? CorrelatedScalarRowLimitRewrite.OrderedSingleRowDescendingClosure
            : CorrelatedScalarRowLimitRewrite.OrderedSingleRowClosure;
    }

    private static bool HasOtherRowLimitingClause(SqlSelect node, SqlSelectBody body)
        => node.ResultOffset.HasValue
           || node.FetchFirstClause.HasValue
           || body.LimitClause is not null
           || body.FecthFirstClause is not null
           || body.ResultOffsetClause is not null;

    private static SqlOrderBy? GetSingleOrderBy(SqlSelect node, SqlSelectBody body, out bool hasConflictingOrderBy)
    {
        // Both locations holding an ORDER BY is the conflicting case; otherwise the node's ORDER
        // BY wins over the body's.
        hasConflictingOrderBy = node.OrderBy.HasValue && body.OrderByClause is not null;

        return hasConflictingOrderBy
            ? null
            : node.OrderBy.HasValue
                ? node.OrderBy.Value
                : body.OrderByClause;
    }

    /// <summary>
    /// Accepts only an unsigned numeric literal after UnwrapCount. TOP 1 gives 1; a signed literal
    /// such as -1, a variable, or text that does not parse as a long returns false.
    /// </summary>
    private static bool TryGetLiteralRowCount(TSqlTopClause top, out long rowCount)
    {
        rowCount = 0;

        if (TSqlTopRewriteUtils.UnwrapCount(top.Expression) is not SqlSignedNumericLiteral
            {
                Sign.HasValue: false,
                Literal.Text: var literalText
            }
            || !long.TryParse(literalText, out rowCount))
        {
            return false;
        }

        return rowCount >= 0;
    }

    /// <summary>
    /// Resolves the type through the type solver, looking symbols up with the context's resolver;
    /// gives null when the type is unknown.
    /// </summary>
    private static SqlType? ResolveProjectionType(SqlExpr projection, PreProcessContext context)
    {
        var symbolType = context.TypeSolver.GetType(projection, key => context.SymbolResolver.GetSymbol(key));

        return symbolType is null ? null : symbolType.Value;
    }

    private static bool OrdersIdenticallyOnBothEngines(SqlType type, PreProcessContext context)
    {
        var typeSolver = context.TypeSolver;

        return typeSolver.IsNumericType(type) || typeSolver.IsDatetimeType(type);
    }

    /// <summary>
    /// Approximate numerics are checked before the general numeric test, so FLOAT wins over
    /// NUMERIC. Date maps to DATE, Datetime and DateTime2 to TIMESTAMP_NTZ, and other datetime
    /// types to TIMESTAMP. Any other type returns false.
    /// </summary>
    private static bool TryGetNullCastType(SqlType type, PreProcessContext context, out SqlTypeAlias typeAlias)
    {
        typeAlias = SqlTypeAlias.Unknown;
        var typeSolver = context.TypeSolver;

        if (typeSolver.IsAproxNumberType(type))
        {
            typeAlias = SqlTypeAlias.FLOAT;
            return true;
        }

        if (typeSolver.IsNumericType(type))
        {
            typeAlias = SqlTypeAlias.NUMERIC;
            return true;
        }

        if (typeSolver.IsStringAlikeType(type))
        {
            typeAlias = SqlTypeAlias.Varchar;
            return true;
        }

        if (!typeSolver.IsDatetimeType(type))
        {
            return false;
        }

        typeAlias = type switch
        {
            SqlType.Date => SqlTypeAlias.DATE,
            SqlType.Datetime or SqlType.DateTime2 => SqlTypeAlias.TIMESTAMP_NTZ,
            _ => SqlTypeAlias.TIMESTAMP
        };

        return true;
    }
}
