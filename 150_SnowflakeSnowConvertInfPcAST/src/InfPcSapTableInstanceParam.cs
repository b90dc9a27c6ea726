/*
 * An immutable syntax-tree node with readonly fields: required Name, Type and ValueType literals,
 * an optional Value literal, and an ordered list of field children. Nodes come from XML through
 * ReadFrom, from the binary stream through the nested Serializer, and from the emitter's Create
 * call used by Copy and Replace. The public constructors check for null members before delegating
 * to protected constructors that only assign fields. Error nodes skip that check. The child order
 * Name, Type, Value, ValueType, fields is shared by GetSlot, Replace, WriteChildren and
 * CreateObject, and these must stay aligned.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
	//------------------------------------------------------
	//	Node --	'SapTableInstanceParam'
	//------------------------------------------------------

	public partial class InfPcSapTableInstanceParam : InfPcCompound
	{

		// constants
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotMatchKeywords", MessageId="long", Justification="nodes must be of type long")]
		public const string NodeName = @"SapTableInstanceParam";

		// children
		public readonly InfPcLiteral Name;
		public readonly InfPcLiteral Type;
		/// <summary>
		/// The only optional child. ReadFrom leaves it empty when the XML has no Value attribute,
		/// and WriteTo then omits that attribute.
		/// </summary>
		public readonly Option<InfPcLiteral> Value;
		public readonly InfPcLiteral ValueType;
		/// <summary>
		/// May hold zero fields, but MemberValidation rejects a null sequence.
		/// </summary>
		public readonly Sequence<InfPcSapFuncInstanceParamFld> SapFuncInstanceParamFlds;

		// construction methods
		[ExcludeFromCodeCoverage]
		internal InfPcSapTableInstanceParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds)
			: this(
				MemberValidation(name,type,valueType,sapFuncInstanceParamFlds) ? name : null,type,value,valueType,sapFuncInstanceParamFlds, 0)
		{}

		/// <summary>
		/// Returns true or throws, so the `? name : null` in the constructor initializer runs this
		/// check before any field is set, and its null branch is never taken. Value is not checked,
		/// because it is optional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral name, InfPcLiteral type, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds)
		{
			// Only the first null member is reported, tested in the order shown. For example, if
			// both type and valueType are null, the exception names "Type".
			var memberWithNull =
						name == null ? @"Name" :
						type == null ? @"Type" :
						valueType == null ? @"ValueType" :
						sapFuncInstanceParamFlds == null ? @"SapFuncInstanceParamFlds" :
						null;
			if (memberWithNull != null)
			{
				throw new ArgumentNullException(memberWithNull, @"InfPcSapTableInstanceParam must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only gives this constructor a signature distinct from the
		/// validating internal one. Callers that pass 0, such as the serializer's CreateObject,
		/// therefore assign members without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSapTableInstanceParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds, int __filler)
			: base(0)
		{
			this.Name = name;
			this.Type = type;
			this.Value = value;
			this.ValueType = valueType;
			this.SapFuncInstanceParamFlds = sapFuncInstanceParamFlds;
		}

		/// <summary>
		/// Same validation trick as the first constructor, but it also records source location
		/// through the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSapTableInstanceParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,MemberValidation(name,type,valueType,sapFuncInstanceParamFlds) ? name : null,type,value,valueType,sapFuncInstanceParamFlds)
		{}

		[ExcludeFromCodeCoverage]
		protected InfPcSapTableInstanceParam(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds)
			: base(ref locationInfo, false)
		{
			this.Name = name;
			this.Type = type;
			this.Value = value;
			this.ValueType = valueType;
			this.SapFuncInstanceParamFlds = sapFuncInstanceParamFlds;
		}

		/// <summary>
		/// Leaves every child field null, so the Value and field members are not usable on nodes
		/// built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSapTableInstanceParam(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Used by NodeFactory to make error nodes from raw text; no children are assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcSapTableInstanceParam(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <summary>
		/// Error node built from a location only; it passes true as the base's error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcSapTableInstanceParam(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected InfPcSapTableInstanceParam(PlainAtom node)
			: base(node)
		{}

		// properties
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return InfPcConstants.SapTableInstanceParam; } }

		/// <summary>
		/// Maps slot indexes 0 to 4 onto children in declaration order. Option and Sequence
		/// children fill the slot themselves. Any index outside 0 to 4 throws, so this must match
		/// SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Name);
				case 1:
					return slot.Fill(this.Type);
				case 2:
					return this.Value.Fill(ref slot);
				case 3:
					return slot.Fill(this.ValueType);
				case 4:
					return this.SapFuncInstanceParamFlds.Fill(ref slot);
				default:
					throw new ArgumentException(@"Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		/// <summary>
		/// Created on first access and cached in the static field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification="Have no data to do with type paramters.")]
		public static Factory<InfPcSapTableInstanceParam, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification="Do not change! Internal and automatically run.")]
		private class NodeFactory : Factory<InfPcSapTableInstanceParam, Builder>
		{
			protected override InfPcSapTableInstanceParam CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcSapTableInstanceParam(ref location);
			}
			protected override InfPcSapTableInstanceParam CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcSapTableInstanceParam(text);
			}
			public override Builder CreateBuilder(InfPcSapTableInstanceParam node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Reads the attributes first, then the child elements, and leaves the reader past this
		/// element. Missing Name, Type or ValueType attributes stay null and are passed on to the
		/// emitter as they are.
		/// </summary>
		public static InfPcSapTableInstanceParam ReadFrom(XmlReader reader)
		{
			InfPcLiteral name = null;
			InfPcLiteral type = null;
			InfPcLiteral value = null;
			InfPcLiteral valueType = null;
			List<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds;
			// Each attribute value becomes a literal before its name is checked. An unknown
			// attribute, for example Extra="1", throws "Unexpected attribute Extra".
			for (int ai = 0; ai < reader.AttributeCount; ai++)
			{
				reader.MoveToAttribute(ai);
				InfPcLiteral val = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "Name":
						name = val;
						break;
					case "Type":
						type = val;
						break;
					case "Value":
						value = val;
						break;
					case "ValueType":
						valueType = val;
						break;
					default:
						throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// Returns from the last attribute to the element, so that IsEmptyElement and
			// ReadStartElement see the element itself.
			reader.MoveToElement();
			sapFuncInstanceParamFlds = new List<InfPcSapFuncInstanceParamFld>();
			// A self-closing element has no end tag, so ReadStartElement and ReadEndElement would
			// fail on it. The else branch just steps past it.
			if (!reader.IsEmptyElement)
			{
				reader.ReadStartElement();
				while (reader.NodeType != XmlNodeType.EndElement)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// A case-sensitive match. Any other element is skipped with its whole
						// subtree, and text, whitespace and comments are stepped over one node at
						// a time.
						if (reader.Name == "SAPFUNCINSTANCEPARAMFLD")
						{
							sapFuncInstanceParamFlds.Add(InfPcSapFuncInstanceParamFld.ReadFrom(reader));
						}
						else
						{
							reader.Skip();
						}
					}
					else
					{
						reader.Read();
					}
				}
				reader.ReadEndElement();
			}
			else reader.Read(); // advance to the next node
			// An absent Value becomes an empty Option rather than an Option holding null.
			return InfPcEmit.Instance.CreateSapTableInstanceParam(
				name,
				type,
				(value == null ? Option<InfPcLiteral>.Empty : value),
				valueType,
				sapFuncInstanceParamFlds.ToArray()
			);
		}

		/// <summary>
		/// Writes Name, Type, ValueType and then Value (only when present), followed by each field
		/// in order. ReadFrom accepts the attributes in any order, so this output reads back to the
		/// same children.
		/// </summary>
		public override void WriteTo(XmlWriter/*!*/ writer)
		{
			writer.WriteStartElement("SAPTABLEINSTANCEPARAM");
			writer.WriteAttributeString("Name", this.Name.Value.AsString());
			writer.WriteAttributeString("Type", this.Type.Value.AsString());
			writer.WriteAttributeString("ValueType", this.ValueType.Value.AsString());
			this.Value.IfSome(value => {writer.WriteAttributeString("Value", value.Value.AsString());});
			foreach (var child_SapFuncInstanceParamFlds in this.SapFuncInstanceParamFlds)
			{
				child_SapFuncInstanceParamFlds.WriteTo(writer);
			}
			writer.WriteEndElement();
		}

		// Copy with
		[ExcludeFromCodeCoverage]
		public InfPcSapTableInstanceParam Copy(
			InfPcLiteral name = null,
			InfPcLiteral type = null,
			Option<InfPcLiteral>? value = null,
			InfPcLiteral valueType = null,
			Sequence<InfPcSapFuncInstanceParamFld> sapFuncInstanceParamFlds = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this node's member, so Copy cannot clear a required member.
			// Value is an Option<>? so that passing nothing keeps the current value, while passing
			// an empty Option clears it.
			var res = InfPcEmit.Instance.CreateSapTableInstanceParam(
				name ?? this.Name,
				type ?? this.Type,
				value.HasValue ? value.Value : this.Value,
				valueType ?? this.ValueType,
				sapFuncInstanceParamFlds ?? this.SapFuncInstanceParamFlds
			);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Rebuilds the node with each child passed through the context, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateSapTableInstanceParam(
				ctx.Apply(this.Name),
				ctx.Apply(this.Type),
				ctx.Apply(this.Value),
				ctx.Apply(this.ValueType),
				ctx.Apply(this.SapFuncInstanceParamFlds)
			);
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so the serialization framework can discover it. Its
		/// Key tags this node type in the stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Needed to serialize ast nodes")]
		internal class Serializer: Compound.CompoundSerializer<InfPcSapTableInstanceParam>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(InfPcSapTableInstanceParam node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.Type);
				node.Value.Serialize(ctx);
				ctx.Write(node.ValueType);
				node.SapFuncInstanceParamFlds.Serialize(ctx);
			}
			/// <summary>
			/// Uses the filler constructor, so children are restored without the null check.
			/// </summary>
			protected override InfPcSapTableInstanceParam CreateObject(SerializerContext ctx)
			{
				return new InfPcSapTableInstanceParam(
					(InfPcLiteral)ctx.Read(),
					(InfPcLiteral)ctx.Read(),
					Option<InfPcLiteral>.Read(ctx),
					(InfPcLiteral)ctx.Read(),
					Sequence<InfPcSapFuncInstanceParamFld>.Read(ctx)
				, 0);
			}
		}
		/// <summary>
		/// Returned by Key to identify this node type to the serializer.
		/// </summary>
		private const long uniqueKey = 639276723730970626;
	}
}
