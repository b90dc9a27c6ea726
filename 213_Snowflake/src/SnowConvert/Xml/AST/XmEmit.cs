/*
 * Supplies the one shared factory, Instance, for XML AST nodes and their atoms. The public
 * creation methods fill in defaults, such as empty comments, empty sequences and a fixed literal
 * kind, then forward to internal Create* methods that call the node constructors. XmDocument and
 * XmElement send their copies, replacements and builder output back through CreateDocument and
 * CreateElement, so those nodes always pass through their validating constructors. The atom
 * methods at the end create identifier and literal-value atoms whose emit metadata is bound to
 * XmLanguageServices.Instance.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Xml.AST;

[AstGenerated ]
public class XmEmit : Emit
{
    /// <summary>
    /// The only instance; the private constructor below blocks creating any other.
    /// </summary>
    public static readonly XmEmit Instance = new XmEmit();

    [ExcludeFromCodeCoverage]
    private XmEmit()
    {
    }

    /// <summary>
    /// Creates a simple Xm.Ident node
    /// </summary>
    /// <param name="value">Identifier name</param>
    /// <returns>New instance of Xm.Ident</returns>
    public XmIdent Ident(string value)
    {
        // A one-argument call binds here rather than to the overload with an optional Comments
        // parameter, because C# prefers the candidate that leaves no optional argument out. This
        // overload then passes empty comments explicitly.
        return Ident(value, new());
    }

    /// <summary>
    /// Generates an Xm.Literal from a source original.
    /// </summary>
    /// <param name="value">Literal text found in code</param>
    /// <returns>Generated Xm.Literal node</returns>
    public XmLiteral Literal(string value)
    {
        // Uses the text exactly as given, with literal kind 0.
        return Literal(LiteralValue(value, 0, new()));
    }

    /// <summary>
    /// Generates an Xm.Literal from a string.
    /// </summary>
    /// <param name="value">Literal text found in code</param>
    /// <returns>Generated Xm.Literal node</returns>
    public XmLiteral LiteralFromString(string value)
    {
        // Wraps the value in double quotes before storing it, so abc becomes "abc". Quotes inside
        // the value are kept unchanged.
        return Literal(LiteralValue('"' + value + '"', 0, new()));
    }

    #region Node creation

    [ExcludeFromCodeCoverage]
    public XmAttribute Attribute(XmIdent name, XmLiteral value)
    {
        return CreateAttribute(
            name,
            value
        );
    }
    
    [ExcludeFromCodeCoverage]
    internal XmAttribute CreateAttribute(XmIdent name, XmLiteral value)
    {
        return new XmAttribute(
            name,
            value
        );
    }

    [ExcludeFromCodeCoverage]
    public XmCdata Cdata(XmLiteral value)
    {
        return CreateCdata(
            value
        );
    }
    
    [ExcludeFromCodeCoverage]
    internal XmCdata CreateCdata(XmLiteral value)
    {
        return new XmCdata(
            value
        );
    }

    [ExcludeFromCodeCoverage]
    public XmComment Comment(XmLiteral value)
    {
        return CreateComment(
            value
        );
    }
    
    [ExcludeFromCodeCoverage]
    internal XmComment CreateComment(XmLiteral value)
    {
        return new XmComment(
            value
        );
    }

    [ExcludeFromCodeCoverage]
    public XmDocument Document(XmElement root)
    {
        return CreateDocument(
            root
        );
    }
    
    [ExcludeFromCodeCoverage]
    internal XmDocument CreateDocument(XmElement root)
    {
        return new XmDocument(
            root
        );
    }

    [ExcludeFromCodeCoverage]
    public XmElement Element(XmIdent name, Sequence<XmAttribute> attributes = null, Sequence<XmNode> contents = null)
    {
        // Null sequences become Sequence.Empty here, so callers may omit them; CreateElement does
        // not substitute them, and the constructor throws on null.
        return CreateElement(
            name,
            attributes == null ? Sequence<XmAttribute>.Empty : attributes,
            contents == null ? Sequence<XmNode>.Empty : contents
        );
    }
    
    [ExcludeFromCodeCoverage]
    internal XmElement CreateElement(XmIdent name, Sequence<XmAttribute> attributes, Sequence<XmNode> contents)
    {
        return new XmElement(
            name,
            attributes,
            contents
        );
    }

    [ExcludeFromCodeCoverage]
    public XmLiteral Literal(XmLiteralValue value)
    {
        return CreateLiteral(
            value
        );
    }
    
    [ExcludeFromCodeCoverage]
    internal XmLiteral CreateLiteral(XmLiteralValue value)
    {
        return new XmLiteral(
            value
        );
    }

    [ExcludeFromCodeCoverage]
    public XmText Text(XmLiteral value)
    {
        return CreateText(
            value
        );
    }
    
    [ExcludeFromCodeCoverage]
    internal XmText CreateText(XmLiteral value)
    {
        return new XmText(
            value
        );
    }

    [ExcludeFromCodeCoverage]
    public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
    {
        Comments empty = default;
        // Starts from a default Comments value and returns the result of Add with the four given
        // groups.
        return empty.Add(above, left, right, below);
    }
    
    [ExcludeFromCodeCoverage]
    public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
    {
        Comments empty = default;
        return empty.Add(atomText, above, left, right, below);
    }
    #endregion
    [ExcludeFromCodeCoverage]
    public XmIdent Ident(string value, Comments comments = default)
    {
        // md starts as default and is filled by CreateEmitMetadata, whose returned reference goes
        // straight into the constructor.
        EmitMetadata md = default;
        return new XmIdent(
            value: value,
            md: ref CreateEmitMetadata(XmLanguageServices.Instance, comments, ref md)
        );
    }
    [ExcludeFromCodeCoverage]
    public XmLiteralValue LiteralValue(int kind, Comments comments = default)
    {
        EmitMetadata md = default;
        return new XmLiteralValue(
            kind: kind,
            md: ref CreateEmitMetadata(XmLanguageServices.Instance, comments, ref md)
        );
    }
    [ExcludeFromCodeCoverage]
    public XmLiteralValue LiteralValue(string text, int kind, Comments comments = default)
    {
        EmitMetadata md = default;
        return new XmLiteralValue(
            text: text,
            kind: kind,
            md: ref CreateEmitMetadata(XmLanguageServices.Instance, comments, ref md)
        );
    }
}
