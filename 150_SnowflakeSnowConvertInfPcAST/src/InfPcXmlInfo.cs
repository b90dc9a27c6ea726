/*
 * Converts an XmlInfo node to and from XML. ReadFrom turns the optional TYPE and TEXT attributes
 * into literals and each XMLTEXT child element into an entry of XmlTexts. WriteTo writes an
 * XMLINFO element of the same shape. Unknown attributes or child elements stop reading with
 * InvalidOperationException.
 */
namespace Snowflake.SnowConvert.InfPc.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
public partial class InfPcXmlInfo: InfPcCompound
{
	public readonly Option<InfPcLiteral> Type;
	public readonly Option<InfPcLiteral> Text;
	public readonly Sequence<InfPcXmlText> XmlTexts;
	public const string NodeName = "XmlInfo";
	/// <summary>
	/// Expects the reader positioned on the XmlInfo start element; on return it sits past the
	/// matching end element, or just past the element when it is empty.
	/// </summary>
	public static InfPcXmlInfo ReadFrom(
		XmlReader reader) {
		Option<InfPcLiteral> type = Option<InfPcLiteral>.Empty;
		Option<InfPcLiteral> text = Option<InfPcLiteral>.Empty;
		// Each attribute value is turned into a literal before its name is checked, and any name
		// other than TYPE or TEXT throws.
		for (var i = 0; i < reader.AttributeCount; i++)
		{
			reader.MoveToAttribute(i);
			var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
			switch (reader.Name)
			{
				case "TYPE":
					type = value;
					break;
				case "TEXT":
					text = value;
					break;
				default:
					throw new InvalidOperationException("Unexpected attribute " + reader.Name);
			}
		}

		// Moves the reader back from the last attribute onto the element, so IsEmptyElement and
		// Read act on the element itself.
		reader.MoveToElement();
		var xmlTexts = new List<InfPcXmlText>();
		if (!reader.IsEmptyElement)
		{
			reader.Read();
			// The loop relies on InfPcXmlText.ReadFrom moving the reader past each child.
			// Whitespace, comments and other non-element nodes are skipped one Read at a time.
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "XMLTEXT":
							xmlTexts.Add(InfPcXmlText.ReadFrom(reader));
							break;
						default:
							throw new InvalidOperationException("Unexpected element " + reader.Name);
					}
				}
				else
				{
					reader.Read();
				}
			}
			reader.ReadEndElement();
		}
		else
		{
			reader.Read();
		}
		return InfPcEmit.Instance.XmlInfo(
			(InfPcLiteral)type,
			(InfPcLiteral)text,
			 (Sequence<InfPcXmlText>)xmlTexts.ToArray());
	}

	public override void WriteTo(XmlWriter writer)
	{
		writer.WriteStartElement("XMLINFO");
		// Attributes are written only when the Option holds a value, so an absent TYPE or TEXT
		// stays absent when read back.
		this.Type.IfSome(type => writer.WriteAttributeString("TYPE", type.Value.AsString()));
		this.Text.IfSome(text => writer.WriteAttributeString("TEXT", text.Value.AsString()));
		foreach (var item in this.XmlTexts)
		{
			item.WriteTo(writer);
		}
		writer.WriteEndElement();
	}
}
