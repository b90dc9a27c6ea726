/*
 * Reads and writes the KEYRANGE XML element for this node: ReadFrom turns the element's attributes
 * into literals and builds the node through the emitter, and WriteTo writes the same attribute
 * names back, leaving out optional members that are empty. The element may carry only attributes
 * and no child elements.
 */
using System;
using System.Xml;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST;

public partial class InfPcKeyRange : InfPcCompound
{
    public const string NodeName = "KeyRange";

    public static InfPcKeyRange ReadFrom(XmlReader reader)
    {
        InfPcLiteral? name = null;
        InfPcLiteral? startRange = null;
        InfPcLiteral? endRange = null;
        InfPcLiteral? srcInstanceName = null;
        InfPcLiteral? group = null;
        // Each attribute is converted to a literal before its name is checked, and any name
        // outside the five known ones throws InvalidOperationException.
        for (int i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            InfPcLiteral attrValue = InfPcEmit.Instance.LiteralFromString(reader.Value);
            if (reader.Name == "NAME")
            {
                name = attrValue;
            }
            else if (reader.Name == "STARTRANGE")
            {
                startRange = attrValue;
            }
            else if (reader.Name == "ENDRANGE")
            {
                endRange = attrValue;
            }
            else if (reader.Name == "SRCINSTANCENAME")
            {
                srcInstanceName = attrValue;
            }
            else if (reader.Name == "GROUP")
            {
                group = attrValue;
            }
            else
            {
                throw new InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }

        // Moves the reader from the last attribute back to the element, so IsEmptyElement and the
        // reads below apply to the element itself.
        reader.MoveToElement();

        // Both branches leave the reader past this element: one Read consumes a self-closing tag,
        // and the two calls consume an open and close pair.
        if (reader.IsEmptyElement)
        {
            reader.Read();
        }
        else
        {
            reader.ReadStartElement();
            reader.ReadEndElement();
        }

        // Absent attributes become empty Options, which are then cast back to InfPcLiteral for the
        // emitter.
        Option<InfPcLiteral> optionStartRange = (object?)startRange != null ? startRange : Option<InfPcLiteral>.Empty;
        Option<InfPcLiteral> optionEndRange = (object?)endRange != null ? endRange : Option<InfPcLiteral>.Empty;
        Option<InfPcLiteral> optionSrcInstanceName = (object?)srcInstanceName != null ? srcInstanceName : Option<InfPcLiteral>.Empty;
        Option<InfPcLiteral> optionGroup = (object?)group != null ? group : Option<InfPcLiteral>.Empty;

        return InfPcEmit.Instance.KeyRange(name, (InfPcLiteral)optionStartRange, (InfPcLiteral)optionEndRange, (InfPcLiteral)optionSrcInstanceName, (InfPcLiteral)optionGroup);
    }
    /// <summary>
    /// Name is written without a presence check, while optional members are written only when set,
    /// so a read followed by a write keeps absent attributes absent.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("KEYRANGE");
        writer.WriteAttributeString("NAME", Name.Value.AsString());
        StartRange.IfSome(startRange => writer.WriteAttributeString("STARTRANGE", startRange.Value.AsString()));
        EndRange.IfSome(endRange => writer.WriteAttributeString("ENDRANGE", endRange.Value.AsString()));
        SrcInstanceName.IfSome(srcInstanceName => writer.WriteAttributeString("SRCINSTANCENAME", srcInstanceName.Value.AsString()));
        Group.IfSome(group => writer.WriteAttributeString("GROUP", group.Value.AsString()));
        writer.WriteEndElement();
    }
}
