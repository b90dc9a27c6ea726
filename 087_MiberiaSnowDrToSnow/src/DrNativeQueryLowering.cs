using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Lowers Druid-parser <c>dr.*</c> metadata constructs into native Snowflake AnsiSql constructs:
/// Druid intervals become a direct <c>__time</c> filter predicate, Druid order-by columns become
/// an ordering over their dimension, and Druid filter trees lower into ordinary AnsiSql
/// expressions.
/// </summary>
internal static class DrNativeQueryLowering
{
    /// <summary>
    /// The Druid time column a query's intervals are applied to.
    /// </summary>
    public const string TimeColumn = "__time";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Builds the direct Snowflake filter for Druid intervals and an optional filter. Boundaries
    /// become <c>__time</c> comparisons: intervals are half-open
    /// (<c>__time &gt;= start AND __time &lt; end</c>); multiple intervals are parenthesized and
    /// combined with OR. Returns null when there are neither intervals nor a filter.
    /// </summary>
    public static SqlExpr BuildWhere(
        Sequence<DrInterval> intervals,
        Option<DrFilter> filter,
        Func<SqlExpr, SqlExpr> remapColumn = null,
        Func<SqlExpr> timeReference = null)
    {
        // The time reference supplied by the caller, or the (optionally remapped) __time column.
        SqlExpr TimeRef()
        {
            // The caller's time reference wins; otherwise __time is passed through remapColumn, so
            // a renamed or reserved time column is handled in the same way as any other dimension.
            return timeReference != null ? timeReference() : remapColumn != null ? remapColumn(Sql.SingleNameExpr(TimeColumn)) : Sql.SingleNameExpr(TimeColumn);
        }
        var predicates = new List<SqlExpr>();
        var intervalPredicates = new List<SqlExpr>();
        foreach (var interval in intervals)
        {
            // Each interval gives a half-open range: one from 2020-01-01 to 2020-01-02 keeps rows
            // at midnight on the first day and drops the row at the end boundary.
            intervalPredicates.Add(Sql.And(Sql.GtEq(TimeRef(), interval.Start), Sql.Lt(TimeRef(), interval.End)));
        }
        if (intervalPredicates.Count > 0)
        {
            // With several intervals each AND pair is wrapped before the ORs are joined, so the
            // output reads (a AND b) OR (c AND d) and does not rest on operator precedence.
            if (intervalPredicates.Count > 1)
            {
                for (int ii = 0; ii < intervalPredicates.Count; ii++)
                {
                    intervalPredicates[ii] = Sql.ParenthesizedExpr(new List<SqlExpr>
              {
                  intervalPredicates[ii]
              });
                }
            }
            // The OR of intervals is grouped as a whole, so ANDing it with the filter gives (i1 OR
            // i2) AND filter and not i1 OR (i2 AND filter).
            predicates.Add(GroupIfMulti(intervalPredicates, or: true));
        }
        if (filter.HasValue)
        {
            predicates.Add(LowerFilter(filter.Value, remapColumn));
        }
        if (predicates.Count == 0)
        {
            // Null here means no WHERE clause, so callers must leave WHERE out and not emit an
            // empty one.
            return null;
        }
        return Fold(predicates, or: false);
    }

