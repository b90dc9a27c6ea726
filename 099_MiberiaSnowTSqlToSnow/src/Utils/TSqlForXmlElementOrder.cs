using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// An <c>ORDER BY</c> that can be stated on the read's source rows, and the same order
/// with the null placement T-SQL uses written out.
/// </summary>
public static class TSqlForXmlElementOrder
{
    private const string DescendingKeyword = "DESC";

    private static SqlEmit Sql
        => SqlEmit.Instance;

    /// <summary>Whether the order can be stated: every item is an order direction whose
    /// direction, when written, is <c>ASC</c> or <c>DESC</c>.</summary>
    public static bool CanBeStated(SqlOrderBy? orderBy)
        => orderBy is null || orderBy.Columns.All(item => item is SqlOrderDirection
                                                          {
                                                              // An item with no written direction, or with ASC or
                                                              // DESC, can be stated; any other direction kind
                                                              // declines.
                                                              Direc: { HasValue: false } or
                                                              { Value: SqlAscDescDirection }
                                                          });

    /// <summary>The order with every item's null placement written out.</summary>
    public static SqlOrderBy AsSourceOrders(SqlOrderBy orderBy)
    {
        var items = new List<SqlOrderByValue>();
        foreach (var item in orderBy.Columns)
        {
            items.Add(AsSourceOrders(item));
        }

        return Sql.OrderBy(items);
    }

    /// <summary>An ascending order on <paramref name="alias"/> with nulls first.</summary>
    public static SqlOrderByValue AscendingAsStated(SqlExpr alias)
        => Sql.OrderDirection(alias, null, NullsGoWhere(first: true));

    /// <summary>The item with T-SQL's null placement written out: nulls first when
    /// ascending, last when descending. A nulls placement already written is kept.</summary>
    private static SqlOrderByValue AsSourceOrders(SqlOrderByValue item)
    {
        // Items that are not plain directions, and items with a nulls placement already written,
        // are kept as they are.
        if (item is not SqlOrderDirection { NullsDirec.HasValue: false } ordered)
        {
            return item;
        }

        SqlDirection? direction = null;
        if (ordered.Direc.HasValue)
        {
            direction = ordered.Direc.Value;
        }

        // When no direction is written the order is ascending, so nulls go first.
        var descending = direction is SqlAscDescDirection ascDesc
                           && string.Equals(ascDesc.Direction.Text, DescendingKeyword,
                               StringComparison.OrdinalIgnoreCase);
        // T-SQL sorts nulls lowest, so ASC places nulls first and DESC places them last.
        return Sql.OrderDirection(ordered.Expr, direction, NullsGoWhere(!descending));
    }

    /// <summary>A nulls placement, first or last.</summary>
    private static SqlNullsFirstLast NullsGoWhere(bool first)
        => Sql.NullsFirstLast(first ? NullDirection.First : NullDirection.Last);
}
