/*
 * Reads the row limit of an APPLY subquery into an offset/fetch pair. It accepts either a plain
 * TOP or an OFFSET/FETCH attached to the T-SQL ORDER BY, but not both at once. It rejects TOP with
 * PERCENT or WITH TIES, any select-level limit, and FETCH without ONLY or with a percentage. A
 * query with no limit at all also returns false.
 */
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Offset is null when the limit came from TOP; in the ORDER BY form, an OFFSET without a FETCH
/// leaves Fetch null.
/// </summary>
internal readonly struct ApplyRowLimit
{
    public ApplyRowLimit(SqlExpr offset, SqlExpr fetch)
    {
        Offset = offset;
        Fetch = fetch;
    }

    public SqlExpr Offset { get; }

    public SqlExpr Fetch { get; }
}

/// <summary>
/// Extracts deterministic FETCH meanings and rejects dialect-specific variants
/// such as PERCENT and WITH TIES.
/// </summary>
internal static class ApplyRowLimitExtractor
{
    public static bool TryExtract(SqlSelect select, SqlSelectBody body, out ApplyRowLimit rowLimit)
    {
        rowLimit = default;

        var topClause = body.StartOptions.OfType<TSqlTopClause>().FirstOrDefault();
        var hasTop = topClause is not null;
        if (hasTop && (topClause.Percent.HasValue || topClause.WithTies.HasValue))
            return false;

        if (HasUnsupportedSelectLevelRowLimit(select, body))
            return false;

        var hasOffsetFetch = TryReadOffsetFetch(
            body,
            out var offsetExpression,
            out var fetchExpression);

        // When both forms are present, the query is refused rather than having the two limits
        // merged.
        if (hasTop && hasOffsetFetch)
            return false;

        if (hasTop)
        {
            rowLimit = new ApplyRowLimit(null, topClause.Expression);
            return true;
        }

        // A subquery with no row limit is not a candidate for this rewrite.
        if (!hasOffsetFetch)
            return false;

        rowLimit = new ApplyRowLimit(offsetExpression, fetchExpression);
        return true;
    }

    /// <summary>
    /// Row limits placed outside the T-SQL ORDER BY clause are not supported.
    /// </summary>
    private static bool HasUnsupportedSelectLevelRowLimit(SqlSelect select, SqlSelectBody body)
    {
        return body.LimitClause != null
            || body.FecthFirstClause != null
            || body.ResultOffsetClause != null
            || select.ResultOffset.HasValue
            || select.FetchFirstClause.HasValue;
    }

    private static bool TryReadOffsetFetch(
        SqlSelectBody body,
        out SqlExpr offsetExpression,
        out SqlExpr fetchExpression)
    {
        offsetExpression = null;
        fetchExpression = null;

        if (body.OrderByClause is not TSqlOrderBy { } orderBy)
            return false;

        if (orderBy.ResultOffset.HasValue)
            offsetExpression = orderBy.ResultOffset.Value.OffsetRowCount;

        if (orderBy.Fetch.HasValue)
        {
            var fetchFirst = orderBy.Fetch.Value;
            if (!fetchFirst.Only.HasValue1 || !fetchFirst.Quantity.HasValue ||
                fetchFirst.Quantity.Value.Percent.HasValue)
            {
                // The offset is cleared on rejection so that a partly read value does not leave
                // through the out parameter.
                offsetExpression = null;
                return false;
            }

            fetchExpression = fetchFirst.Quantity.Value.RowCount;
        }

        // For example, OFFSET 5 ROWS alone yields (5, null) and true, while an ORDER BY with
        // neither clause returns false.
        return offsetExpression is not null || fetchExpression is not null;
    }
}