    /// <summary>
    /// Builds the <c>ORDER BY</c> for the Druid order-by columns, optionally remapping each
    /// dimension. Returns null when there are no columns.
    /// </summary>
    public static SqlOrderBy BuildOrderBy(Sequence<DrOrderByColumn> columns, Func<SqlExpr, SqlExpr> remapColumn = null)
    {
        var items = new List<SqlOrderByValue>();
        foreach (var column in columns)
        {
            var direction = Sql.AscDescDirection(Sql.DirectionKeyword(column is DrOrderByDesc ? Direction.Desc : Direction.Asc));
            var dimension = remapColumn != null ? remapColumn(column.Dimension) : column.Dimension;
            items.Add(Sql.OrderDirection(dimension, direction));
        }
        // A null comma and false are passed to Sequence.Create, the same arguments for any number
        // of items.
        return items.Count == 0 ? null : Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(items, null, false));
    }

    /// <summary>
    /// Unwraps a dr.* operand expression that is expected to be a plain identifier.
    /// </summary>
    public static SqlName ToName(SqlExpr expr)
    {
        if (expr is SqlSingleNameExpr name)
        {
            return Sql.SimpleName(name.Name);
        }
        throw new InvalidOperationException(
            $"Expected a simple-name expression but found '{expr?.GetType().Name}'.");
    }

    /// <summary>
    /// Native lowering of a <c>dr.*</c> <c>contains</c> filter to Snowflake's
    /// <c>CONTAINS(str, substr)</c>.
    /// </summary>
    public static SqlExpr ContainsPredicate(DrContainsFilter filter, SqlExpr dimension)
    {
        return DrFunctionCallBuilder.Call("CONTAINS", Sql.Argument(dimension), Sql.Argument(filter.Value));
    }

    /// <summary>
    /// Native lowering of a <c>dr.*</c> <c>insensitiveContains</c> filter to Snowflake's
    /// <c>ILIKE</c> with the filter's pattern and escape.
    /// </summary>
    public static SqlExpr InsensitiveContainsPredicate(DrInsensitiveContainsFilter filter, SqlExpr dimension)
    {
        return Sql.ILikeExpression(dimension, filter.Pattern, null, null, Sql.EscapeSpecifier(filter.Escape));
    }

    /// <summary>
    /// Native lowering of a <c>dr.*</c> <c>regex</c> filter to Snowflake's
    /// <c>REGEXP_INSTR(str, pattern) &gt; 0</c> match predicate.
    /// </summary>
    public static SqlExpr RegexPredicate(DrRegexFilter filter, SqlExpr dimension)
    {
        SqlExpr matchPosition = DrFunctionCallBuilder.Call("REGEXP_INSTR", Sql.Argument(dimension), Sql.Argument(filter.Pattern));
        // REGEXP_INSTR returns 0 when there is no match and the 1-based position of the first
        // match otherwise, so > 0 is true exactly when the pattern matches.
        return Sql.Gt(matchPosition, Sql.SignedNumericLiteral(0));
    }

    /// <summary>
    /// Lowers a <c>dr.*</c> <c>like</c> filter directly into a native SQL LIKE expression
    /// (with optional <c>ESCAPE</c>).
    /// </summary>
    public static SqlExpr LowerLike(DrLikeFilter like, SqlExpr dimension)
    {
        if (!like.Escape.HasValue)
        {
            return Sql.LikeExpression(dimension, like.Pattern, null, null);
        }
        return Sql.LikeExpression(dimension, like.Pattern, null, Sql.EscapeSpecifier(like.Escape.Value));
    }

    private static SqlExpr LowerFilter(DrFilter filter, Func<SqlExpr, SqlExpr> remapColumn)
    {
        // `remapColumn` rewrites dimension references; null leaves them as they are.
        SqlExpr Dim(SqlExpr expr)
        {
            return remapColumn != null ? remapColumn(expr) : expr;
        }
        switch (filter)
        {
            case DrSelectorFilter selector:
                return Sql.Eql(Dim(selector.Dimension), selector.Value);
            case DrInFilter membership:
                // The IN list reuses the filter's value expressions as they are; only the
                // dimension goes through remapColumn.
                return Sql.InPredicate(Dim(membership.Dimension), Sql.ParenthesizedExpr(membership.Values));
            case DrLikeFilter like:
                return LowerLike(like, Dim(like.Dimension));
            case DrAndFilter and:
                return GroupIfMulti(LowerChildren(and.Fields, remapColumn), or: false);
            case DrOrFilter or:
                return GroupIfMulti(LowerChildren(or.Fields, remapColumn), or: true);
            case DrNotFilter not:
                // The inner filter is not wrapped here; when it is an AND/OR of more than one
                // child, GroupIfMulti has already wrapped it, so NOT covers the whole group.
                return Sql.Not(LowerFilter(not.Field, remapColumn));
            case DrContainsFilter contains:
                return ContainsPredicate(contains, Dim(contains.Dimension));
            case DrInsensitiveContainsFilter insensitiveContains:
                return InsensitiveContainsPredicate(insensitiveContains, Dim(insensitiveContains.Dimension));
            case DrRegexFilter regex:
                return RegexPredicate(regex, Dim(regex.Dimension));
            case DrGreaterThanFilter greaterThan:
                return Sql.Gt(Dim(greaterThan.Aggregation), greaterThan.Value);
            case DrLessThanFilter lessThan:
                return Sql.Lt(Dim(lessThan.Aggregation), lessThan.Value);
            default:
                // Filters without a native lowering are treated as always true.
                return Sql.Eql(Sql.LiteralExpr("1"), Sql.LiteralExpr("1"));
        }
    }

    private static List<SqlExpr> LowerChildren(Sequence<DrFilter> fields, Func<SqlExpr, SqlExpr> remapColumn)
    {
        var result = new List<SqlExpr>();
        foreach (var field in fields)
        {
            result.Add(LowerFilter(field, remapColumn));
        }
        return result;
    }

    private static SqlExpr Fold(List<SqlExpr> predicates, bool or)
    {
        if (predicates.Count == 0)
        {
            // Empty OR is always false, empty AND is always true.
            return or ? Sql.Eql(Sql.LiteralExpr("1"), Sql.LiteralExpr("0")) : Sql.Eql(Sql.LiteralExpr("1"), Sql.LiteralExpr("1"));
        }
        if (predicates.Count == 1)
        {
            return predicates[0];
        }
        // Aggregate folds from the left: [a, b, c] becomes (a AND b) AND c, built as nested binary
        // nodes.
        return predicates.Aggregate((left, right) => or ? Sql.Or(left, right) : Sql.And(left, right));
    }

    private static SqlExpr GroupIfMulti(List<SqlExpr> predicates, bool or)
    {
        SqlExpr combined = Fold(predicates, or);
        // One or no predicate is never wrapped, which avoids extra parentheses around simple
        // comparisons.
        if (predicates.Count <= 1)
        {
            return combined;
        }
        return Sql.ParenthesizedExpr(new List<SqlExpr>
        {
            combined
        });
    }
}
