using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Escapes a value's text the way XML is written: markup characters as entity
/// references, and carriage returns (plus tabs and line feeds in attributes) as
/// character references.
/// </summary>
public static class TSqlForXmlEscapedText
{
    private static SqlEmit Sql
        => SqlEmit.Instance;

    /// <summary>An element's text value. Of the whitespace, only the carriage return is
    /// escaped.</summary>
    public static SqlExpr AsElementText(SqlExpr value)
        => Escape(value, ElementEscapes, ElementWhitespaceEscapes);

    /// <summary>An attribute's text value. Tabs, carriage returns and line feeds are
    /// escaped as well as the quotation mark.</summary>
    public static SqlExpr AsAttributeText(SqlExpr value)
        => Escape(value, AttributeEscapes, AttributeWhitespaceEscapes);

    private static SqlExpr Escape(
        SqlExpr value,
        (string Character, string Reference)[] escapes,
        (int Code, string Reference)[] whitespaceEscapes)
    {
        // The value is turned into text first, so REPLACE works on text for every type.
        var escaped = TSqlForXmlValueText.Call("TO_VARCHAR", value);
        // The ampersand is escaped first; otherwise the & in &lt; and later references would be
        // escaped again, giving &amp;lt;.
        foreach (var (character, reference) in escapes)
        {
            escaped = TSqlForXmlValueText.Call("REPLACE", escaped, Sql.LiteralExpr(character),
                Sql.LiteralExpr(reference));
        }

        // Whitespace runs after the markup escapes, because its references contain & and would be
        // escaped again.
        foreach (var (code, reference) in whitespaceEscapes)
        {
            escaped = TSqlForXmlValueText.Call("REPLACE", escaped,
                TSqlForXmlValueText.Call("CHAR", Sql.LiteralExpr(code)),
                Sql.LiteralExpr(reference));
        }

        return escaped;
    }

    private static readonly (string Character, string Reference)[] AttributeEscapes =
    [
        ("&", "&amp;"),
        ("<", "&lt;"),
        (">", "&gt;"),
        ("\"", "&quot;"),
    ];

    /// <summary>
    /// In attributes, tab, carriage return and line feed are escaped as character references;
    /// elements escape only the carriage return.
    /// </summary>
    private static readonly (int Code, string Reference)[] AttributeWhitespaceEscapes =
    [
        (0x9, "&#x09;"),
        (0xD, "&#x0D;"),
        (0xA, "&#x0A;"),
    ];

    private static readonly (string Character, string Reference)[] ElementEscapes =
    [
        ("&", "&amp;"),
        ("<", "&lt;"),
        (">", "&gt;"),
    ];

    private static readonly (int Code, string Reference)[] ElementWhitespaceEscapes =
    [
        (0xD, "&#x0D;"),
    ];
}
