/*
 * Represents one transform-field attribute definition as an immutable tree node with four required
 * literal children (Name, Type, DataType, Order) and two optional ones (Description,
 * DefaultValue). ReadFrom builds the node from the attributes of an XML element and WriteTo writes
 * the same attributes back, while the nested Serializer stores the six children in a fixed order
 * for the binary serializer. Slot access, Copy and Replace give generic tree walkers and rewriters
 * a way to read and rebuild the children. The nested Builder holds a mutable partial tree and
 * produces a node either from scratch or as a copy of an origin node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST {
	/// <summary>AST node</summary>
	public class InfPcTransformFieldAttrDef : InfPcCompound {
		/// <summary>Access to the child node named Name of type InfPcLiteral</summary>
		public readonly InfPcLiteral Name;
		/// <summary>Access to the child node named Type of type InfPcLiteral</summary>
		public readonly InfPcLiteral Type;
		/// <summary>Access to the child node named DataType of type InfPcLiteral</summary>
		public readonly InfPcLiteral DataType;
		/// <summary>Access to the child node named Order of type InfPcLiteral</summary>
		public readonly InfPcLiteral Order;
		/// <summary>Access to the child node named Description of type InfPcLiteral</summary>
		public readonly Option<InfPcLiteral> Description;
		/// <summary>Access to the child node named DefaultValue of type InfPcLiteral</summary>
		public readonly Option<InfPcLiteral> DefaultValue;
		public const string NodeName = "TransformFieldAttrDef";
		/// <summary>
		/// Reads the element's attributes while the reader sits on the element, then consumes its
		/// start tag. Each attribute value is turned into a literal first, so the attribute name
		/// only decides which child receives it; any name other than the six listed throws
		/// InvalidOperationException. An attribute that is absent leaves its local null, and the
		/// two optional ones become Option.Empty.
		/// </summary>
		public static InfPcTransformFieldAttrDef ReadFrom(XmlReader reader) {
			InfPcLiteral name = null;
			InfPcLiteral type = null;
			InfPcLiteral dataType = null;
			InfPcLiteral order = null;
			InfPcLiteral description = null;
			InfPcLiteral defaultValue = null;
			for (int i = 0; i < reader.AttributeCount; ++i) {
				reader.MoveToAttribute(i);
				var member = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name){
					case "NAME":
						name = member;
						break;
					case "TYPE":
						type = member;
						break;
					case "DATATYPE":
						dataType = member;
						break;
					case "ORDER":
						order = member;
						break;
					case "DESCRIPTION":
						description = member;
						break;
					case "DEFAULTVALUE":
						defaultValue = member;
						break;
					default:
						throw new InvalidOperationException("Unexpected attribute " + reader.Name);
				}
			}
			// Positions the reader back from the last visited attribute to the element itself and
			// advances past its start tag, so the caller continues after this element's opening.
			reader.ReadStartElement();
			return InfPcEmit.Instance.CreateTransformFieldAttrDef(name, type, dataType, order, description == null ? Option<InfPcLiteral>.Empty : description, defaultValue == null ? Option<InfPcLiteral>.Empty : defaultValue);
		}

		/// <summary>
		/// Writes the four required attributes unconditionally and each optional one only when its
		/// Option holds a value, so a node read by ReadFrom round-trips with the same attribute
		/// set.
		/// </summary>
		public override void WriteTo(XmlWriter writer) {
			writer.WriteStartElement("TRANSFORMFIELDATTRDEF");
			writer.WriteAttributeString("NAME", Name.Value.AsString());
			writer.WriteAttributeString("TYPE", Type.Value.AsString());
			writer.WriteAttributeString("DATATYPE", DataType.Value.AsString());
			writer.WriteAttributeString("ORDER", Order.Value.AsString());
			Description.IfSome(desc => { writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()); });
			DefaultValue.IfSome(defaultVal => { writer.WriteAttributeString("DEFAULTVALUE", defaultVal.Value.AsString()); });
			writer.WriteEndElement();
		}
		/// <summary>Create a node explicitly giving all the children</summary>
		[ExcludeFromCodeCoverage] internal InfPcTransformFieldAttrDef(InfPcLiteral name, InfPcLiteral type, InfPcLiteral dataType, InfPcLiteral order, Option<InfPcLiteral> description, Option<InfPcLiteral> defaultValue)
			: this((MemberValidation(name, type, dataType, order) ? name : null), type, dataType, order, description, defaultValue, 0) { }
		/// <summary>
		/// Checks the required children in the fixed order Name, Type, DataType, Order and names
		/// only the first missing one. For example, with Name set but Type and Order null, the
		/// exception's parameter name is "Type". It returns true so it can sit inside the
		/// constructor-chaining conditional above, which forces the check to run before the fields
		/// are assigned.
		/// </summary>
		[ExcludeFromCodeCoverage] static bool MemberValidation(InfPcLiteral name, InfPcLiteral type, InfPcLiteral dataType, InfPcLiteral order) {
			var errorMember = (name == null ? "Name" : (type == null ? "Type" : (dataType == null ? "DataType" : (order == null ? "Order" : null))));
			if (errorMember != null) {
				throw new System.ArgumentNullException(errorMember, "InfPcTransformFieldAttrDef must not contain null members.");
			}
			return true;
		}
		/// <summary>Create a node explicitly giving all the children</summary>
		[ExcludeFromCodeCoverage] protected InfPcTransformFieldAttrDef(InfPcLiteral name, InfPcLiteral type, InfPcLiteral dataType, InfPcLiteral order, Option<InfPcLiteral> description, Option<InfPcLiteral> defaultValue, int __filler)
			: base(0) {
			this.Name = name;
			this.Type = type;
			this.DataType = dataType;
			this.Order = order;
			this.Description = description;
			this.DefaultValue = defaultValue;
		}
		/// <summary>Create a node explicitly giving all the children</summary>
		[ExcludeFromCodeCoverage] internal InfPcTransformFieldAttrDef(InfPcLiteral name, InfPcLiteral type, InfPcLiteral dataType, InfPcLiteral order, Option<InfPcLiteral> description, Option<InfPcLiteral> defaultValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(name, type, dataType, order) ? name : null), type, dataType, order, description, defaultValue) { }
		/// <summary>Create a node explicitly giving all the children</summary>
		[ExcludeFromCodeCoverage] protected InfPcTransformFieldAttrDef(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral type, InfPcLiteral dataType, InfPcLiteral order, Option<InfPcLiteral> description, Option<InfPcLiteral> defaultValue)
			: base(ref locationInfo, false) {
			this.Name = name;
			this.Type = type;
			this.DataType = dataType;
			this.Order = order;
			this.Description = description;
			this.DefaultValue = defaultValue;
		}
		/// <summary>
		/// Error-node and text-based constructors leave all six child fields unset, so callers must
		/// not assume the required children exist on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage] protected InfPcTransformFieldAttrDef(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage] protected internal InfPcTransformFieldAttrDef(Sequence<PlainAtom> text)
			: base(text) { }
		/// <summary>Create an error node for the given virtual position</summary>
		[ExcludeFromCodeCoverage] protected internal InfPcTransformFieldAttrDef(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage] protected InfPcTransformFieldAttrDef(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage] protected override int AstType {
			get { return InfPcConstants.TransformFieldAttrDef; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Name);
				case 1: return slot.Fill(Type);
				case 2: return slot.Fill(DataType);
				case 3: return slot.Fill(Order);
				case 4: return Description.Fill(ref slot);
				case 5: return DefaultValue.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage] protected override int SlotCount {
			get { return 6; }
		}
		[ExcludeFromCodeCoverage] public static Factory<InfPcTransformFieldAttrDef, Builder> Factory {
			// Created on first access and cached in the static field, so later calls return the
			// same factory instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		static NodeFactory factory;

		/// <summary>
		/// Supplies error nodes for a location or a run of text and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage] private class NodeFactory : Factory<InfPcTransformFieldAttrDef, Builder> {
			protected override InfPcTransformFieldAttrDef CreateErrorNode(ref LocationInfo location) {
				return new InfPcTransformFieldAttrDef(ref location);
			}
			protected override InfPcTransformFieldAttrDef CreateErrorNode(Sequence<PlainAtom> text) {
				return new InfPcTransformFieldAttrDef(text);
			}
			public override Builder CreateBuilder(InfPcTransformFieldAttrDef node) {
				return new Builder(node);
			}
		}
		/// <summary>Create a new node derived from this node replacing some children</summary>
		[ExcludeFromCodeCoverage] public InfPcTransformFieldAttrDef Copy(InfPcLiteral name = null, InfPcLiteral type = null, InfPcLiteral dataType = null, InfPcLiteral order = null, Option<InfPcLiteral>? description = null, Option<InfPcLiteral>? defaultValue = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			InfPcTransformFieldAttrDef res = InfPcEmit.Instance.CreateTransformFieldAttrDef((name ?? Name), (type ?? Type), (dataType ?? DataType), (order ?? Order), (description == null ? Description : description.Value), (defaultValue == null ? DefaultValue : defaultValue.Value));
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Rebuilds the node by passing every child, optional ones included, through the replacer
		/// context.
		/// </summary>
		[ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) {
			return InfPcEmit.Instance.CreateTransformFieldAttrDef(ctx.Apply(Name), ctx.Apply(Type), ctx.Apply(DataType), ctx.Apply(Order), ctx.Apply(Description), ctx.Apply(DefaultValue));
		}
		/// <summary>
		/// Registered through MEF export as a serializer delegate and identified by the constant
		/// key below.
		/// </summary>
		[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))] internal class Serializer : InfPcCompound.CompoundSerializer<InfPcTransformFieldAttrDef> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject exactly: the four
			/// required children first, then Description, then DefaultValue.
			/// </summary>
			protected override void WriteChildren(InfPcTransformFieldAttrDef node, SerializerContext ctx) {
				ctx.Write(node.Name);
				ctx.Write(node.Type);
				ctx.Write(node.DataType);
				ctx.Write(node.Order);
				node.Description.Serialize(ctx);
				node.DefaultValue.Serialize(ctx);
			}
			protected override InfPcTransformFieldAttrDef CreateObject(SerializerContext ctx) {
				// C# evaluates the arguments left to right, so each ctx.Read() call receives the
				// children in the order WriteChildren stored them.
				return new InfPcTransformFieldAttrDef((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
			}
		}
		const long uniqueKey = 639276723730916650L;
		/// <summary>Represents a partial tree used for building nodes of type InfPcTransformFieldAttrDef</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcTransformFieldAttrDef> {
			BaseBuilder.Member<InfPcLiteral> name;
			BaseBuilder.Member<InfPcLiteral> type;
			BaseBuilder.Member<InfPcLiteral> dataType;
			BaseBuilder.Member<InfPcLiteral> order;
			BaseBuilder.Member<InfPcLiteral> description;
			BaseBuilder.Member<InfPcLiteral> defaultValue;
			/// <summary>
			/// Seeds the builder from an existing node. The optional members are copied only when
			/// present, so an absent Description or DefaultValue leaves its member unset rather
			/// than holding null.
			/// </summary>
			public Builder(InfPcTransformFieldAttrDef origin = null) : base(origin) {
				if (origin != null) {
					name.Value = origin.Name;
					type.Value = origin.Type;
					dataType.Value = origin.DataType;
					order.Value = origin.Order;
					if (origin.Description.HasValue) {
						description.Value = origin.Description.Value;
					}
					if (origin.DefaultValue.HasValue) {
						defaultValue.Value = origin.DefaultValue.Value;
					}
				}
			}
			public override int TypeId {
				get { return (InfPcConstants.TransformFieldAttrDef); }
			}
			/// <summary>Access to the child node Name</summary>
			public InfPcLiteral Name {
				get {
					return name.Value;
				}
				set {
					// Required children reject null at assignment time with an
					// ArgumentNullException, instead of failing later when the node is built.
					name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}
			/// <summary>
			/// Returns a sub-builder for the Name child using the given factory, so the child can
			/// be edited in place and built together with this node.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
				name.SetBuilder(builder, this);
			}
			/// <summary>
			/// Returns a proxy bound to the name member by reference, so writes through the proxy
			/// update this builder's own member.
			/// </summary>
			public MemberProxy<InfPcLiteral> GetNameSlot() {
				return CreateMemberProxy<Builder, InfPcLiteral>(this, ((x) => { return ref x.name; }));
			}
			/// <summary>Access to the child node Type</summary>
			public InfPcLiteral Type {
				get {
					return type.Value;
				}
				set {
					type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this);
				}
			}
			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref type);
			}
			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
				type.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetTypeSlot() {
				return CreateMemberProxy<Builder, InfPcLiteral>(this, ((x) => { return ref x.type; }));
			}
			/// <summary>Access to the child node DataType</summary>
			public InfPcLiteral DataType {
				get {
					return dataType.Value;
				}
				set {
					dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
				}
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dataType);
			}
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
				dataType.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDataTypeSlot() {
				return CreateMemberProxy<Builder, InfPcLiteral>(this, ((x) => { return ref x.dataType; }));
			}
			/// <summary>Access to the child node Order</summary>
			public InfPcLiteral Order {
				get {
					return order.Value;
				}
				set {
					order.SetValue(value ?? throw new ArgumentNullException("value", "Order value can't be null."), this);
				}
			}
			public TBuilder GetOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref order);
			}
			public void SetOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
				order.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetOrderSlot() {
				return CreateMemberProxy<Builder, InfPcLiteral>(this, ((x) => { return ref x.order; }));
			}
			/// <summary>Access to the child node Description</summary>
			public InfPcLiteral Description {
				get {
					return description.Value;
				}
				set {
					// Unlike the required setters, the optional Description accepts null, which
					// leaves the built node without that child.
					description.SetValue(value, this);
				}
			}
			public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref description);
			}
			public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
				description.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDescriptionSlot() {
				return CreateMemberProxy<Builder, InfPcLiteral>(this, ((x) => { return ref x.description; }));
			}
			/// <summary>Access to the child node DefaultValue</summary>
			public InfPcLiteral DefaultValue {
				get {
					return defaultValue.Value;
				}
				set {
					// Null is allowed here too and yields a node without DefaultValue.
					defaultValue.SetValue(value, this);
				}
			}
			public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref defaultValue);
			}
			public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
				defaultValue.SetBuilder(builder, this);
			}
			public MemberProxy<InfPcLiteral> GetDefaultValueSlot() {
				return CreateMemberProxy<Builder, InfPcLiteral>(this, ((x) => { return ref x.defaultValue; }));
			}
			/// <summary>
			/// For the optional children, a built sub-builder result takes precedence over a
			/// directly stored value. With an origin node the result comes from Origin.Copy,
			/// carrying this builder's copy-tracker token; without one a fresh node is created and
			/// an ArgumentNullException caused by a missing child is turned into the builder's
			/// missing-member exception. That conversion applies only to the fresh-node path, not
			/// to the copy path.
			/// </summary>
			protected override InfPcTransformFieldAttrDef BuildImpl() {
				if (Origin != null) {
					return Origin.Copy((name.GetValue()), (type.GetValue()), (dataType.GetValue()), (order.GetValue()), Option.New<InfPcLiteral>((description.Builder as IBuilder<InfPcLiteral>)?.Build() ?? description.Value), Option.New<InfPcLiteral>((defaultValue.Builder as IBuilder<InfPcLiteral>)?.Build() ?? defaultValue.Value), CopyTrackerToken);
				}
				try {
					return InfPcEmit.Instance.TransformFieldAttrDef((name.GetValue()), (type.GetValue()), (dataType.GetValue()), (order.GetValue()), (description.Builder as IBuilder<InfPcLiteral>)?.Build() ?? description.Value, (defaultValue.Builder as IBuilder<InfPcLiteral>)?.Build() ?? defaultValue.Value);
				} catch (ArgumentNullException exception) {
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
