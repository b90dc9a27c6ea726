using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Sql = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Places an explicit `NULLS FIRST` on ORDER BY keys that have neither a direction
/// nor a NULLS clause.
/// </summary>
public static class TdOrderByNullPlacer
{
    /// <summary>
    /// True when there is no order by, or when every key is an order direction without a
    /// direction or with an ASC/DESC direction.
    /// </summary>
    public static bool CanPlace(SqlOrderBy orderBy)
    {
        // A null order by counts as placeable.
        return orderBy is null || orderBy.Columns.All(IsPlaceableKey);
    }

    /// <summary>
    /// Rebuilds the order by with the keys lacking both direction and NULLS clause rewritten
    /// as explicit NULLS FIRST. Returns false when <see cref="CanPlace"/> is false. When there
    /// is no order by or no key needs a change, returns true and leaves the result null.
    /// </summary>
    public static bool TryPlace(
        SqlOrderBy orderBy,
        ICopyTrackerTokenSource trackerTokenSource,
        out SqlOrderBy placed)
    {
        // The result stays null unless a key actually changes, so callers must treat null as keep
        // the original.
        placed = null;
        if (orderBy is null) return true;
        if (!CanPlace(orderBy)) return false;

        var changed = false;
        var orderedItems = new System.Collections.Generic.List<SqlOrderByValue>();
        // The cast is safe here because CanPlace has already required every key to be an order
        // direction.
        foreach (var column in orderBy.Columns.Cast<SqlOrderDirection>())
        {
            if (column.NullsDirec.HasValue || column.Direc.HasValue)
            {
                orderedItems.Add(column);
            }
            else
            {
                changed = true;
                // A key with no direction and no NULLS clause becomes ascending-by-default with
                // NULLS FIRST.
                orderedItems.Add(Sql.OrderDirection(column.Expr, null, Sql.NullsFirstLast(NullDirection.First)));
            }
        }

        if (changed)
        {
            // Only copied when something changed, keeping untouched order bys as the same node.
            placed = orderBy.Copy(
                Sequence.Create<SqlOrderByValue, SqlComma>(orderedItems),
                trackerTokenSource);
        }

        return true;
    }

    /// <summary>
    /// An order direction without a direction, or one whose direction is ASC/DESC.
    /// </summary>
    private static bool IsPlaceableKey(SqlOrderByValue column)
    {
        return column is SqlOrderDirection orderDirection
               && (!orderDirection.Direc.HasValue || orderDirection.Direc.Value is SqlAscDescDirection);
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
