/*
 * Defines a link node with ten literal members held in readonly fields: nine are required and
 * PrimaryId is optional. ReadFrom builds the node from the attributes of an XML element, WriteTo
 * writes those attributes back, the nested Serializer round-trips the node through a
 * SerializerContext, and the nested Builder edits a node and rebuilds it. The internal
 * constructors check the required members with MemberValidation, which throws for the first null
 * member it finds; the protected constructors assign the fields without any check. GetSlot,
 * Replace, Copy, the serializer's write and read, and the Builder all list the members in the same
 * order, so adding or moving a member means changing every one of them together.
 */
using System.ComponentModel.Composition;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcSeblLink : InfPcCompound
	{
		/// <summary>
		/// Name through InterTable are the required members: the validating constructors reject
		/// null for any of them, and WriteTo dereferences each one without a check.
		/// </summary>
		public readonly InfPcLiteral Name;

		public readonly InfPcLiteral ParentBc;

		public readonly InfPcLiteral ChildBc;

		public readonly InfPcLiteral DestBcBaseTable;

		public readonly InfPcLiteral SrcCol;

		public readonly InfPcLiteral DestCol;

		public readonly InfPcLiteral InterChildCol;

		public readonly InfPcLiteral InterParentCol;

		public readonly InfPcLiteral InterTable;

		/// <summary>
		/// Empty when the source had no PRIMARYID attribute. WriteTo then leaves the attribute out,
		/// and GetSlot fills slot 9 through the Option itself.
		/// </summary>
		public readonly Option<InfPcLiteral> PrimaryId;

		#region Constants

		/// <summary>
		/// WriteTo does not use this name; it writes the element as LINK. ReadFrom never checks the
		/// element name, so it reads either form.
		/// </summary>
		public const string NodeName = "SeblLink";
		#endregion

		#region Node Factory

		/// <summary>
		/// Created on first access to the Factory property and then reused.
		/// </summary>
		private static NodeFactory factory;

		#endregion

		#region XML Read

		/// <summary>
		/// Expects the reader to be on the element's start tag and leaves it just past the element.
		/// For example, &lt;LINK NAME="a" PARENTBC="b" .../&gt; is read fully, and the reader stops
		/// at the next sibling node.
		/// </summary>
		public static InfPcSeblLink ReadFrom(XmlReader reader)
		{
			InfPcLiteral nameLiteral = null;
			InfPcLiteral parentBcLiteral = null;
			InfPcLiteral childBcLiteral = null;
			InfPcLiteral destBcBaseTableLiteral = null;
			InfPcLiteral srcColLiteral = null;
			InfPcLiteral destColLiteral = null;
			InfPcLiteral interchildColLiteral = null;
			InfPcLiteral interparentColLiteral = null;
			InfPcLiteral intertableLiteral = null;
			InfPcLiteral primaryIdLiteral = null;
			// Attributes are visited by index. If a name repeats, the later value overwrites the
			// earlier one in its local variable.
			for (int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				// The value becomes a literal before its attribute name is checked, so an unknown
				// attribute is still converted before the default branch throws.
				var valAsLiteral = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "NAME":
						nameLiteral = valAsLiteral;
						break;
					case "PARENTBC":
						parentBcLiteral = valAsLiteral;
						break;
					case "CHILDBC":
						childBcLiteral = valAsLiteral;
						break;
					case "DESTBCBASETABLE":
						destBcBaseTableLiteral = valAsLiteral;
						break;
					case "SRCCOL":
						srcColLiteral = valAsLiteral;
						break;
					case "DESTCOL":
						destColLiteral = valAsLiteral;
						break;
					case "INTERCHILDCOL":
						interchildColLiteral = valAsLiteral;
						break;
					case "INTERPARENTCOL":
						interparentColLiteral = valAsLiteral;
						break;
					case "INTERTABLE":
						intertableLiteral = valAsLiteral;
						break;
					case "PRIMARYID":
						primaryIdLiteral = valAsLiteral;
						break;
					default:
						// The switch compares names ordinally, so "name" or "Name" is rejected
						// here just like any other name outside the ten accepted ones.
						throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// Moves the reader back from the last attribute to the element, so that IsEmptyElement
			// and Read act on the element itself.
			reader.MoveToElement();
			// A self-closing element has no end tag, so a single Read moves past it and
			// ReadEndElement must not be called.
			if (reader.IsEmptyElement)
			{
				reader.Read();
				// Any attribute that was missing is passed as null. Only PRIMARYID is turned into
				// an Option, becoming Empty when it is absent.
				return InfPcEmit.Instance.CreateSeblLink(
			nameLiteral,
			parentBcLiteral,
			childBcLiteral,
			destBcBaseTableLiteral,
			srcColLiteral,
			destColLiteral,
			interchildColLiteral,
			interparentColLiteral,
			intertableLiteral,
			primaryIdLiteral == null ? Option<InfPcLiteral>.Empty : primaryIdLiteral);
			}
			reader.Read();
			// Text, whitespace and comment nodes inside the element are skipped. Any child element
			// aborts the read; for example, <LINK ...><X/></LINK> throws "Unexpected element X".
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Element)
					throw new System.InvalidOperationException("Unexpected element " + reader.Name);
				reader.Read();
			}
			// Consumes the end tag, so the reader finishes on the node after the element, just as
			// in the self-closing case.
			reader.ReadEndElement();
			return InfPcEmit.Instance.CreateSeblLink(
			nameLiteral,
			parentBcLiteral,
			childBcLiteral,
			destBcBaseTableLiteral,
			srcColLiteral,
			destColLiteral,
			interchildColLiteral,
			interparentColLiteral,
			intertableLiteral,
			primaryIdLiteral == null ? Option<InfPcLiteral>.Empty : primaryIdLiteral);
		}

		#endregion

		#region XML Write

		/// <summary>
		/// Writes the same attribute names that ReadFrom accepts, so ReadFrom can read the output
		/// back.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{

			writer.WriteStartElement("LINK");
			writer.WriteAttributeString("NAME", Name.Value.AsString());
			writer.WriteAttributeString("PARENTBC", ParentBc.Value.AsString());
			writer.WriteAttributeString("CHILDBC", ChildBc.Value.AsString());
			writer.WriteAttributeString("DESTBCBASETABLE", DestBcBaseTable.Value.AsString());
			writer.WriteAttributeString("SRCCOL", SrcCol.Value.AsString());
			writer.WriteAttributeString("DESTCOL", DestCol.Value.AsString());
			writer.WriteAttributeString("INTERCHILDCOL", InterChildCol.Value.AsString());
			writer.WriteAttributeString("INTERPARENTCOL", InterParentCol.Value.AsString());
			writer.WriteAttributeString("INTERTABLE", InterTable.Value.AsString());
			// PRIMARYID is written only when the Option holds a value, which matches ReadFrom
			// treating a missing attribute as Empty.
			PrimaryId.IfSome(value =>writer.WriteAttributeString("PRIMARYID", value.Value.AsString()));
			writer.WriteEndElement();
		}

		#endregion

		/// <summary>
		/// MemberValidation runs inside the chained constructor call. It either throws or returns
		/// true, so the conditional always passes name on, and no field is assigned when a member
		/// is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSeblLink(InfPcLiteral name, InfPcLiteral parentBc, InfPcLiteral childBc, InfPcLiteral destBcBaseTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral interChildCol, InfPcLiteral interParentCol, InfPcLiteral interTable, Option<InfPcLiteral> primaryId)
				: this(MemberValidation(name, parentBc, childBc, destBcBaseTable, srcCol, destCol, interChildCol, interParentCol, interTable) ? name : null, parentBc, childBc, destBcBaseTable, srcCol, destCol, interChildCol, interParentCol, interTable, primaryId, 0)
		{
		}
		/// <summary>
		/// Only the nine required members are checked; primaryId is an Option and may be Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral name, InfPcLiteral parentBc, InfPcLiteral childBc, InfPcLiteral destBcBaseTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral interChildCol, InfPcLiteral interParentCol, InfPcLiteral interTable)
		{
			// The null check follows declaration order, so only the first null member is reported.
			// For example, with name set and both parentBc and srcCol null, ParamName is
			// "ParentBc".
			string nullParam =
				name == null ? nameof(Name) :
				parentBc == null ? nameof(ParentBc) :
				childBc == null ? nameof(ChildBc) :
				destBcBaseTable == null ? nameof(DestBcBaseTable) :
				srcCol == null ? nameof(SrcCol) :
				destCol == null ? nameof(DestCol) :
				interChildCol == null ? nameof(InterChildCol) :
				interParentCol == null ? nameof(InterParentCol) :
				interTable == null ? nameof(InterTable) :
				null;
			if (nullParam != null)
				throw new System.ArgumentNullException(nullParam, "InfPcSeblLink must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int parameter only makes this overload's signature differ from the internal
		/// one. This constructor does no null checks and is the one the Serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSeblLink(InfPcLiteral name, InfPcLiteral parentBc, InfPcLiteral childBc, InfPcLiteral destBcBaseTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral interChildCol, InfPcLiteral interParentCol, InfPcLiteral interTable, Option<InfPcLiteral> primaryId, int __filler) : base(0)
		{
			Name = name;
			ParentBc = parentBc;
			ChildBc = childBc;
			DestBcBaseTable = destBcBaseTable;
			SrcCol = srcCol;
			DestCol = destCol;
			InterChildCol = interChildCol;
			InterParentCol = interParentCol;
			InterTable = interTable;
			PrimaryId = primaryId;
		}

		/// <summary>
		/// Same validation as the constructor above, but it keeps the source location by forwarding
		/// it to the protected location constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSeblLink(InfPcLiteral name, InfPcLiteral parentBc, InfPcLiteral childBc, InfPcLiteral destBcBaseTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral interChildCol, InfPcLiteral interParentCol, InfPcLiteral interTable, Option<InfPcLiteral> primaryId, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(name, parentBc, childBc, destBcBaseTable, srcCol, destCol, interChildCol, interParentCol, interTable) ? name : null, parentBc, childBc, destBcBaseTable, srcCol, destCol, interChildCol, interParentCol, interTable, primaryId)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcSeblLink(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral parentBc, InfPcLiteral childBc, InfPcLiteral destBcBaseTable, InfPcLiteral srcCol, InfPcLiteral destCol, InfPcLiteral interChildCol, InfPcLiteral interParentCol, InfPcLiteral interTable, Option<InfPcLiteral> primaryId)
				: base(ref locationInfo, false)
		{
			Name = name;
			ParentBc = parentBc;
			ChildBc = childBc;
			DestBcBaseTable = destBcBaseTable;
			SrcCol = srcCol;
			DestCol = destCol;
			InterChildCol = interChildCol;
			InterParentCol = interParentCol;
			InterTable = interTable;
			PrimaryId = primaryId;
		}

		/// <summary>
		/// This constructor, and the Sequence and ref-location constructors below, assign no
		/// members, so every member field stays null. NodeFactory uses the last two to create error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSeblLink(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal InfPcSeblLink(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal InfPcSeblLink(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected InfPcSeblLink(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return InfPcConstants.SeblLink; } }

		/// <summary>
		/// The indexes follow the member declaration order, and SlotCount must stay equal to the
		/// number of cases. Slot 9 is filled by the Option, which handles the Empty case.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Name);
				case 1: return slot.Fill(ParentBc);
				case 2: return slot.Fill(ChildBc);
				case 3: return slot.Fill(DestBcBaseTable);
				case 4: return slot.Fill(SrcCol);
				case 5: return slot.Fill(DestCol);
				case 6: return slot.Fill(InterChildCol);
				case 7: return slot.Fill(InterParentCol);
				case 8: return slot.Fill(InterTable);
				case 9: return PrimaryId.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles, 0 through 9.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 10; } }

		#region Node Factory

		/// <summary>
		/// Creates error nodes from a location or from raw text, and creates Builders that start
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcSeblLink, Builder>
		{
			protected override InfPcSeblLink CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcSeblLink(ref location);
			}

			protected override InfPcSeblLink CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcSeblLink(text);
			}

			public override Builder CreateBuilder(InfPcSeblLink node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<InfPcSeblLink, Builder> Factory
		{
			// Created lazily on first read; later reads return the same instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion

		#region Copy

		/// <summary>
		/// Each null argument keeps the current member, so Copy cannot clear a required member. For
		/// primaryId, leaving it as default (null) keeps PrimaryId, while passing
		/// Option&lt;InfPcLiteral&gt;.Empty clears it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcSeblLink Copy(
			InfPcLiteral name = null,
			InfPcLiteral parentBc = null,
			InfPcLiteral childBc = null,
			InfPcLiteral destBcBaseTable = null,
			InfPcLiteral srcCol = null,
			InfPcLiteral destCol = null,
			InfPcLiteral interChildCol = null,
			InfPcLiteral interParentCol = null,
			InfPcLiteral interTable = null,
			Option<InfPcLiteral>? primaryId = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For example, Copy(srcCol: x) builds a node equal to this one except that SrcCol is
			// x. TrackCopy then links the new node to this one using the optional token source.
			var newNode = InfPcEmit.Instance.CreateSeblLink(name ?? Name, parentBc ?? ParentBc, childBc ?? ChildBc, destBcBaseTable ?? DestBcBaseTable, srcCol ?? SrcCol, destCol ?? DestCol, interChildCol ?? InterChildCol, interParentCol ?? InterParentCol, interTable ?? InterTable, primaryId.HasValue ? primaryId.Value : PrimaryId);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		#endregion

		/// <summary>
		/// Passes every member, including the PrimaryId Option, through the replacer context and
		/// creates a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateSeblLink(ctx.Apply(Name), ctx.Apply(ParentBc), ctx.Apply(ChildBc), ctx.Apply(DestBcBaseTable), ctx.Apply(SrcCol), ctx.Apply(DestCol), ctx.Apply(InterChildCol), ctx.Apply(InterParentCol), ctx.Apply(InterTable), ctx.Apply(PrimaryId));
		}

		#region Serialization Code

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. Key identifies which serializer handles
		/// this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfPcSeblLink>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject exactly. The Option
			/// serializes itself last.
			/// </summary>
			protected override void WriteChildren(InfPcSeblLink node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.ParentBc);
				ctx.Write(node.ChildBc);
				ctx.Write(node.DestBcBaseTable);
				ctx.Write(node.SrcCol);
				ctx.Write(node.DestCol);
				ctx.Write(node.InterChildCol);
				ctx.Write(node.InterParentCol);
				ctx.Write(node.InterTable);
				node.PrimaryId.Serialize(ctx);
			}

			protected override InfPcSeblLink CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the nine ctx.Read calls take values in
				// the order WriteChildren wrote them. The required members are not null-checked on
				// this path.
				return new InfPcSeblLink((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), 0);
			}
		}
		#endregion

		/// <summary>
		/// Returned by Serializer.Key to tie serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723730843240L;

		#region Node Builder

		/// <summary>
		/// Holds each member in a Member&lt;InfPcLiteral&gt;, which stores either a value or a
		/// nested builder. The Get…Builder, Set…Builder and Get…Slot methods give access to a
		/// member in those three forms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcSeblLink>
		{
			Member<InfPcLiteral> name;

			public InfPcLiteral Name
			{
				get { return name.Value; }
				// The nine required setters reject null right away. Only the PrimaryId setter
				// accepts null, which stands for an absent value.
				set { name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); }
			}
			/// <summary>
			/// Returns the nested builder for this member through GetBuilder, creating it with the
			/// factory if needed, so a member can be edited in place before BuildImpl runs.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				name.SetBuilder(builder, this);
			}
			/// <summary>
			/// The proxy takes the member by ref, so writes through it change this builder's field
			/// and not a copy of it.
			/// </summary>
			public MemberProxy<InfPcLiteral> GetNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.name);
			}

			Member<InfPcLiteral> parentBc;

			public InfPcLiteral ParentBc
			{
				get { return parentBc.Value; }
				set { parentBc.SetValue(value ?? throw new System.ArgumentNullException("value", "ParentBc value can't be null."), this); }
			}
			public TBuilder GetParentBcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref parentBc);
			}
			public void SetParentBcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				parentBc.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetParentBcSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.parentBc);
			}

			Member<InfPcLiteral> childBc;

			public InfPcLiteral ChildBc
			{
				get { return childBc.Value; }
				set { childBc.SetValue(value ?? throw new System.ArgumentNullException("value", "ChildBc value can't be null."), this); }
			}
			public TBuilder GetChildBcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref childBc);
			}
			public void SetChildBcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				childBc.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetChildBcSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.childBc);
			}

			Member<InfPcLiteral> destBcBaseTable;

			public InfPcLiteral DestBcBaseTable
			{
				get { return destBcBaseTable.Value; }
				set { destBcBaseTable.SetValue(value ?? throw new System.ArgumentNullException("value", "DestBcBaseTable value can't be null."), this); }
			}
			public TBuilder GetDestBcBaseTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref destBcBaseTable);
			}
			public void SetDestBcBaseTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				destBcBaseTable.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDestBcBaseTableSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.destBcBaseTable);
			}

			Member<InfPcLiteral> srcCol;

			public InfPcLiteral SrcCol
			{
				get { return srcCol.Value; }
				set { srcCol.SetValue(value ?? throw new System.ArgumentNullException("value", "SrcCol value can't be null."), this); }
			}
			public TBuilder GetSrcColBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref srcCol);
			}
			public void SetSrcColBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				srcCol.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetSrcColSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.srcCol);
			}

			Member<InfPcLiteral> destCol;

			public InfPcLiteral DestCol
			{
				get { return destCol.Value; }
				set { destCol.SetValue(value ?? throw new System.ArgumentNullException("value", "DestCol value can't be null."), this); }
			}
			public TBuilder GetDestColBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref destCol);
			}
			public void SetDestColBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				destCol.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDestColSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.destCol);
			}

			Member<InfPcLiteral> interChildCol;

			public InfPcLiteral InterChildCol
			{
				get { return interChildCol.Value; }
				set { interChildCol.SetValue(value ?? throw new System.ArgumentNullException("value", "InterChildCol value can't be null."), this); }
			}
			public TBuilder GetInterChildColBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref interChildCol);
			}
			public void SetInterChildColBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				interChildCol.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetInterChildColSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.interChildCol);
			}

			Member<InfPcLiteral> interParentCol;

			public InfPcLiteral InterParentCol
			{
				get { return interParentCol.Value; }
				set { interParentCol.SetValue(value ?? throw new System.ArgumentNullException("value", "InterParentCol value can't be null."), this); }
			}
			public TBuilder GetInterParentColBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref interParentCol);
			}
			public void SetInterParentColBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				interParentCol.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetInterParentColSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.interParentCol);
			}

			Member<InfPcLiteral> interTable;

			public InfPcLiteral InterTable
			{
				get { return interTable.Value; }
				set { interTable.SetValue(value ?? throw new System.ArgumentNullException("value", "InterTable value can't be null."), this); }
			}
			public TBuilder GetInterTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref interTable);
			}
			public void SetInterTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				interTable.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetInterTableSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.interTable);
			}

			Member<InfPcLiteral> primaryId;

			public InfPcLiteral PrimaryId
			{
				get { return primaryId.Value; }
				// A null value here means no PrimaryId, so this setter does not throw, unlike the
				// others.
				set { primaryId.SetValue(value, this); }
			}
			public TBuilder GetPrimaryIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref primaryId);
			}
			public void SetPrimaryIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
			{
				primaryId.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetPrimaryIdSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.primaryId);
			}

			/// <summary>
			/// With no origin, every member starts unset, and BuildImpl's non-origin path then
			/// reports any member still missing.
			/// </summary>
			public Builder(InfPcSeblLink origin = null) : base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
					parentBc.Value = origin.ParentBc;
					childBc.Value = origin.ChildBc;
					destBcBaseTable.Value = origin.DestBcBaseTable;
					srcCol.Value = origin.SrcCol;
					destCol.Value = origin.DestCol;
					interChildCol.Value = origin.InterChildCol;
					interParentCol.Value = origin.InterParentCol;
					interTable.Value = origin.InterTable;
					// primaryId is copied only when it is present; otherwise its Member stays at
					// its default.
					if (origin.PrimaryId.HasValue)
						primaryId.Value = origin.PrimaryId.Value;
				}
			}

			public override int TypeId { get { return InfPcConstants.SeblLink; } }

			/// <summary>
			/// A nested builder takes priority over a stored value for primaryId in both branches:
			/// if one is set, its Build result is used instead of primaryId.Value.
			/// </summary>
			protected override InfPcSeblLink BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the node is rebuilt through Copy, so any member whose
					// GetValue returns null falls back to the origin's value through Copy's ??
					// rule. primaryId is always passed as a non-null Option, so it replaces the
					// origin's value instead of falling back.
					return Origin.Copy(name.GetValue(), parentBc.GetValue(), childBc.GetValue(), destBcBaseTable.GetValue(), srcCol.GetValue(), destCol.GetValue(), interChildCol.GetValue(), interParentCol.GetValue(), interTable.GetValue(), Option.New((this.primaryId.Builder as IBuilder<InfPcLiteral>)?.Build() ?? this.primaryId.Value), CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin there is nothing to fall back to, so every required
						// member has to be supplied by this builder.
						return InfPcEmit.Instance.SeblLink(name.GetValue(), parentBc.GetValue(), childBc.GetValue(), destBcBaseTable.GetValue(), srcCol.GetValue(), destCol.GetValue(), interChildCol.GetValue(), interParentCol.GetValue(), interTable.GetValue(), (this.primaryId.Builder as IBuilder<InfPcLiteral>)?.Build() ?? this.primaryId.Value);
					}
					catch (System.ArgumentNullException missingValueException)
					{
						// Turns the ArgumentNullException for an unset member into the exception
						// GetMissingMemberException returns for a missing builder member.
						throw GetMissingMemberException(missingValueException);
					}
				}
			}
		}
		#endregion
	}
}
