/*
 * Reads and writes the EXPRMACRO XML element for this node. ReadFrom turns each attribute into a
 * literal and rejects unknown attribute names. It then gathers MACROARGUMENT and MACRODEPENDENCY
 * children, skips other child elements, and hands everything to InfPcEmit.CreateExprMacro. WriteTo
 * emits the attributes and children in a form ReadFrom accepts. The members are readonly, so
 * changes go through Copy or the Builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.Etl.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
	/// <summary>
	/// Represents the serialized object <b>EXPRMACRO</b>.
	/// </summary>
	public partial class InfPcExprMacro : InfPcCompound
	{
		public const string NodeName = "ExprMacro";
		/// <summary>
		/// Created lazily by the Factory property on first access.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723730749767L;

		/// <summary>
		/// Name and Expression must be set, the Option members may be absent, and the two sequences
		/// may be empty.
		/// </summary>
		public readonly InfPcLiteral Name;
		public readonly Option<InfPcLiteral> Description;
		public readonly Option<InfPcLiteral> ObjectVersion;
		public readonly Option<InfPcLiteral> Prototype;
		public readonly InfPcLiteral Expression;
		public readonly Option<InfPcLiteral> MacroType;
		public readonly Option<InfPcLiteral> ReturnType;
		public readonly Option<InfPcLiteral> VersionNumber;
		public readonly Sequence<InfPcMacroArgument> MacroArguments;
		public readonly Sequence<InfPcNamedElement> MacroDependencies;

		/// <summary>
		/// Expects the reader on an EXPRMACRO start element and leaves it just past that element's
		/// end.
		/// </summary>
		public static InfPcExprMacro ReadFrom(XmlReader reader)
		{
			// read attributes
			InfPcLiteral name = null;
			Option<InfPcLiteral> description = default;
			Option<InfPcLiteral> objectVersion = default;
			Option<InfPcLiteral> prototype = default;
			InfPcLiteral expression = null;
			Option<InfPcLiteral> macroType = default;
			Option<InfPcLiteral> returnType = default;
			Option<InfPcLiteral> versionNumber = default;
			// Every attribute value becomes a literal through LiteralFromString, and any unlisted
			// attribute name throws InvalidOperationException. A missing NAME or EXPRESSION stays
			// null and is passed on to CreateExprMacro unchanged.
			for (var i = 0; i < reader.AttributeCount; ++i)
			{
				reader.MoveToAttribute(i);
				var current = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
				   case "NAME":
					   name = current;
					   break;
				   case "DESCRIPTION":
					   description = current;
					   break;
				   case "OBJECTVERSION":
					   objectVersion = current;
					   break;
				   case "PROTOTYPE":
					   prototype = current;
					   break;
				   case "EXPRESSION":
					   expression = current;
					   break;
				   case "MACROTYPE":
					   macroType = current;
					   break;
				   case "RETURNTYPE":
					   returnType = current;
					   break;
				   case "VERSIONNUMBER":
					   versionNumber = current;
					   break;
				   default:
					   throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// Moves back from the last attribute to the element itself, so that IsEmptyElement and
			// ReadStartElement apply to it.
			reader.MoveToElement();

			// read members
			if (reader.IsEmptyElement)
			{
				// ignore empty content
				reader.Read();
				// A self-closing element has no children, so Read consumes it and both sequences
				// are empty.
				return InfPcEmit.Instance.CreateExprMacro(name, description, objectVersion, prototype, expression, macroType, returnType, versionNumber, Sequence<InfPcMacroArgument>.Empty, Sequence<InfPcNamedElement>.Empty);
			}

			reader.ReadStartElement();
			var macroArguments = new List<InfPcMacroArgument>();
			var macroDependencies = new List<InfPcNamedElement>();
			// Each child ReadFrom consumes its own element, so those cases continue without
			// another Read. Other elements are skipped whole, and text or whitespace nodes are
			// stepped over one at a time.
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
					   case "MACROARGUMENT":
						   macroArguments.Add(InfPcMacroArgument.ReadFrom(reader));
						   continue;
					   case "MACRODEPENDENCY":
						   macroDependencies.Add(InfPcNamedElement.ReadFrom(reader));
						   continue;
					}
					reader.Skip();
				}
				else
					reader.Read();
			}
			// Consumes the closing tag so the caller resumes at the next sibling.
			reader.ReadEndElement();

			return InfPcEmit.Instance.CreateExprMacro(name, description, objectVersion, prototype, expression, macroType, returnType, versionNumber, macroArguments.ToArray(), macroDependencies.ToArray());
		}
		/// <summary>
		/// NAME and EXPRESSION are always written, and each optional attribute only when present.
		/// Dependencies are written under MACRODEPENDENCY, the element name ReadFrom looks for.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("EXPRMACRO");
			writer.WriteAttributeString("NAME", Name.Value.AsString());
			writer.WriteAttributeString("EXPRESSION", Expression.Value.AsString());
			Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
			ObjectVersion.IfSome(ov => writer.WriteAttributeString("OBJECTVERSION", ov.Value.AsString()));
			Prototype.IfSome(pt => writer.WriteAttributeString("PROTOTYPE", pt.Value.AsString()));
			MacroType.IfSome(mt => writer.WriteAttributeString("MACROTYPE", mt.Value.AsString()));
			ReturnType.IfSome(rt => writer.WriteAttributeString("RETURNTYPE", rt.Value.AsString()));
			VersionNumber.IfSome(vn => writer.WriteAttributeString("VERSIONNUMBER", vn.Value.AsString()));
			foreach (var macroArguments in this.MacroArguments) macroArguments.WriteTo(writer);
			foreach (var macroDependencies in this.MacroDependencies) macroDependencies.WriteAs(writer, "MACRODEPENDENCY");
			writer.WriteEndElement();
		}
	}
}
