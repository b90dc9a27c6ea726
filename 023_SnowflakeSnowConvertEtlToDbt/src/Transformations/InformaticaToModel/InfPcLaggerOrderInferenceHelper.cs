/*
 * Infers the final row order of a parsed SQL query from its outermost ORDER BY, as a list of
 * OrderSpecifier values. Both public methods find that clause through FindOutermostQuery, which
 * takes the first CTE or set-query node reached from the root and replaces a CTE with its
 * Statement. ExtractTopLevelOrderBy keeps the last name part of each key.
 * BindTopLevelOrderByToPorts matches each key to a select-list column and the port at the same
 * position. Either method returns an empty list rather than a partial one when any key cannot be
 * handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

public static class InfPcLaggerOrderInferenceHelper
{
    public static IReadOnlyList<OrderSpecifier> ExtractTopLevelOrderBy(AstSource parsed)
    {
        var orderBy = FindOutermostOrderBy(parsed?.Root);
        if (orderBy is null)
        {
            return Array.Empty<OrderSpecifier>();
        }

        var specifiers = new List<OrderSpecifier>(orderBy.Columns.Count);
        foreach (var item in orderBy.Columns)
        {
            var specifier = MapOrderItem(item);
            if (specifier is null)
            {
                // A single unusable key discards the whole order instead of returning a shortened
                // key list.
                return Array.Empty<OrderSpecifier>();
            }

            specifiers.Add(specifier);
        }

        return specifiers;
    }

    public static IReadOnlyList<OrderSpecifier> BindTopLevelOrderByToPorts(
        AstSource parsed,
        IReadOnlyList<string> portNames)
    {
        var orderBy = FindOutermostOrderBy(parsed?.Root);
        if (orderBy is null) return Array.Empty<OrderSpecifier>();

        if (FindOutermostQuery(parsed?.Root) is not SqlSelect select ||
            select.SelectBody is not { } selectBody) return Array.Empty<OrderSpecifier>();

        var projections = selectBody.Columns.ToList();
        var bound = new List<OrderSpecifier>(orderBy.Columns.Count);

        foreach (var item in orderBy.Columns)
        {
            // Only bare column references qualify; keys that are expressions are rejected.
            if (item is not SqlOrderDirection direction || direction.Expr is not SqlExprName name)
                return Array.Empty<OrderSpecifier>();

            var keyNames = name.Names.ToList();
            // A one-part key matches by output name, so ORDER BY x finds "a AS x". A qualified key
            // such as t.a matches only a projection written exactly as t.a.
            var positions = Enumerable
                .Range(0, projections.Count)
                .Where(position => keyNames is [var key]
                    ? string.Equals(GetOutputName(projections[position])!, key, StringComparison.OrdinalIgnoreCase)
                    : projections[position] is SqlExprName projectionName
                      && projectionName.Names.SequenceEqual(keyNames, StringComparer.OrdinalIgnoreCase))
                .ToList();

            // Exactly one column must match, and the port at that position must have the same
            // name. For example, with SELECT a AS x, b, ORDER BY x DESC and ports [X, B], the
            // result is (X, Descending); with ports [B, X], the result is empty.
            if (positions is not [var ordinal] || ordinal >= portNames.Count
                || !string.Equals(GetOutputName(projections[ordinal])!, portNames[ordinal], StringComparison.OrdinalIgnoreCase))
            {
                return Array.Empty<OrderSpecifier>();
            }

            bound.Add(new OrderSpecifier(portNames[ordinal], GetOrderDirection(direction)));
        }

        return bound;
    }

    private static SqlOrderBy FindOutermostOrderBy(ICompound root)
    {
        var query = FindOutermostQuery(root);
        // A plain select prefers the ORDER BY in its select body and falls back to one held at
        // set-query level.
        return query switch
        {
            SqlSelect select => select.SelectBody?.OrderByClause ?? GetSetQueryOrderBy(select),
            SqlSetQuery set => GetSetQueryOrderBy(set),
            _ => null,
        };
    }

    private static ICompound FindOutermostQuery(ICompound root)
    {
        if (root is null)
        {
            return null;
        }

        var compound = EnumerateSelfThenDescendants(root)
            .FirstOrDefault(candidate => candidate is SqlWithCte or SqlSetQuery);
        return compound is SqlWithCte cte ? cte.Statement : compound;
    }

    private static SqlOrderBy GetSetQueryOrderBy(SqlSetQuery setQuery)
    {
        return setQuery.OrderBy is { HasValue: true } option ? option.Value : null;
    }

    private static IEnumerable<ICompound> EnumerateSelfThenDescendants(ICompound root)
    {
        yield return root;

        foreach (var descendant in root.DescendentCompounds())
        {
            yield return descendant;
        }
    }

    private static OrderSpecifier MapOrderItem(SqlOrderByValue item)
    {
        if (item is not SqlOrderDirection direction || direction.Expr is not SqlExprName name)
        {
            return null;
        }

        // Qualified names keep only their last part, so t.a becomes a; an empty last part rejects
        // the key.
        var columnName = name.Names.LastOrDefault();
        return string.IsNullOrEmpty(columnName)
            ? null
            : new OrderSpecifier(columnName, GetOrderDirection(direction));
    }

    /// <summary>
    /// Expressions that are neither aliased nor plain names yield null and so match no key.
    /// </summary>
    private static string GetOutputName(SqlExpr column)
    {
        return column switch
        {
            SqlExprAlias alias => alias.GetAliasName(),
            SqlExprName name => name.Names.LastOrDefault(),
            _ => null,
        };
    }

    /// <summary>
    /// A key without an explicit direction yields null rather than Ascending, and any written
    /// direction other than DESC counts as Ascending.
    /// </summary>
    private static OrderDirection? GetOrderDirection(SqlOrderDirection direction)
    {
        return direction.Direc is { HasValue: true } option && option.Value is SqlAscDescDirection atom
            ? string.Equals(atom.Direction.Text, "DESC", StringComparison.OrdinalIgnoreCase)
                ? OrderDirection.Descending
                : OrderDirection.Ascending
            : null;
    }
}
