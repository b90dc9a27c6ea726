using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>Matches the empty-path aggregate <c>FOR XML PATH('')</c>, which concatenates
/// the read's values into one text, and reads the row order it states.</summary>
public static class TSqlForXmlEmptyPathAggregate
{
    private const string EmptyPath = "''";

    private const string TextNodeTest = "text()";

    private const string Wildcard = "*";

    /// <summary>Whether <paramref name="body"/> is the empty-path aggregate with no root
    /// element and a row order that can be read with
    /// <see cref="TryReadRowOrder"/>.</summary>
    public static bool IsOneRowAggregate(TSqlSelectBody body, Zenletia.Common.AST.IDecorable instance)
        => EmptyPath.Equals(TSqlDecorations.GetElementForXMLClause(body, instance), StringComparison.Ordinal)
           && string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLWithRootClause(body, instance))
           && TryReadRowOrder(body, out _);

    /// <summary>Whether <paramref name="body"/> is the empty-path aggregate with some
    /// column that is not written as plain text.</summary>
    public static bool WritesNamedColumns(TSqlSelectBody body, Zenletia.Common.AST.IDecorable instance)
        => EmptyPath.Equals(TSqlDecorations.GetElementForXMLClause(body, instance), StringComparison.Ordinal)
           && !body.Columns.All(IsWrittenAsText);

    /// <summary>Reads the read's own order, or confirms it states none. An order is kept
    /// only when it can be stated and every item orders by a source value rather than
    /// an output alias.</summary>
    public static bool TryReadRowOrder(TSqlSelectBody body, out SqlOrderBy? rowOrder)
    {
        rowOrder = null;
        // Offset and fetch would drop rows from the concatenation, so they decline.
        if (!IsEveryReadRowAggregated(body)
            || body.ResultOffsetClause != null
            || body.FecthFirstClause != null)
        {
            return false;
        }

        var orders = body.OrderByClause;
        if (orders is null)
        {
            return true;
        }

        // Offset and fetch written inside the T-SQL ORDER BY decline for the same reason.
        if (orders is TSqlOrderBy { ResultOffset.HasValue: true } or TSqlOrderBy { Fetch.HasValue: true })
        {
            return false;
        }

        // Only direction items are checked for alias use; CanBeStated has already required every
        // item to be one.
        if (!TSqlForXmlElementOrder.CanBeStated(orders)
            || !orders.Columns.OfType<SqlOrderDirection>().All(
                item => NamesSameValueInsideAggregate(item.Expr, body)))
        {
            return false;
        }

        rowOrder = orders;
        return true;
    }

    /// <summary>Whether the read states an order, a limit, an offset, a fetch or a
    /// <c>TOP</c>.</summary>
    public static bool StatesRowOrderOrLimit(TSqlSelectBody body)
        => body.OrderByClause != null
           || body.LimitClause != null
           || body.ResultOffsetClause != null
           || body.FecthFirstClause != null
           || body.StartOptions.OfType<TSqlTopClause>().Any();

    /// <summary>Whether every row of the read goes into the aggregate: a whole row set
    /// projection, or a <c>DISTINCT</c> read from a source with no order, grouping,
    /// having, into or limit.</summary>
    private static bool IsEveryReadRowAggregated(TSqlSelectBody body)
    {
        if (TSqlForXmlFlatVariantMatcher.IsWholeRowSetProjection(body))
        {
            return true;
        }

        // A DISTINCT read with an ORDER BY is not accepted here; only the whole row set projection
        // may carry one.
        return body.OrderByClause == null
               && body.StartOptions.Count == 1
               && body.StartOptions.First() is SqlSetQuantifierDistinct
               && body.FromClause != null
               && body.GroupByClause == null
               && body.HavingClause == null
               && body.IntoClause == null
               && body.LimitClause == null;
    }

    /// <summary>Whether a column is written alone as text: an alias of <c>text()</c> or a
    /// wildcard, or an unnamed computed expression.</summary>
    private static bool IsWrittenAsText(SqlExpr column)
    {
        if (column is SqlExprAliasBase alias)
        {
            var written = TSqlForXmlDocumentTextMatcher.WrittenName(alias.GetAliasName());
            // The match is ordinal, so a name such as TEXT() is not written as text.
            return TextNodeTest.Equals(written, StringComparison.Ordinal)
                   || Wildcard.Equals(written, StringComparison.Ordinal);
        }

        // An unaliased column that is computed has no name and is written as bare text; a plain
        // column name is not in this list.
        return column.GetExpr() is SqlBinaryOperation
                or TSqlBinaryOperation
                or SqlUnaryExpr
                or SqlFunctionExpr
                or SqlCast
                or SqlLiteralExpr
                or SqlCaseExpr
                or SqlExprCollate;
    }

    /// <summary>Whether an order item orders by the same value inside the aggregate: a
    /// literal declines, and a single name must not be one of the read's output
    /// aliases.</summary>
    private static bool NamesSameValueInsideAggregate(SqlExpr orderValue, TSqlSelectBody body)
    {
        // A literal orders by a column position, not a value, so it declines.
        if (orderValue is SqlLiteralExpr)
        {
            return false;
        }

        // A qualified or non-name expression refers to a source value and is kept.
        if (orderValue is not SqlExprName { Names: var outputNames } || outputNames.Count() != 1)
        {
            return true;
        }

        var written = TSqlForXmlDocumentTextMatcher.WrittenName(outputNames.First());
        // A single name that equals an output alias, ignoring case, would order by the alias,
        // which does not exist inside the aggregate.
        return !body.Columns.OfType<SqlExprAliasBase>().Any(alias =>
            string.Equals(TSqlForXmlDocumentTextMatcher.WrittenName(alias.GetAliasName()), written,
                StringComparison.OrdinalIgnoreCase));
    }
}
