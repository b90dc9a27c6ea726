/*
 * Rewrites a T-SQL select whose FOR XML clause was decorated as document text into a select that
 * builds the XML itself. The applicability check and the rewrite both read decorations from the
 * same decorated node. The rewrite relies on the check having confirmed that the select's columns
 * can be read as keyed columns. Each row becomes one element string, with the columns either as
 * attributes or as child elements. LISTAGG joins the rows into a single document, and NULLIF turns
 * an empty result into NULL.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using TSqlAst = Miberia.Transact.Sql.Ast;
using AnsiSql = Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.XML;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlDocumentTextReplacer : TSqlSingleReplaceAstDelegate<
    AnsiSql.AST.SqlSelectBody, AnsiSql.AST.SqlSelectBody, TSqlToSnowContext>
{
    /// <summary>
    /// Prepended to the root tag only in child-element mode, where NULL columns are written with
    /// xsi:nil.
    /// </summary>
    private const string XsiDeclaration = " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"";

    public override PriorityLevel SCPriority => PriorityLevel.Medium2;

    protected override bool IsApplicable(AnsiSql.AST.SqlSelectBody node, TSqlToSnowContext ctx)
    {
        if (node is not TSqlAst.TSqlSelectBody selectBody)
            return false;

        var decorated = GetDecoratedNode(selectBody, ctx);
        // Requires both a non-empty element name and readable keyed columns, so NewNode and
        // BuildRowElement can dereference them without further checks.
        return TSqlDecorations.GetForXmlDocumentTextElement(decorated, ctx.ItemInstance) is { Length: > 0 }
            && TSqlForXmlFlatVariantMatcher.TryReadKeyedColumns(selectBody, null) is not null;
    }

    protected override AnsiSql.AST.SqlSelectBody NewNode(AnsiSql.AST.SqlSelectBody selectBody, TSqlToSnowContext ctx)
    {
        if (selectBody is not TSqlAst.TSqlSelectBody node)
            return selectBody;

        var decorated = GetDecoratedNode(node, ctx);
        var shape = new TSqlForXmlDocumentShape(
            TSqlDecorations.GetForXmlDocumentTextElement(decorated, ctx.ItemInstance),
            TSqlDecorations.GetForXmlDocumentTextNamespaces(decorated, ctx.ItemInstance),
            TSqlDecorations.GetForXmlDocumentTextChildElements(decorated, ctx.ItemInstance),
            prologue: null);
        var renderings = TSqlDecorations.GetForXmlValueRenderings(decorated, ctx.ItemInstance);

        var distinct = TSqlForXmlDocumentTextMatcher.GetDistinctQuantifier(node);
        var document = BuildDocument(node, shape, renderings, distinct);
        // The DISTINCT start option, the FOR clause and ORDER BY are dropped because DISTINCT and
        // the ordering now live inside the LISTAGG, and the projection shrinks to the one document
        // expression.
        return node.Copy(
            CommonUtils.RemoveElementsFromSequence<AnsiSql.AST.ISqlSelectBodyStartOption, AnsiSql.AST.SqlSetQuantifierDistinct>(
                node.StartOptions, null),
            new List<AnsiSql.AST.SqlExpr> { document },
            CommonUtils.RemoveElementsFromSequence<AnsiSql.AST.SqlSelectBodyClause, AnsiSql.AST.SqlOrderBy>(
                CommonUtils.RemoveElementsFromSequence<AnsiSql.AST.SqlSelectBodyClause, TSqlAst.TSqlForClause>(
                    node.SelectBodyClauses,
                    null),
                null),
            ctx);
    }

    /// <summary>
    /// The same predicate serves IsApplicable and NewNode, so both read decorations from the same
    /// node.
    /// </summary>
    private static TSqlAst.TSqlSelectBody GetDecoratedNode(TSqlAst.TSqlSelectBody node, TSqlToSnowContext ctx)
        => TSqlDecorations.GetDecoratedForXmlSelectBody(node, ctx,
            (original, instance) => TSqlDecorations.GetForXmlDocumentTextElement(original, instance) is { Length: > 0 });

    private static AnsiSql.AST.SqlExpr BuildDocument(
        TSqlAst.TSqlSelectBody node,
        TSqlForXmlDocumentShape shape,
        string renderings,
        AnsiSql.AST.SqlSetQuantifierDistinct? distinct)
    {
        // The row element is both the aggregated value and, when no source order applies, the sort
        // key.
        var listagg = Sql.ListaggFunction(
            BuildRowElement(node, shape, renderings),
            distinct,
            true,
            Sql.LiteralExpr(string.Empty),
            null,
            Sql.WithinGroup(
                true,
                true,
                BuildElementOrder(node, shape, renderings, distinct)));
        return TSqlForXmlValueText.Call(
            "NULLIF",
            listagg,
            Sql.LiteralExpr(string.Empty));
    }

    private static AnsiSql.AST.SqlOrderBy BuildElementOrder(
        TSqlAst.TSqlSelectBody node,
        TSqlForXmlDocumentShape shape,
        string renderings,
        AnsiSql.AST.SqlSetQuantifierDistinct? distinct)
    {
        // Source ordering is reused only without DISTINCT; with DISTINCT, or with no ORDER BY,
        // rows are ordered by their rendered element text.
        if (distinct is null && node.OrderByClause is not null)
        {
            return TSqlForXmlElementOrder.AsSourceOrders(node.OrderByClause);
        }

        return Sql.OrderBy(new AnsiSql.AST.SqlOrderByValue[]
        {
            Sql.OrderDirection(
                BuildRowElement(node, shape, renderings),
                null,
                null),
        });
    }

    private static AnsiSql.AST.SqlExpr BuildRowElement(
        TSqlAst.TSqlSelectBody node,
        TSqlForXmlDocumentShape shape,
        string renderings)
    {
        // The root start tag carries the namespace declarations; with child elements it also declares xsi
        // and is closed before the children.
        var namespaceDeclarations = shape.NamespaceDeclarations;
        var closingAngle = string.Empty;
        if (shape.ChildElements)
        {
            namespaceDeclarations = XsiDeclaration + namespaceDeclarations;
            closingAngle = ">";
        }

        // Example: element row with columns a and b gives <row a="x" b="y"/> in attribute mode,
        // and <row xmlns:xsi=... ><a>x</a><b>y</b></row> in child mode.
        AnsiSql.AST.SqlExpr element = Sql.LiteralExpr("<" + shape.ElementName + namespaceDeclarations + closingAngle);

        var columns = TSqlForXmlFlatVariantMatcher.TryReadKeyedColumns(node, null)!;
        for (var index = 0; index < columns.Count; index++)
        {
            // The rendering for each column is picked from the decoded renderings by its position
            // in the keyed column list.
            var value = TSqlForXmlValueText.AsDocumentText(
                columns[index].Value,
                TSqlForXmlValueText.Decode(renderings, index));
            var name = TSqlForXmlDocumentTextMatcher.WrittenName(columns[index].Key);

            var columnNode = BuildAttribute(name, value);
            if (shape.ChildElements)
            {
                columnNode = BuildChildElement(name, value);
            }

            element = Sql.Concatenation(element, columnNode);
        }

        var closingTag = "/>";
        if (shape.ChildElements)
        {
            closingTag = "</" + shape.ElementName + ">";
        }

        return Sql.Concatenation(element, Sql.LiteralExpr(closingTag));
    }

    private static AnsiSql.AST.SqlExpr BuildChildElement(string name, AnsiSql.AST.SqlExpr value)
    {
        AnsiSql.AST.SqlConcatenation childContent = Sql.Concatenation(
            Sql.Concatenation(
                Sql.LiteralExpr("<" + name + ">"),
                TSqlForXmlEscapedText.AsElementText(value)),
            Sql.LiteralExpr("</" + name + ">"));
        // Concatenating a NULL value yields NULL, so COALESCE writes a NULL column as a
        // self-closing element with xsi:nil="true".
        return TSqlForXmlValueText.Call(
            "COALESCE",
            childContent,
            Sql.LiteralExpr("<" + name + " xsi:nil=\"true\"/>"));
    }

    private static AnsiSql.AST.SqlExpr BuildAttribute(
        string name,
        AnsiSql.AST.SqlExpr value)
    {
        AnsiSql.AST.SqlConcatenation attribute = Sql.Concatenation(
            Sql.Concatenation(
                Sql.LiteralExpr(" " + name + "=\""),
                TSqlForXmlEscapedText.AsAttributeText(value)),
            Sql.LiteralExpr("\""));
        // In attribute mode a NULL column drops its whole name="value" pair instead of turning the
        // row into NULL.
        return TSqlForXmlValueText.Call(
            "COALESCE",
            attribute,
            Sql.LiteralExpr(string.Empty));
    }
}
