/*
 * Computes a cursor query's output column names and decides whether its ORDER BY can be replayed
 * over those names alone or needs a private order column. GetProjectionNames feeds
 * TryGetReplayableOrder, and RequiresPrivateOrderColumn is true when an ORDER BY exists but cannot
 * be replayed. MaterializesPrivateOrderColumn combines that test with a check for static,
 * non-read-only cursors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// Describes the output shape of a cursor query: the names of its output
/// columns, whether its ORDER BY can be replayed over those columns, and
/// whether a private order column must be materialized to keep row order.
/// </summary>
public static class TSqlOutputCursorShape
{
    /// <summary>
    /// A column with neither an alias nor a single name yields an empty string, which later blocks
    /// replay.
    /// </summary>
    public static IReadOnlyList<string> GetProjectionNames(SqlSelect select) =>
        select.SelectBody.Columns.Select(GetOutputName).ToList();

    public static bool TryGetReplayableOrder(SqlSelect select,
        out IReadOnlyList<(string Column, bool Descending)> orderColumns)
    {
        orderColumns = [];
        if (select.SelectBody.OrderByClause is not { } orderBy) return false;

        var projection = GetProjectionNames(select);
        // Empty or case-insensitively duplicated output names would make a sort key ambiguous, so
        // projecting both "Id" and "id" refuses replay.
        if (projection.Any(string.IsNullOrEmpty) ||
            projection.Distinct(StringComparer.OrdinalIgnoreCase).Count() !=
            projection.Count)
        {
            return false;
        }

        List<(string Column, bool Descending)> columns = [];
        foreach (var order in orderBy.Columns)
        {
            // Each sort key must be a bare name matching an output column; an expression such as a
            // + b refuses replay.
            if (order is not SqlOrderDirection
                {
                    Expr: ISqlSingleNameExpr expression,
                    Direc: var direction,
                } ||
                expression.GetName(NameFormat.Complete) is not { } column ||
                !projection.Contains(column, StringComparer.OrdinalIgnoreCase))
            {
                return false;
            }

            var descending = false;
            // A missing direction counts as ascending; any direction form other than ASC or DESC
            // refuses replay.
            if (direction.HasValue)
            {
                if (direction.Value is not SqlAscDescDirection ascDesc)
                {
                    return false;
                }
                descending = string.Equals(ascDesc.Direction.Text, "DESC",
                    StringComparison.OrdinalIgnoreCase);
            }
            columns.Add((column, descending));
        }
        orderColumns = columns;
        // An ORDER BY with no columns also reports false.
        return columns.Count > 0;
    }

    public static bool RequiresPrivateOrderColumn(SqlSelect select) =>
        select.SelectBody.OrderByClause != null && !TryGetReplayableOrder(select, out _);

    public static bool PreservesUnspecifiedOrder(TSqlSetCursor cursor, bool procedureNameIsSimple)
    {
        // A READ_ONLY option anywhere in the list refuses, even if STATIC was already seen.
        if (!procedureNameIsSimple || cursor.UpdatabilityClause.HasValue ||
            cursor.CursorProperties is not TSqlCursorProperties properties)
        {
            return false;
        }

        var isStatic = false;
        foreach (var option in properties.CursorOptions)
        {
            if (option is TSqlCursorReadOnly) return false;
            if (option is TSqlCursorDynamism { Static.HasValue: true }) isStatic = true;
        }
        return isStatic;
    }

    public static bool MaterializesPrivateOrderColumn(SqlSelect select, TSqlSetCursor cursor,
        bool procedureNameIsSimple)
    {
        // Cursors with unsupported output-cursor clauses never get a private order column.
        if (TSqlCursorClauseSupport.HasUnsupportedOutputCursorClause(cursor.CursorProperties,
                cursor.UpdatabilityClause.Value))
        {
            return false;
        }
        return PreservesUnspecifiedOrder(cursor, procedureNameIsSimple) || RequiresPrivateOrderColumn(select);
    }

    private static string GetOutputName(SqlExpr column) => column switch
    {
        SqlExprAlias alias => alias.GetAliasName(),
        ISqlSingleNameExpr name => name.GetName(NameFormat.Complete),
        _ => string.Empty,
    };
}
