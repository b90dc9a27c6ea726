using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
	/// <summary>
	/// Immutable node for one connection reference. The five required literals are never null once
	/// built through the validating constructors, while the three optional literals live in Option
	/// wrappers and may be empty.
	/// </summary>
	public class InfPcConnectionReference : InfPcCompound
	{
		public readonly InfPcLiteral CnxRefName;
		public readonly InfPcLiteral ConnectionType;
		public readonly InfPcLiteral ConnectionSubType;
		public readonly InfPcLiteral ConnectionNumber;
		public readonly InfPcLiteral ConnectionName;
		public readonly Option<InfPcLiteral> PartitionName;
		public readonly Option<InfPcLiteral> Variable;
		public readonly Option<InfPcLiteral> ComponentVersion;
		public readonly Sequence<InfPcAttribute> Attributes;

		public const string NodeName = "ConnectionReference";

		private static NodeFactory factory;
		/// <summary>
		/// Key that identifies this node type's records to the serializer. Data written under one
		/// key can only be read back by a serializer reporting the same key, so keep this value
		/// stable once data exists.
		/// </summary>
		private const long uniqueKey = 639276723730730616;

		/// <summary>
		/// Reads one connection-reference element with its XML attributes and nested ATTRIBUTE
		/// children, and leaves the reader positioned after the element.
		/// </summary>
		public static InfPcConnectionReference ReadFrom(System.Xml.XmlReader reader)
		{
			// These locals stay null for any XML attribute the element lacks. For the optional
			// ones, null becomes an empty Option below.
			InfPcLiteral CnxRefName = default;
			InfPcLiteral ConnectionType = default;
			InfPcLiteral ConnectionSubType = default;
			InfPcLiteral ConnectionNumber = default;
			InfPcLiteral ConnectionName = default;
			InfPcLiteral PartitionName = default;
			InfPcLiteral Variable = default;
			InfPcLiteral ComponentVersion = default;

			// Any attribute name outside the eight known ones throws, so a new attribute in the
			// input needs its own case here. A repeated attribute would overwrite the earlier
			// value.
			for (int i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "CNXREFNAME":
						CnxRefName = value;
						break;
					case "CONNECTIONTYPE":
						ConnectionType = value;
						break;
					case "CONNECTIONSUBTYPE":
						ConnectionSubType = value;
						break;
					case "CONNECTIONNUMBER":
						ConnectionNumber = value;
						break;
					case "CONNECTIONNAME":
						ConnectionName = value;
						break;
					case "PARTITIONNAME":
						PartitionName = value;
						break;
					case "VARIABLE":
						Variable = value;
						break;
					case "COMPONENTVERSION":
						ComponentVersion = value;
						break;

					default:
						throw new System.InvalidOperationException($"Unexpected attribute {reader.Name}");
				}
			}

			// After walking the attributes the reader sits on the last attribute. It must return
			// to the element before IsEmptyElement and ReadStartElement can test or consume it.
			reader.MoveToElement();
			// A self-closing element has no children and no end tag. A single Read moves past it,
			// and the node gets an empty attribute list.
			if (reader.IsEmptyElement)
			{
				reader.Read();

				return InfPcEmit.Instance.CreateConnectionReference(
				cnxRefName: CnxRefName,
				connectionType: ConnectionType,
				connectionSubType: ConnectionSubType,
				connectionNumber: ConnectionNumber,
				connectionName: ConnectionName,
				partitionName: PartitionName != null ?
					PartitionName : Option<InfPcLiteral>.Empty,
				variable: Variable != null ?
					Variable : Option<InfPcLiteral>.Empty,
				componentVersion: ComponentVersion != null ?
					ComponentVersion : Option<InfPcLiteral>.Empty,
				attributes: new InfPcAttribute[0]);
			}

			// Consumes the start tag so the loop below begins at the first child node.
			reader.ReadStartElement();

			var Attributes = new List<InfPcAttribute>();
			// Stops at this element's own end tag. Each nested ATTRIBUTE read must consume its
			// whole element, or this loop would see that child's end tag and stop early.
			while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
			{
				// Only element children are checked. Whitespace, comments and other non-element
				// nodes are skipped by the Read in the else branch.
				if (reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "ATTRIBUTE":
							Attributes.Add(InfPcAttribute.ReadFrom(reader));
							break;
						default:
							// Any child element other than ATTRIBUTE throws, so unexpected nesting
							// fails instead of being dropped.
							throw new System.InvalidOperationException($"Unexpected element {reader.Name}");
					}
				}
				else
				{
					reader.Read();
				}
			}
			// Consumes the end tag so the caller resumes at the next sibling.
			reader.ReadEndElement();

			return InfPcEmit.Instance.CreateConnectionReference(
				cnxRefName: CnxRefName,
				connectionType: ConnectionType,
				connectionSubType: ConnectionSubType,
				connectionNumber: ConnectionNumber,
				connectionName: ConnectionName,
				partitionName: PartitionName != null ?
					PartitionName : Option<InfPcLiteral>.Empty,
				variable: Variable != null ?
					Variable : Option<InfPcLiteral>.Empty,
				componentVersion: ComponentVersion != null ?
					ComponentVersion : Option<InfPcLiteral>.Empty,
				attributes: Attributes.ToArray());
		}

		/// <summary>
		/// Writes the node back as XML. The required attributes are always written, the optional
		/// ones only when present, and child ATTRIBUTE elements follow. All attributes must come
		/// before the first child, because XmlWriter does not accept attributes after content.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("CONNECTIONREFERENCE");
			writer.WriteAttributeString("CNXREFNAME", CnxRefName.Value.AsString());
			writer.WriteAttributeString("CONNECTIONTYPE", ConnectionType.Value.AsString());
			writer.WriteAttributeString("CONNECTIONSUBTYPE", ConnectionSubType.Value.AsString());
			writer.WriteAttributeString("CONNECTIONNUMBER", ConnectionNumber.Value.AsString());
			writer.WriteAttributeString("CONNECTIONNAME", ConnectionName.Value.AsString());
			// An empty Option writes nothing. Reading the output back therefore gives an empty
			// Option again.
			PartitionName.IfSome(value => writer.WriteAttributeString("PARTITIONNAME", value.Value.AsString()));
			Variable.IfSome(value => writer.WriteAttributeString("VARIABLE", value.Value.AsString()));
			ComponentVersion.IfSome(value => writer.WriteAttributeString("COMPONENTVERSION", value.Value.AsString()));

			foreach (var item in Attributes)
			{
				item.WriteTo(writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Validating constructor. It runs MemberValidation inside the constructor-chaining call,
		/// so a null required member throws before any field is assigned. The ternary always yields
		/// CnxRefName, because MemberValidation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcConnectionReference(InfPcLiteral CnxRefName, InfPcLiteral ConnectionType, InfPcLiteral ConnectionSubType, InfPcLiteral ConnectionNumber, InfPcLiteral ConnectionName, Option<InfPcLiteral> PartitionName, Option<InfPcLiteral> Variable, Option<InfPcLiteral> ComponentVersion, Sequence<InfPcAttribute> Attributes) : this(MemberValidation(CnxRefName, ConnectionType, ConnectionSubType, ConnectionNumber, ConnectionName, Attributes) ? CnxRefName : default, ConnectionType, ConnectionSubType, ConnectionNumber, ConnectionName, PartitionName, Variable, ComponentVersion, Attributes, 0)
		{
		}

		/// <summary>
		/// Names the first null required member in declaration order. For example, if both
		/// ConnectionType and Attributes are null, the exception names ConnectionType. The Option
		/// members are not checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral CnxRefName, InfPcLiteral ConnectionType, InfPcLiteral ConnectionSubType, InfPcLiteral ConnectionNumber, InfPcLiteral ConnectionName, Sequence<InfPcAttribute> Attributes)
		{
			string nullMemberName = (CnxRefName == null) ? nameof(CnxRefName)
				 : (ConnectionType == null) ? nameof(ConnectionType)
				 : (ConnectionSubType == null) ? nameof(ConnectionSubType)
				 : (ConnectionNumber == null) ? nameof(ConnectionNumber)
				 : (ConnectionName == null) ? nameof(ConnectionName)
				 : (Attributes == null) ? nameof(Attributes)
				 : null;
			if (nullMemberName != null)
			{
				throw new System.ArgumentNullException(nullMemberName, $"{nameof(InfPcConnectionReference)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Non-validating constructor. The trailing int only tells this overload apart from the
		/// validating one. The deserializer calls it directly, so deserialized data skips the null
		/// checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcConnectionReference(InfPcLiteral CnxRefName, InfPcLiteral ConnectionType, InfPcLiteral ConnectionSubType, InfPcLiteral ConnectionNumber, InfPcLiteral ConnectionName, Option<InfPcLiteral> PartitionName, Option<InfPcLiteral> Variable, Option<InfPcLiteral> ComponentVersion, Sequence<InfPcAttribute> Attributes, int __filler) : base(0)
		{
			this.CnxRefName = CnxRefName;
			this.ConnectionType = ConnectionType;
			this.ConnectionSubType = ConnectionSubType;
			this.ConnectionNumber = ConnectionNumber;
			this.ConnectionName = ConnectionName;
			this.PartitionName = PartitionName;
			this.Variable = Variable;
			this.ComponentVersion = ComponentVersion;
			this.Attributes = Attributes;
		}

		/// <summary>
		/// Validating constructor that also records a source location. The null check runs first,
		/// for the same reason as in the constructor without a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcConnectionReference(InfPcLiteral CnxRefName, InfPcLiteral ConnectionType, InfPcLiteral ConnectionSubType, InfPcLiteral ConnectionNumber, InfPcLiteral ConnectionName, Option<InfPcLiteral> PartitionName, Option<InfPcLiteral> Variable, Option<InfPcLiteral> ComponentVersion, Sequence<InfPcAttribute> Attributes, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(CnxRefName, ConnectionType, ConnectionSubType, ConnectionNumber, ConnectionName, Attributes) ? CnxRefName : default, ConnectionType, ConnectionSubType, ConnectionNumber, ConnectionName, PartitionName, Variable, ComponentVersion, Attributes)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcConnectionReference(ref Zenletia.Common.AST.LocationInfo locationInfo, InfPcLiteral CnxRefName, InfPcLiteral ConnectionType, InfPcLiteral ConnectionSubType, InfPcLiteral ConnectionNumber, InfPcLiteral ConnectionName, Option<InfPcLiteral> PartitionName, Option<InfPcLiteral> Variable, Option<InfPcLiteral> ComponentVersion, Sequence<InfPcAttribute> Attributes) : base(ref locationInfo, false)
		{
			this.CnxRefName = CnxRefName;
			this.ConnectionType = ConnectionType;
			this.ConnectionSubType = ConnectionSubType;
			this.ConnectionNumber = ConnectionNumber;
			this.ConnectionName = ConnectionName;
			this.PartitionName = PartitionName;
			this.Variable = Variable;
			this.ComponentVersion = ComponentVersion;
			this.Attributes = Attributes;
		}

		/// <summary>
		/// These constructors build nodes with no member values set. The error flag passed to the
		/// base separates error nodes from nodes made from source text or a single atom.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcConnectionReference(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal InfPcConnectionReference(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal InfPcConnectionReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected InfPcConnectionReference(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => InfPcConstants.ConnectionReference;

		/// <summary>
		/// Exposes the children by position. Indices 0 to 8 must stay in step with SlotCount, and
		/// any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(CnxRefName);
				case 1:
					return slot.Fill(ConnectionType);
				case 2:
					return slot.Fill(ConnectionSubType);
				case 3:
					return slot.Fill(ConnectionNumber);
				case 4:
					return slot.Fill(ConnectionName);
				case 5:
					return PartitionName.Fill(ref slot);
				case 6:
					return Variable.Fill(ref slot);
				case 7:
					return ComponentVersion.Fill(ref slot);
				case 8:
					return Attributes.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 9;

		/// <summary>
		/// The factory is created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public  static new Factory<InfPcConnectionReference, InfPcConnectionReference.Builder> Factory => factory != null ? factory : factory = new NodeFactory();

		/// <summary>
		/// A null argument keeps this node's current value, so Copy cannot set a required literal
		/// to null. The Option parameters are nullable, so passing an explicit empty Option clears
		/// an optional member, while leaving them null keeps the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new InfPcConnectionReference Copy(InfPcLiteral cnxRefName = default(InfPcLiteral), InfPcLiteral connectionType = default(InfPcLiteral), InfPcLiteral connectionSubType = default(InfPcLiteral), InfPcLiteral connectionNumber = default(InfPcLiteral), InfPcLiteral connectionName = default(InfPcLiteral), Option<InfPcLiteral>? partitionName = null, Option<InfPcLiteral>? variable = null, Option<InfPcLiteral>? componentVersion = null, Sequence<InfPcAttribute> attributes = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var nodeCopy = InfPcEmit.Instance.CreateConnectionReference(cnxRefName ?? this.CnxRefName, connectionType ?? this.ConnectionType, connectionSubType ?? this.ConnectionSubType, connectionNumber ?? this.ConnectionNumber, connectionName ?? this.ConnectionName, partitionName != null ? partitionName.Value : this.PartitionName, variable != null ? variable.Value : this.Variable, componentVersion != null ? componentVersion.Value : this.ComponentVersion, attributes ?? this.Attributes);
			// Links the copy to this node through the optional tracker source so later passes can
			// relate the two.
			TrackCopy(nodeCopy, trackerTokenSource);

			return nodeCopy;
		}

		/// <summary>
		/// Builds a new node in which each child is passed through the replacer context, keeping
		/// the slot order used by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateConnectionReference(ctx.Apply(CnxRefName), ctx.Apply(ConnectionType), ctx.Apply(ConnectionSubType), ctx.Apply(ConnectionNumber), ctx.Apply(ConnectionName), ctx.Apply(PartitionName), ctx.Apply(Variable), ctx.Apply(ComponentVersion), ctx.Apply(Attributes));
		}

		/// <summary>
		/// Factory that makes error nodes from a location or from raw text, and builders that start
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcConnectionReference, InfPcConnectionReference.Builder>
		{
			protected override InfPcConnectionReference CreateErrorNode(ref LocationInfo location)
			{
				return new InfPcConnectionReference(ref location);
			}

			protected override InfPcConnectionReference CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new InfPcConnectionReference(text);
			}

			public override InfPcConnectionReference.Builder CreateBuilder(InfPcConnectionReference node)
			{
				return new InfPcConnectionReference.Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF so the serialization infrastructure can discover it as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfPcConnectionReference>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject exactly. Reordering,
			/// adding or removing a member breaks reading of data written in the old order.
			/// </summary>
			protected override void WriteChildren(InfPcConnectionReference node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.CnxRefName);
				ctx.Write(node.ConnectionType);
				ctx.Write(node.ConnectionSubType);
				ctx.Write(node.ConnectionNumber);
				ctx.Write(node.ConnectionName);
				(node.PartitionName).Serialize(ctx);
				(node.Variable).Serialize(ctx);
				(node.ComponentVersion).Serialize(ctx);
				(node.Attributes).Serialize(ctx);
			}

			/// <summary>
			/// Reads members in the same order WriteChildren wrote them. It calls the
			/// non-validating constructor, so it does not reject null required members.
			/// </summary>
			protected override InfPcConnectionReference CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new InfPcConnectionReference(
					CnxRefName: (InfPcLiteral)ctx.Read(),
					ConnectionType: (InfPcLiteral)ctx.Read(),
					ConnectionSubType: (InfPcLiteral)ctx.Read(),
					ConnectionNumber: (InfPcLiteral)ctx.Read(),
					ConnectionName: (InfPcLiteral)ctx.Read(),
					PartitionName: Option<InfPcLiteral>.Read(ctx),
					Variable: Option<InfPcLiteral>.Read(ctx),
					ComponentVersion: Option<InfPcLiteral>.Read(ctx),
					Attributes: Sequence<InfPcAttribute>.Read(ctx)
					, 0);
			}
		}

		/// <summary>
		/// Mutable builder for this node. Each member holds either a plain value or a child
		/// builder, and BuildImpl prefers the child builder when one is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<InfPcConnectionReference>
		{
			private BaseBuilder.Member<InfPcLiteral> cnxRefName;
			private BaseBuilder.Member<InfPcLiteral> connectionType;
			private BaseBuilder.Member<InfPcLiteral> connectionSubType;
			private BaseBuilder.Member<InfPcLiteral> connectionNumber;
			private BaseBuilder.Member<InfPcLiteral> connectionName;
			private BaseBuilder.Member<InfPcLiteral> partitionName;
			private BaseBuilder.Member<InfPcLiteral> variable;
			private BaseBuilder.Member<InfPcLiteral> componentVersion;
			private Sequence<InfPcAttribute> attributes;
			private SequenceBuilder<InfPcAttribute> attributesBuilder;

			/// <summary>
			/// With an origin, every member starts from that node's values. Empty optional members
			/// are left unset.
			/// </summary>
			public Builder(InfPcConnectionReference origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.cnxRefName.Value = origin.CnxRefName;
					this.connectionType.Value = origin.ConnectionType;
					this.connectionSubType.Value = origin.ConnectionSubType;
					this.connectionNumber.Value = origin.ConnectionNumber;
					this.connectionName.Value = origin.ConnectionName;
					if (origin.PartitionName.HasValue)
						this.partitionName.Value = origin.PartitionName.Value;
					if (origin.Variable.HasValue)
						this.variable.Value = origin.Variable.Value;
					if (origin.ComponentVersion.HasValue)
						this.componentVersion.Value = origin.ComponentVersion.Value;
					this.attributes = origin.Attributes;
				}
			}

			public override int TypeId => InfPcConstants.ConnectionReference;

			public InfPcLiteral CnxRefName
			{
				get
				{
					return this.cnxRefName.Value;
				}
				set
				{
					// Required member, so null is rejected right away rather than when the node is
					// built.
					this.cnxRefName.SetValue(value ?? throw new System.ArgumentNullException("value", "CnxRefName value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetCnxRefNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns the builder already stored for this member, or creates the first one
				// from the given factory.
				return (this as IBaseBuilder).GetBuilder(factory, ref this.cnxRefName);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetCnxRefNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.cnxRefName.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetCnxRefNameSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.cnxRefName);
			}

			public InfPcLiteral ConnectionType
			{
				get
				{
					return this.connectionType.Value;
				}
				set
				{
					this.connectionType.SetValue(value ?? throw new System.ArgumentNullException("value", "ConnectionType value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetConnectionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.connectionType);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetConnectionTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.connectionType.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetConnectionTypeSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.connectionType);
			}

			public InfPcLiteral ConnectionSubType
			{
				get
				{
					return this.connectionSubType.Value;
				}
				set
				{
					this.connectionSubType.SetValue(value ?? throw new System.ArgumentNullException("value", "ConnectionSubType value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetConnectionSubTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.connectionSubType);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetConnectionSubTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.connectionSubType.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetConnectionSubTypeSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.connectionSubType);
			}

			public InfPcLiteral ConnectionNumber
			{
				get
				{
					return this.connectionNumber.Value;
				}
				set
				{
					this.connectionNumber.SetValue(value ?? throw new System.ArgumentNullException("value", "ConnectionNumber value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetConnectionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.connectionNumber);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetConnectionNumberBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.connectionNumber.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetConnectionNumberSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.connectionNumber);
			}

			public InfPcLiteral ConnectionName
			{
				get
				{
					return this.connectionName.Value;
				}
				set
				{
					this.connectionName.SetValue(value ?? throw new System.ArgumentNullException("value", "ConnectionName value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetConnectionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.connectionName);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetConnectionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.connectionName.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetConnectionNameSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.connectionName);
			}

			public InfPcLiteral PartitionName
			{
				get
				{
					return this.partitionName.Value;
				}
				set
				{
					// Optional member, so unlike the required setters, null is passed through
					// without a check.
					this.partitionName.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.partitionName);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.partitionName.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetPartitionNameSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.partitionName);
			}

			public InfPcLiteral Variable
			{
				get
				{
					return this.variable.Value;
				}
				set
				{
					this.variable.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.variable);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.variable.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetVariableSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.variable);
			}

			public InfPcLiteral ComponentVersion
			{
				get
				{
					return this.componentVersion.Value;
				}
				set
				{
					this.componentVersion.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets an existing builder with the specified type or creates and initializes the first builder of the specified type.
			/// </summary>
			/// <typeparam name="TNode">Node type of the builder to retrieve or create.</typeparam>
			/// <typeparam name="TBuilder">Type of the builder to retrieve or create.</typeparam>
			/// <param name="factory">Factory object of the requested builder.</param>
			public TBuilder GetComponentVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.componentVersion);
			}

			/// <summary>
			/// Stores a builder instance to modify the child value.
			/// </summary>
			/// <typeparam name="TNode">Node type of the current builder value.</typeparam>
			/// <param name="builder">Child builder</param>
			public void SetComponentVersionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
			{
				this.componentVersion.SetBuilder(builder, this);
			}

			public MemberProxy<InfPcLiteral> GetComponentVersionSlot()
			{
				return CreateMemberProxy<InfPcConnectionReference.Builder, InfPcLiteral>(this, builder => ref builder.componentVersion);
			}

			/// <summary>
			/// Created on first use from the current attribute sequence. Once created, its result
			/// takes precedence over the Attributes property when the node is built.
			/// </summary>
			public SequenceBuilder<InfPcAttribute> AttributesBuilder
			{
				get
				{
					return attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(this.attributes));
				}
			}

			public Sequence<InfPcAttribute> Attributes
			{
				get
				{
					return this.attributes;
				}
				// Drops any existing sequence builder. Otherwise its older contents would override
				// the newly assigned sequence in BuildImpl.
				set
				{
					this.attributes = value;
					this.SetModified();
					this.attributesBuilder = null;
				}
			}

			/// <summary>
			/// Prefers a member's child builder over its stored value. With an origin, the result
			/// goes through Copy, so a member that yields null keeps the origin's value and the
			/// copy is tracked.
			/// </summary>
			protected override InfPcConnectionReference BuildImpl()
			{
				if (Origin != null)
				{
					// Option.New wraps each optional result so it reaches Copy's nullable Option
					// parameters as a value rather than null, which means "keep current".
					return Origin.Copy(cnxRefName: this.cnxRefName.GetValue(), connectionType: this.connectionType.GetValue(), connectionSubType: this.connectionSubType.GetValue(), connectionNumber: this.connectionNumber.GetValue(), connectionName: this.connectionName.GetValue(), partitionName: Option.New(this.partitionName.Builder?.Build() ?? this.partitionName.Value), variable: Option.New(this.variable.Builder?.Build() ?? this.variable.Value), componentVersion: Option.New(this.componentVersion.Builder?.Build() ?? this.componentVersion.Value), attributes: this.attributesBuilder?.Build() ?? this.attributes, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					// Without an origin, every required member must have been set. A null one
					// makes the node constructor throw ArgumentNullException.
					try
					{
						return InfPcEmit.Instance.ConnectionReference(cnxRefName: this.cnxRefName.GetValue(), connectionType: this.connectionType.GetValue(), connectionSubType: this.connectionSubType.GetValue(), connectionNumber: this.connectionNumber.GetValue(), connectionName: this.connectionName.GetValue(), partitionName: this.partitionName.Builder?.Build() ?? this.partitionName.Value, variable: this.variable.Builder?.Build() ?? this.variable.Value, componentVersion: this.componentVersion.Builder?.Build() ?? this.componentVersion.Value, attributes: this.attributesBuilder?.Build() ?? this.attributes);
					}
					catch (System.ArgumentNullException ex)
					{
						// Rethrows the null-argument failure through the base builder as its
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
