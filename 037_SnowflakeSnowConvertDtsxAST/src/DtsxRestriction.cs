/*
 * Converts a Restriction XML element to and from a node holding two string literals: ReadFrom
 * builds the literals from the Index and Value attributes and creates the node through DtsxEmit,
 * and WriteTo writes the same element and attributes back.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST;

public partial class DtsxRestriction: DtsxCompound
{
    public readonly DtsxLiteral Index;
    public readonly DtsxLiteral Value;
    public const string NodeName = "Restriction";

    public static DtsxRestriction ReadFrom(XElement element)
    {
        var indexAttr = element.Attribute("Index");
        // A missing Index attribute throws InvalidOperationException instead of building a node;
        // the Value attribute below is handled the same way.
        var index = indexAttr?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new InvalidOperationException("Index attribute is required");
        var valueAttr = element.Attribute("Value");
        var value = valueAttr?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new InvalidOperationException("Value attribute is required");
        return DtsxEmit.Instance.Restriction(index, value);
    }

    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement(NodeName);
        writer.WriteAttributeString("Index", Index.Value.AsString());
        writer.WriteAttributeString("Value", Value.Value.AsString());
        writer.WriteEndElement();
    }
}
