using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Lexical <c>string(XPath)</c> value of an already folded element/text node:
/// tag stripping then entity decoding.
/// </summary>
public static class TSqlXmlLexicalStringValueEmit
{
    /// <summary>
    /// Regex pattern for stripping XML tags (<c>&lt;[^&gt;]+&gt;</c>).
    /// </summary>
    private const string TagStripPattern = "<[^>]+>";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// <c>REGEXP_REPLACE(TO_VARCHAR(&lt;node&gt;), '&lt;[^&gt;]+&gt;', '')</c> followed by entity decoding.
    /// </summary>
    public static SqlExpr EmitXPathStringValue(SqlExpr variantNode, bool decodeCarriageReturns = false)
    {
        // The node is cast to text first so the regex sees the serialized markup rather than a
        // variant.
        var recast = TSqlXmlNodeEmit.Function("TO_VARCHAR", variantNode);
        var queryText = TSqlXmlNodeEmit.Function(
            "REGEXP_REPLACE", recast, EmitStringLiteral(TagStripPattern), EmitStringLiteral(string.Empty));
        // Runs before entity decoding, so a literal "&amp;#13;" decodes to the text "&#13;" and is
        // not turned into a carriage return.
        if (decodeCarriageReturns)
        {
            queryText = TSqlXmlNodeEmit.Function(
                "REPLACE",
                queryText,
                EmitStringLiteral("&#13;"),
                TSqlXmlNodeEmit.Function("CHR", Sql.LiteralExpr(13)));
        }
        return EmitEntityDecode(queryText);
    }

    /// <summary>
    /// XQuery <c>fn:data</c> of an untyped text node: the same lexicalization as
    /// <see cref="EmitXPathStringValue"/>, without tag stripping and without the
    /// carriage-return decode. Only the five XML entities decode.
    /// </summary>
    public static SqlExpr EmitTextNodeValue(SqlExpr textNode)
    {
        return EmitEntityDecode(TSqlXmlNodeEmit.Function("TO_VARCHAR", textNode));
    }

    /// <summary>
    /// XQuery <c>fn:data(.)</c> of an untyped attribute: its lexical form, read from the
    /// element's root tag, with the five XML entities decoded.
    /// </summary>
    public static SqlExpr EmitAttributeLexicalValue(SqlExpr elementNode, string elementTag, string attributeName)
    {
        // Both regexes below read the serialized text, so the attribute must still sit in the
        // opening tag.
        var queryText = TSqlXmlNodeEmit.Function("TO_VARCHAR", elementNode);
        // The attribute lexical form is the element root tag's prefix-anchored slice.
        var rootTag = TSqlXmlNodeEmit.Function(
            "REGEXP_SUBSTR", queryText, EmitStringLiteral("^<" + elementTag + "[^>]*>"));
        // Whitespace before the name marks the attribute boundary.
        var rawLexicalValue = TSqlXmlNodeEmit.Function(
            "REGEXP_SUBSTR",
            rootTag,
            EmitStringLiteral("[[:space:]]" + attributeName + "=\"([^\"]*)\""),
            Sql.LiteralExpr(1),
            Sql.LiteralExpr(1),
            EmitStringLiteral("e"),
            Sql.LiteralExpr(1));
        return EmitEntityDecode(rawLexicalValue);
    }

    /// <summary>
    /// The order matters: each replace runs on the output of the previous one.
    /// </summary>
    private static SqlExpr EmitEntityDecode(SqlExpr expr)
    {
        expr = EmitReplace(expr, "&lt;", "<");
        expr = EmitReplace(expr, "&gt;", ">");
        expr = EmitReplace(expr, "&apos;", "'");
        expr = EmitReplace(expr, "&quot;", "\"");
        // "&amp;" last so a decoded ampersand is never decoded again.
        expr = EmitReplace(expr, "&amp;", "&");
        return expr;
    }

    private static SqlExpr EmitReplace(SqlExpr input, string search, string replacement)
    {
        return TSqlXmlNodeEmit.Function("REPLACE", input, EmitStringLiteral(search), EmitStringLiteral(replacement));
    }

    /// <summary>
    /// Single quotes are doubled so the pattern and entity strings stay valid SQL literals.
    /// </summary>
    private static SqlExpr EmitStringLiteral(string value)
    {
        return Sql.LiteralExpr(Sql.Literal(value.Replace("'", "''")));
    }
}
