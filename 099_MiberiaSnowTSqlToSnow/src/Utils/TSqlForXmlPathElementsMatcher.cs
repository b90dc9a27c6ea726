using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// The recognition shared by every consumer of the element-mode <c>FOR XML PATH</c>
/// document, and nothing else. <see cref="TSqlForXmlFlatVariantMatcher"/> answers whether a
/// flat document is present; whether a path document's shape can be re-emitted as real
/// element nodes is this one's question alone.
/// </summary>
public static class TSqlForXmlPathElementsMatcher
{
    private const string DefaultRowElement = "row";
    private const string DefaultRootElement = "root";

    /// <summary>
    /// Whether <paramref name="body"/> is an element-mode document: one <c>FOR XML PATH</c>
    /// clause carrying the document projection.
    /// </summary>
    public static bool IsElementDocument(TSqlSelectBody body)
    {
        // Recognition only; the row and root names are thrown away.
        return TryReadElementDocument(body, out _, out _);
    }

    /// <summary>
    /// The element-mode clause's row and root element names; falls back to the defaults where
    /// the <code>PATH</code>/<code>ROOT</code> names are omitted.
    /// </summary>
    public static bool TryReadElementDocument(
        TSqlSelectBody body,
        out string rowElement,
        out string rootElement)
    {
        rowElement = string.Empty;
        rootElement = string.Empty;
        var forClause = body.SelectBodyClauses.OfType<TSqlForClause>().FirstOrDefault();
        // Only the first FOR clause is read.
        if (forClause is null || !TryReadOptions(forClause, out var row, out var root))
        {
            return false;
        }

        if (!TSqlForXmlFlatVariantMatcher.IsWholeRowSetProjection(body)
            || !body.Columns.All(IsElementColumn)
            || !IsStatedOrder(body.OrderByClause))
        {
            return false;
        }

        rowElement = row;
        rootElement = root;
        return true;
    }

    /// <summary>
    /// Whether a projected key's written name can become a row element's tag.
    /// </summary>
    public static bool TryGetElementName(string key, out string name)
    {
        // The written name is checked as a bare identifier, so path-style names such as "@a" or
        // "a/b" decline.
        name = TSqlForXmlDocumentTextMatcher.WrittenName(key);
        return TSqlForXmlIdentifierUtils.IsBareIdentifier(name);
    }

    /// <summary>
    /// The element-mode arguments: <c>PATH[('row')]</c>, optionally followed by
    /// <c>ROOT[('root')]</c>. Anything else makes the clause decline.
    /// </summary>
    private static bool TryReadOptions(
        TSqlForClause forClause,
        out string rowElement,
        out string rootElement)
    {
        rowElement = string.Empty;
        rootElement = string.Empty;
        if (!TSqlForXmlFlatVariantMatcher.TryGetXmlMode(forClause, out var mode)
            || !"PATH".Equals(mode, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var arguments = forClause.Arguments.Arguments;
        // With no options, index 0 would be out of range; TryGetXmlMode has already proved that a
        // first argument exists.
        if (arguments.Count > 2
            || arguments[0] is not TSqlForArgumentsCallsOptions rowOption
            || !TryReadName(rowOption, DefaultRowElement, out rowElement))
        {
            return false;
        }

        // With no ROOT option, rootElement stays empty rather than becoming the default.
        if (arguments.Count == 1)
        {
            return true;
        }

        return arguments[1] is TSqlForArgumentsCallsOptions { Auto.HasValue: true }
            && "ROOT".Equals(((TSqlForArgumentsCallsOptions)arguments[1]).Auto.Value.Text, StringComparison.OrdinalIgnoreCase)
            && TryReadName((TSqlForArgumentsCallsOptions)arguments[1], DefaultRootElement, out rootElement);
    }

    private static bool TryReadName(TSqlForArgumentsCallsOptions option, string defaultName, out string name)
    {
        name = defaultName;
        if (option.Name.HasValue)
        {
            name = TSqlForXmlLiteral.GetValue(option.Name.Value);
        }

        // A name that is not a literal reads as empty and fails the identifier test.
        return TSqlForXmlIdentifierUtils.IsBareIdentifier(name);
    }

    /// <summary>
    /// Whether a projected column can be written as a row element: a star projection passes,
    /// any other column needs an element name and a value read from its own row.
    /// </summary>
    private static bool IsElementColumn(SqlExpr column)
    {
        if (column is SqlQualifiedAsterisk or ISqlSelectAllColumns { HasAsterisk: true })
        {
            return true;
        }

        return TSqlForXmlFlatVariantMatcher.TryGetKeyAndValue(column, out var key, out var value)
            && TryGetElementName(key, out _)
            && IsReadFromItsOwnRow(value);
    }

    /// <summary>
    /// Whether <paramref name="value"/> and its whole subtree read only the row the enclosing
    /// SELECT was selected from: a subquery, a windowed call or an aggregate reads other rows.
    /// </summary>
    private static bool IsReadFromItsOwnRow(SqlExpr value)
    {
        // The root node is tested separately because the descendants call here is not relied on to
        // include it.
        return !IsReadFromOtherRows(value)
            && !value.Descendants(false).Any(IsReadFromOtherRows);
    }

    private static bool IsReadFromOtherRows(object node)
    {
        return node is SqlSubQuery
            || node is ISqlOverWindowClause
            || (node is SqlFunctionExpr function
                && TSqlAggregateFunctionNames.All.Contains(
                    FunctionArgumentUtils.GetFunctionName(function, NameFormat.Default)));
    }

    /// <summary>
    /// Whether the row order can be stated. A constant key makes SQL Server's order
    /// engine-defined — replaying it would invent an order the source never had.
    /// </summary>
    private static bool IsStatedOrder(SqlOrderBy? orderBy)
    {
        if (!TSqlForXmlElementOrder.CanBeStated(orderBy))
        {
            return false;
        }

        // Only direction items are inspected; a literal key such as ORDER BY 1 declines.
        return orderBy is null || orderBy.Columns.OfType<SqlOrderDirection>()
            .All(item => item.Expr is not SqlLiteralExpr);
    }
}
