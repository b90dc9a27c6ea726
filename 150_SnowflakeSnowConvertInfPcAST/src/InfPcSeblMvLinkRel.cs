/*
 * Represents a node with one required literal, Field, and two optional literals, SrcMvLink and
 * DestMvLink. It converts that node to and from XML, a binary serializer and a mutable Builder.
 * ReadFrom turns each attribute into a literal and hands the three values to InfPcEmit. WriteTo
 * writes them back as attributes and leaves out any empty optional link. The members are readonly,
 * so Copy, Replace and Builder.BuildImpl produce new nodes instead of changing one. The member
 * order SrcMvLink, DestMvLink, Field is shared by GetSlot, SlotCount and both halves of
 * Serializer.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSeblMvLinkRel : InfPcCompound /* Common.AST.compound in seblmvlinkrel */
	{
		/// <summary>
		/// Empty when the XML element had no SrcMvLink attribute; it is slot 0 and the first
		/// serialized child.
		/// </summary>
		public readonly Option<InfPcLiteral> SrcMvLink; /* Data type: Option */
		public readonly Option<InfPcLiteral> DestMvLink; /* Data type: Option */
		/// <summary>
		/// Field is slot 2 and the last serialized child; the Builder refuses null for it.
		/// </summary>
		public readonly InfPcLiteral /* literal in seblmvlinkrel */ Field; /* Data type: InfPcLiteral */
		public const string NodeName = "SeblMvLinkRel"; /* override the AST element name for XML serialization */
		/// <summary>
		/// Expects the reader on the element's start tag. Each attribute value becomes a literal
		/// before its name is checked, and any name other than the three known ones throws
		/// InvalidOperationException. A missing Field attribute leaves _field null and passes it on
		/// unchanged.
		/// </summary>
		public static InfPcSeblMvLinkRel ReadFrom(XmlReader reader)
		{
			InfPcLiteral _srcMvLink = null;
			InfPcLiteral _destMvLink = null;
			InfPcLiteral /* literal in seblmvlinkrel */ _field = null;
			for (int i = 0; i < reader.AttributeCount; i++)
			{
				// After this call, Name and Value describe attribute i rather than the element.
				reader.MoveToAttribute(i);
				InfPcLiteral atom = InfPcEmit.Instance.LiteralFromString(System.Convert.ToString(reader.Value));
				switch (reader.Name)
				{
                    case "SrcMvLink":
						_srcMvLink = atom;
						break;
                    case "DestMvLink":
						_destMvLink = atom;
						break;
                    case "Field":
						_field = atom;
						break;
					default:
						throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// Returns from the last attribute to the element so that IsEmptyElement and
			// ReadStartElement inspect the element itself.
			reader.MoveToElement();
			// A self-closing element has no end tag, so one Read moves past it and the end-tag
			// handling below is skipped.
			if (reader.IsEmptyElement)
			{
				reader.Read();  // Advance to next node
				return InfPcEmit.Instance.SeblMvLinkRel(_field , (InfPcLiteral)(_srcMvLink is not null ? _srcMvLink : Option<InfPcLiteral>.Empty), (InfPcLiteral)(_destMvLink is not null ? _destMvLink : Option<InfPcLiteral>.Empty));
			}
			// Child content is consumed but ignored, because all of the node's data comes from
			// attributes.
			reader.ReadStartElement();
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				// Skip moves past each child node along with its whole subtree, until the closing
				// tag is reached.
				reader.Skip();
			}
			reader.ReadEndElement();
			return InfPcEmit.Instance.SeblMvLinkRel(_field , (InfPcLiteral)(_srcMvLink is not null ? _srcMvLink : Option<InfPcLiteral>.Empty), (InfPcLiteral)(_destMvLink is not null ? _destMvLink : Option<InfPcLiteral>.Empty));
		}
		/// <summary>
		/// Writes at most three attributes. An empty link writes nothing, so ReadFrom leaves that
		/// link empty when the output is read back. Field is always written.
		/// </summary>
		public override void /* override Common.AST.WriteTo in seblmvlinkrel */ WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement(NodeName);
			SrcMvLink.IfSome(link => writer.WriteAttributeString("SrcMvLink", link.Value.AsString()));
			DestMvLink.IfSome(link => writer.WriteAttributeString("DestMvLink", link.Value.AsString()));
			writer.WriteAttributeString("Field", (Field.Value.AsString()));
			writer.WriteEndElement();
		}
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		private static bool MemberValidation(InfPcLiteral /* literal in seblmvlinkrel */ field)
		{
			// Only Field is checked, because both links may be empty. A failure throws
			// ArgumentNullException named after Field instead of returning false.
			string mismatchName = null;
			if (field == null) mismatchName = nameof(Field);  /* check that the precondition is met */

			if (mismatchName != null) throw new System.ArgumentNullException(mismatchName, $"{nameof(InfPcSeblMvLinkRel)} must not contain null members.");  /* report the precondition that failed */
			return true;
		}
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		// Added: the forms InfPcEmit creates this node with (not in the first commit).
		internal InfPcSeblMvLinkRel(Option<InfPcLiteral> srcMvLink, Option<InfPcLiteral> destMvLink, InfPcLiteral /* literal in seblmvlinkrel */ field) : this(srcMvLink, destMvLink, field, 0) { }
		/// <summary>
		/// Reorders the arguments to reach the ref LocationInfo constructor, which passes isError
		/// false to the base.
		/// </summary>
		internal InfPcSeblMvLinkRel(Option<InfPcLiteral> srcMvLink, Option<InfPcLiteral> destMvLink, InfPcLiteral /* literal in seblmvlinkrel */ field, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, srcMvLink, destMvLink, field) { }

		/// <summary>
		/// __filler only tells this overload apart from the others, and its value is never read.
		/// Serializer.CreateObject builds nodes through this form.
		/// </summary>
		protected InfPcSeblMvLinkRel(Option<InfPcLiteral> srcMvLink, Option<InfPcLiteral> destMvLink, InfPcLiteral /* literal in seblmvlinkrel */ field, int __filler) : base(0)
		{
			SrcMvLink = srcMvLink;
			DestMvLink = destMvLink;
			Field = field;
		}
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected InfPcSeblMvLinkRel(ref LocationInfo locationInfo, Option<InfPcLiteral> srcMvLink, Option<InfPcLiteral> destMvLink, InfPcLiteral /* literal in seblmvlinkrel */ field) : base(ref locationInfo, false)
		{
			// Assigns the members as given, with no null check on Field.
			SrcMvLink = srcMvLink;
			DestMvLink = destMvLink;
			Field = field;
		}
		/// <summary>
		/// An error-node form that leaves all three members unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected InfPcSeblMvLinkRel(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) 
		{
		}
		/// <summary>
		/// Builds a node from raw text atoms; NodeFactory.CreateErrorNode(Sequence) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected internal InfPcSeblMvLinkRel(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>
		/// Passes isError true to the base; NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected internal InfPcSeblMvLinkRel(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected InfPcSeblMvLinkRel(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected override int AstType { get { return InfPcConstants.SeblMvLinkRel; } }
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected override int /* override Common.AST.GetSlot in seblmvlinkrel */ GetSlot(int index, ref Slot slot) 
		{
			// Index 0 is SrcMvLink, 1 is DestMvLink and 2 is Field, which must stay in step with
			// SlotCount of 3. Index 3 or any negative index throws ArgumentException.
			switch (index)
			{
				case 0: return SrcMvLink.Fill(ref slot);
				case 1: return DestMvLink.Fill(ref slot);
				case 2: return slot.Fill(Field);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected override int SlotCount { get { return 3; } }
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		private class NodeFactory : Factory<InfPcSeblMvLinkRel, Builder>
		{
			/// <summary>
			/// Both overloads return error nodes, built through the error constructors above.
			/// </summary>
			protected override InfPcSeblMvLinkRel /* compound in seblmvlinkrel */ CreateErrorNode(ref LocationInfo location) 
			{
				return new InfPcSeblMvLinkRel(ref location);
			}
			protected override InfPcSeblMvLinkRel CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcSeblMvLinkRel(text);
			}
            public override Builder CreateBuilder(InfPcSeblMvLinkRel node)
            {
                return new Builder(node);
            }
		}
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		public static Factory<InfPcSeblMvLinkRel, Builder> Factory
		{
			// A NodeFactory is created on first access and the same one is returned afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory /* seblmvlinkrel in SeblMvLinkRel */ factory;
		
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

        public InfPcSeblMvLinkRel Copy(
			Option<InfPcLiteral>? srcMvLink = default(Option<InfPcLiteral>?) /* Copy meta-procedure */, 
			Option<InfPcLiteral>? destMvLink = default(Option<InfPcLiteral>?) /* Copy meta-procedure */, 
			InfPcLiteral /* literal in seblmvlinkrel */ field = null /* Copy meta-procedure */ , 
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
			// A null Nullable argument keeps the current link, while an explicitly passed empty
			// Option clears it. For Field, null keeps the current value. For example, Copy(field:
			// f) keeps both links and replaces only Field.
			var replacement = InfPcEmit.Instance.CreateSeblMvLinkRel( 
				srcMvLink: srcMvLink.HasValue ? srcMvLink.Value: SrcMvLink, 
				destMvLink: destMvLink.HasValue ? destMvLink.Value: DestMvLink, 
				field: field ?? Field
            );
			// Records the link between this node and its replacement, using the token source,
			// which defaults to null.
			TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		protected override Compound Replace(ReplacerContext ctx)
		{
		    // Passes each member through the context in slot order and builds a new node, leaving
		    // this one unchanged.
		    return InfPcEmit.Instance.CreateSeblMvLinkRel( 
				srcMvLink: ctx.Apply(SrcMvLink), 
				destMvLink: ctx.Apply(DestMvLink), 
				field: ctx.Apply(Field)
			);
		}
		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<InfPcSeblMvLinkRel> 
		{
			/// <summary>
			/// Returns the constant uniqueKey, which identifies this node type's serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(InfPcSeblMvLinkRel node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject, or a child would be
				// read into the wrong member.
				node.SrcMvLink.Serialize(ctx);
				node.DestMvLink.Serialize(ctx);
				ctx.Write(node.Field);
			}
			protected override InfPcSeblMvLinkRel CreateObject(SerializerContext ctx) 
			{
				// Named arguments are evaluated left to right in the order written, so the three
				// reads consume the children in the order WriteChildren wrote them. These
				// arguments bypass InfPcEmit and go straight to the __filler constructor.
				return new InfPcSeblMvLinkRel(
					srcMvLink: Option<InfPcLiteral>.Read(ctx),
					destMvLink: Option<InfPcLiteral>.Read(ctx),
					field: (InfPcLiteral)ctx.Read()
                , __filler: 0
					);
			}
		}
		private const long uniqueKey = 639276723730847397;

		[ExcludeFromCodeCoverage] /* Suppress code coverage, code is generated*/

		public class Builder: CompoundBuilder<InfPcSeblMvLinkRel>
		{
			/// <summary>
			/// Seeds the members from origin. An empty link in origin leaves that member at its
			/// default.
			/// </summary>
			public Builder(InfPcSeblMvLinkRel origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.SrcMvLink.HasValue)
					{
						this.srcMvLink.Value = origin.SrcMvLink.Value;
					}
					if (origin.DestMvLink.HasValue)
					{
						this.destMvLink.Value = origin.DestMvLink.Value;
					}
					this.field.Value = origin.Field;
				}
			}

			public override int TypeId { get { return InfPcConstants.SeblMvLinkRel; } }
			
			private Member<InfPcLiteral> srcMvLink; /* BuilderMember:Option */

			public InfPcLiteral SrcMvLink
			{
				get { return srcMvLink.Value; }
				set { srcMvLink.SetValue(value, this); }
			}

			/// <summary>
			/// GetBuilder creates a child builder for the link through the factory, and BuildImpl
			/// prefers that builder's result over the stored value.
			/// </summary>
			public TBuilder GetSrcMvLinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			     where TNode : InfPcLiteral
			     where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref srcMvLink);
			}

			public void SetSrcMvLinkBuilder<TNode>(IAstBuilder<TNode> builder)
			     where TNode : InfPcLiteral
			{
				this.srcMvLink.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetSrcMvLinkSlot()
			{
			    // The static lambda returns a ref to the member, so the proxy reads and writes the
			    // builder's own field directly.
			    return CreateMemberProxy(this,
			        static (Builder builder) => ref builder.srcMvLink);
			}
			private Member<InfPcLiteral> destMvLink; /* BuilderMember:Option */

			public InfPcLiteral DestMvLink
			{
				get { return destMvLink.Value; }
				set { destMvLink.SetValue(value, this); }
			}

			public TBuilder GetDestMvLinkBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			     where TNode : InfPcLiteral
			     where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref destMvLink);
			}

			public void SetDestMvLinkBuilder<TNode>(IAstBuilder<TNode> builder)
			     where TNode : InfPcLiteral
			{
				this.destMvLink.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetDestMvLinkSlot()
			{
			    return CreateMemberProxy(this,
			        static (Builder builder) => ref builder.destMvLink);
			}
			private Member<InfPcLiteral> field; /* BuilderMember:Node */

			public InfPcLiteral Field
			{
				get { return this.field.Value; }
				// Unlike the links, Field throws ArgumentNullException when given null.
				set { this.field.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Field value can't be null."), this); }
			}

			public TBuilder GetFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			     where TNode : InfPcLiteral
			     where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
			    return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref field);
			}

			public void SetFieldBuilder<TNode>(IAstBuilder<TNode> builder)
			     where TNode : InfPcLiteral
			{
				this.field.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetFieldSlot()
			{
			    return CreateMemberProxy(this,
			        static (Builder builder) => ref builder.field);
			}

			/// <summary>
			/// With an origin, the changes go through Copy so that the copy is tracked. Both links
			/// are wrapped in Option.New and passed as values, so Copy takes both from the builder
			/// rather than from the origin. Without an origin, a new node is emitted from the
			/// builder's values.
			/// </summary>
			protected override InfPcSeblMvLinkRel BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						srcMvLink: Option.New(srcMvLink.Builder?.Build() ?? this.srcMvLink.Value), 
						destMvLink: Option.New(destMvLink.Builder?.Build() ?? this.destMvLink.Value), 
						field: this.field.GetValue(), 
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
					    return InfPcEmit.Instance.SeblMvLinkRel( 
					        field: this.field.GetValue(), 
							srcMvLink: srcMvLink.Builder?.Build() ?? this.srcMvLink.Value, 
							destMvLink: destMvLink.Builder?.Build() ?? this.destMvLink.Value
						);
					}
					catch (ArgumentNullException e)
					{
						// An ArgumentNullException raised while emitting, for example from an
						// unset member, is rethrown as the exception that
						// GetMissingMemberException builds from it.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
