/*
 * Carries what a FOR XML document needs around its rows: an element name, namespace declaration
 * text, whether rows render as child elements, and an optional CTE prologue.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

public sealed class TSqlForXmlDocumentShape
{
    internal TSqlForXmlDocumentShape(string elementName, string namespaceDeclarations, bool childElements,
        SqlWithCte? prologue)
    {
        ElementName = elementName;
        NamespaceDeclarations = namespaceDeclarations;
        ChildElements = childElements;
        Prologue = prologue;
    }

    internal string ElementName { get; }

    internal string NamespaceDeclarations { get; }

    internal bool ChildElements { get; }

    internal SqlWithCte? Prologue { get; }

    /// <summary>
    /// Shared instance whose name and declarations are empty, with no child elements and no
    /// prologue.
    /// </summary>
    internal static readonly TSqlForXmlDocumentShape None = new(string.Empty, string.Empty, childElements: false,
        prologue: null);
}
