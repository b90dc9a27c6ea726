/*
 * Models a metadata extension element as a syntax-tree node with five required literal members and
 * eight optional ones, and moves it between XML, slots, serialized form and a mutable builder.
 * ReadFrom turns the attributes of an XML element into literals and hands them to the shared
 * InfPcEmit factory, while WriteTo writes the same attributes back in a fixed order. GetSlot, the
 * nested Serializer, Copy, Replace and the Builder each list the thirteen members in one and the
 * same order, so adding or reordering a member means changing every one of them together. Required
 * members are null-checked by the validating constructors and the builder setters; optional
 * members are wrapped in Option and may be absent.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.BaseBuilder;


namespace Snowflake.SnowConvert.InfPc.AST
{
	public class InfPcMetadataExtension : InfPcCompound
	{
		/// <summary>
		/// The first five members are required: the validating constructors and the builder setters
		/// reject null for them, and WriteTo writes them unconditionally.
		/// </summary>
		public readonly InfPcLiteral Name;
		public readonly InfPcLiteral VendorName;
		public readonly InfPcLiteral DomainName;
		public readonly InfPcLiteral DataType;
		public readonly InfPcLiteral Value;
		/// <summary>
		/// Optional members: each reaches the XML, a slot or the serialized stream only through its
		/// Option wrapper, so an absent value leaves no attribute behind.
		/// </summary>
		public readonly Option<InfPcLiteral> MaxLength;
		public readonly Option<InfPcLiteral> Description;
		public readonly Option<InfPcLiteral> IsShareRead;
		public readonly Option<InfPcLiteral> IsShareWrite;
		public readonly Option<InfPcLiteral> IsClientVisible;
		public readonly Option<InfPcLiteral> IsClientEditable;
		public readonly Option<InfPcLiteral> IsReusable;
		public readonly Option<InfPcLiteral> ComponentVersion;

		/// <summary>
		/// Expects the reader positioned on the element; reads every attribute, then consumes the
		/// element so the reader ends on the node after it. The new modifier hides a static
		/// ReadFrom of the base type.
		/// </summary>
		public static new InfPcMetadataExtension ReadFrom(XmlReader reader)
		{
			// Every member starts as null; an attribute that never appears leaves its local null,
			// and that null is passed on unchanged to the factory call at the end.
			InfPcLiteral name = null;
			InfPcLiteral vendorName = null;
			InfPcLiteral domainName = null;
			InfPcLiteral dataType = null;
			InfPcLiteral value = null;
			InfPcLiteral maxLength = null;
			InfPcLiteral description = null;
			InfPcLiteral isShareRead = null;
			InfPcLiteral isShareWrite = null;
			InfPcLiteral isClientVisible = null;
			InfPcLiteral isClientEditable = null;
			InfPcLiteral isReusable = null;
			InfPcLiteral componentVersion = null;

			// Attributes are visited by index and the reader is moved onto each one, which is why
			// MoveToElement is needed after the loop.
			for (var i = 0; i < reader.AttributeCount; i++)
			{
				reader.MoveToAttribute(i);
				// The value is converted into a literal before its name is checked, so even an
				// attribute about to be rejected is converted first.
				var literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
				// Names are matched case-sensitively against the upper-case XML names; an
				// attribute spelled "name", for example, falls to the default branch and aborts
				// the whole read.
				switch (reader.Name)
				{
					case "NAME":
						name = literal;
						break;
					case "VENDORNAME":
						vendorName = literal;
						break;
					case "DOMAINNAME":
						domainName = literal;
						break;
					case "DATATYPE":
						dataType = literal;
						break;
					case "VALUE":
						value = literal;
						break;
					case "MAXLENGTH":
						maxLength = literal;
						break;
					case "DESCRIPTION":
						description = literal;
						break;
					case "ISSHAREREAD":
						isShareRead = literal;
						break;
					case "ISSHAREWRITE":
						isShareWrite = literal;
						break;
					case "ISCLIENTVISIBLE":
						isClientVisible = literal;
						break;
					case "ISCLIENTEDITABLE":
						isClientEditable = literal;
						break;
					case "ISREUSABLE":
						isReusable = literal;
						break;
					case "COMPONENTVERSION":
						componentVersion = literal;
						break;
					default:
						// No unknown attribute is tolerated; the exception leaves the reader
						// positioned on that attribute rather than on the element.
						throw new InvalidOperationException($"Unexpected attribute {reader.Name}");
				}
			}

			// Returns from the last attribute to the element node, since IsEmptyElement and the
			// Read calls below are only meaningful there.
			reader.MoveToElement();
			// A self-closing element such as <METADATAEXTENSION .../> has no end tag, so a single
			// Read moves past it.
			if (reader.IsEmptyElement)
			{
				reader.Read();
			}
			else
			{
				// For an element with a separate end tag, Read steps inside and ReadEndElement,
				// which first skips whitespace and comments, consumes the end tag; a child element
				// or text content makes ReadEndElement throw an XmlException.
				reader.Read();
				reader.ReadEndElement();
			}
			// All thirteen values, nulls included, go to the factory in slot order.
			return InfPcEmit.Instance.MetadataExtension(name, vendorName, domainName, dataType, value, maxLength, description, isShareRead, isShareWrite, isClientVisible, isClientEditable, isReusable, componentVersion);
		}

		/// <summary>
		/// Writes required attributes first, then each optional one only when present; since no
		/// content is written inside, the writer closes the element in short form, which ReadFrom's
		/// empty-element branch reads back.
		/// </summary>
		public override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("METADATAEXTENSION");
			// Each literal is written as the AsString form of its value, the opposite direction to
			// LiteralFromString in ReadFrom.
			writer.WriteAttributeString("NAME", Name.Value.AsString());
			writer.WriteAttributeString("VENDORNAME", VendorName.Value.AsString());
			writer.WriteAttributeString("DOMAINNAME", DomainName.Value.AsString());
			writer.WriteAttributeString("DATATYPE", DataType.Value.AsString());
			writer.WriteAttributeString("VALUE", Value.Value.AsString());
			// IfSome runs the lambda only when the Option holds a literal, so an absent member
			// produces no attribute at all rather than an empty one.
			MaxLength.IfSome(v => writer.WriteAttributeString("MAXLENGTH", v.Value.AsString()));
			Description.IfSome(v => writer.WriteAttributeString("DESCRIPTION", v.Value.AsString()));
			IsShareRead.IfSome(v => writer.WriteAttributeString("ISSHAREREAD", v.Value.AsString()));
			IsShareWrite.IfSome(v => writer.WriteAttributeString("ISSHAREWRITE", v.Value.AsString()));
			IsClientVisible.IfSome(v => writer.WriteAttributeString("ISCLIENTVISIBLE", v.Value.AsString()));
			IsClientEditable.IfSome(v => writer.WriteAttributeString("ISCLIENTEDITABLE", v.Value.AsString()));
			IsReusable.IfSome(v => writer.WriteAttributeString("ISREUSABLE", v.Value.AsString()));
			ComponentVersion.IfSome(v => writer.WriteAttributeString("COMPONENTVERSION", v.Value.AsString()));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Differs from the XML element name METADATAEXTENSION used by WriteTo; ReadFrom does not
		/// check the element name at all.
		/// </summary>
		public const string NodeName = "MetadataExtension";

		/// <summary>
		/// Runs MemberValidation inside the constructor initializer so null required members are
		/// rejected before the chained constructor stores anything; the check either returns true
		/// or throws, so the conditional always passes name through. The trailing 0 selects the
		/// non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcMetadataExtension(InfPcLiteral name, InfPcLiteral vendorName, InfPcLiteral domainName, InfPcLiteral dataType, InfPcLiteral value, Option<InfPcLiteral> maxLength, Option<InfPcLiteral> description, Option<InfPcLiteral> isShareRead, Option<InfPcLiteral> isShareWrite, Option<InfPcLiteral> isClientVisible, Option<InfPcLiteral> isClientEditable, Option<InfPcLiteral> isReusable, Option<InfPcLiteral> componentVersion)
			: this(MemberValidation(name, vendorName, domainName, dataType, value) ? name : null, vendorName, domainName, dataType, value, maxLength, description, isShareRead, isShareWrite, isClientVisible, isClientEditable, isReusable, componentVersion, 0)
		{
		}

		/// <summary>
		/// Reports only the first null member in the order Name, VendorName, DomainName, DataType,
		/// Value: with vendorName and dataType both null, the exception's parameter name is
		/// VendorName. Optional members are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(InfPcLiteral name, InfPcLiteral vendorName, InfPcLiteral domainName, InfPcLiteral dataType, InfPcLiteral value)
		{
			var nullMember =
				name is null ? "Name"
				: vendorName is null ? "VendorName"
				: domainName is null ? "DomainName"
				: dataType is null ? "DataType"
				: value is null ? "Value"
				: default;
			
			// The default of a string is null, so this branch is reached only when one of the five
			// required members is null.
			if (nullMember is not null)
			{
				throw new ArgumentNullException(nullMember, $"{nameof(InfPcMetadataExtension)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores members without any null check; the int parameter exists only to give this
		/// overload a signature distinct from the validating one, and the Serializer calls it
		/// directly with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcMetadataExtension(InfPcLiteral name, InfPcLiteral vendorName, InfPcLiteral domainName, InfPcLiteral dataType, InfPcLiteral value, Option<InfPcLiteral> maxLength, Option<InfPcLiteral> description, Option<InfPcLiteral> isShareRead, Option<InfPcLiteral> isShareWrite, Option<InfPcLiteral> isClientVisible, Option<InfPcLiteral> isClientEditable, Option<InfPcLiteral> isReusable, Option<InfPcLiteral> componentVersion, int __filler)
			: base(0)
		{
			Name = name;
			VendorName = vendorName;
			DomainName = domainName;
			DataType = dataType;
			Value = value;
			MaxLength = maxLength;
			Description = description;
			IsShareRead = isShareRead;
			IsShareWrite = isShareWrite;
			IsClientVisible = isClientVisible;
			IsClientEditable = isClientEditable;
			IsReusable = isReusable;
			ComponentVersion = componentVersion;
		}

		/// <summary>
		/// Same validation as the first internal constructor, but also keeps the given source
		/// location, passed by reference on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcMetadataExtension(InfPcLiteral name, InfPcLiteral vendorName, InfPcLiteral domainName, InfPcLiteral dataType, InfPcLiteral value, Option<InfPcLiteral> maxLength, Option<InfPcLiteral> description, Option<InfPcLiteral> isShareRead, Option<InfPcLiteral> isShareWrite, Option<InfPcLiteral> isClientVisible, Option<InfPcLiteral> isClientEditable, Option<InfPcLiteral> isReusable, Option<InfPcLiteral> componentVersion, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name, vendorName, domainName, dataType, value) ? name : null, vendorName, domainName, dataType, value, maxLength, description, isShareRead, isShareWrite, isClientVisible, isClientEditable, isReusable, componentVersion)
		{
		}

		/// <summary>
		/// Unchecked counterpart that stores the location and all members; false is passed to the
		/// base as its error flag, the argument the constructor below names isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcMetadataExtension(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral vendorName, InfPcLiteral domainName, InfPcLiteral dataType, InfPcLiteral value, Option<InfPcLiteral> maxLength, Option<InfPcLiteral> description, Option<InfPcLiteral> isShareRead, Option<InfPcLiteral> isShareWrite, Option<InfPcLiteral> isClientVisible, Option<InfPcLiteral> isClientEditable, Option<InfPcLiteral> isReusable, Option<InfPcLiteral> componentVersion)
			: base(ref locationInfo, false)
		{
			Name = name;
			VendorName = vendorName;
			DomainName = domainName;
			DataType = dataType;
			Value = value;
			MaxLength = maxLength;
			Description = description;
			IsShareRead = isShareRead;
			IsShareWrite = isShareWrite;
			IsClientVisible = isClientVisible;
			IsClientEditable = isClientEditable;
			IsReusable = isReusable;
			ComponentVersion = componentVersion;
		}

		/// <summary>
		/// Lets derived types choose the error flag themselves; no members are assigned, so every
		/// required field stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcMetadataExtension(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Created by NodeFactory for an error node made from raw text; members stay at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcMetadataExtension(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node for a location: passes true as the error flag and is what NodeFactory creates
		/// when given a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcMetadataExtension(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Builds from a single PlainAtom through the base; members stay unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcMetadataExtension(PlainAtom node) : base(node)
		{
		}

		/// <summary>
		/// Same type id as Builder.TypeId, tying nodes and builders of this kind together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => InfPcConstants.MetadataExtension;

		/// <summary>
		/// Maps indices 0 to 12 onto members in declaration order; required members fill the slot
		/// directly while optional ones let their Option fill it, and any other index throws. Keep
		/// in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Name);
				case 1: return slot.Fill(VendorName);
				case 2: return slot.Fill(DomainName);
				case 3: return slot.Fill(DataType);
				case 4: return slot.Fill(Value);
				case 5: return MaxLength.Fill(ref slot);
				case 6: return Description.Fill(ref slot);
				case 7: return IsShareRead.Fill(ref slot);
				case 8: return IsShareWrite.Fill(ref slot);
				case 9: return IsClientVisible.Fill(ref slot);
				case 10: return IsClientEditable.Fill(ref slot);
				case 11: return IsReusable.Fill(ref slot);
				case 12: return ComponentVersion.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 13;

		/// <summary>
		/// A null or default argument means keep this node's current member, so Copy(value: v)
		/// changes only Value. Consequently a required member cannot be set to null here, and an
		/// optional member is replaced only when a non-null Option is passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcMetadataExtension Copy(InfPcLiteral name = null, InfPcLiteral vendorName = null, InfPcLiteral domainName = null, InfPcLiteral dataType = null, InfPcLiteral value = null, Option<InfPcLiteral>? maxLength = default, Option<InfPcLiteral>? description = default, Option<InfPcLiteral>? isShareRead = default, Option<InfPcLiteral>? isShareWrite = default, Option<InfPcLiteral>? isClientVisible = default, Option<InfPcLiteral>? isClientEditable = default, Option<InfPcLiteral>? isReusable = default, Option<InfPcLiteral>? componentVersion = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Goes through CreateMetadataExtension rather than a constructor; this node is left
			// unchanged and the new node is returned after TrackCopy has seen it.
			var copy = InfPcEmit.Instance.CreateMetadataExtension(name ?? Name, vendorName ?? VendorName, domainName ?? DomainName, dataType ?? DataType, value ?? Value, maxLength ?? MaxLength, description ?? Description, isShareRead ?? IsShareRead, isShareWrite ?? IsShareWrite, isClientVisible ?? IsClientVisible, isClientEditable ?? IsClientEditable, isReusable ?? IsReusable, componentVersion ?? ComponentVersion);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to each of the thirteen members in slot order and rebuilds
		/// through the same factory call as Copy, without copy tracking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateMetadataExtension(ctx.Apply(Name), ctx.Apply(VendorName), ctx.Apply(DomainName), ctx.Apply(DataType), ctx.Apply(Value), ctx.Apply(MaxLength), ctx.Apply(Description), ctx.Apply(IsShareRead), ctx.Apply(IsShareWrite), ctx.Apply(IsClientVisible), ctx.Apply(IsClientEditable), ctx.Apply(IsReusable), ctx.Apply(ComponentVersion));
		}

		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcMetadataExtension, Builder> {
			protected override InfPcMetadataExtension CreateErrorNode(ref LocationInfo location) => new InfPcMetadataExtension(ref location);
			protected override InfPcMetadataExtension CreateErrorNode(Sequence<PlainAtom> text) => new InfPcMetadataExtension(text);
			public override Builder CreateBuilder(InfPcMetadataExtension node) => (new Builder(node));
		}
		private static NodeFactory factory;
		/// <summary>
		/// Created on first access and then reused from the static field; the new modifier hides
		/// the base type's Factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<InfPcMetadataExtension, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Found through its Export attribute as an ISerializerDelegate; Key exposes uniqueKey to
		/// the serialization code.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<InfPcMetadataExtension> {
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the five required members, then the eight Options, in slot order;
			/// CreateObject must read them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(InfPcMetadataExtension node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.VendorName);
				ctx.Write(node.DomainName);
				ctx.Write(node.DataType);
				ctx.Write(node.Value);
				node.MaxLength.Serialize(ctx);
				node.Description.Serialize(ctx);
				node.IsShareRead.Serialize(ctx);
				node.IsShareWrite.Serialize(ctx);
				node.IsClientVisible.Serialize(ctx);
				node.IsClientEditable.Serialize(ctx);
				node.IsReusable.Serialize(ctx);
				node.ComponentVersion.Serialize(ctx);
			}

			protected override InfPcMetadataExtension CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the thirteen reads happen in the order
				// WriteChildren wrote them. The filler overload skips MemberValidation, so
				// deserialized nodes are not null-checked.
				return new InfPcMetadataExtension((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node: members may be set directly or through nested builders,
		/// and BuildImpl either copies from Origin or asks the factory for a new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcMetadataExtension>
		{
			private Member<InfPcLiteral> name;
			private Member<InfPcLiteral> vendorName;
			private Member<InfPcLiteral> domainName;
			private Member<InfPcLiteral> dataType;
			private Member<InfPcLiteral> value;
			private Member<InfPcLiteral> maxLength;
			private Member<InfPcLiteral> description;
			private Member<InfPcLiteral> isShareRead;
			private Member<InfPcLiteral> isShareWrite;
			private Member<InfPcLiteral> isClientVisible;
			private Member<InfPcLiteral> isClientEditable;
			private Member<InfPcLiteral> isReusable;
			private Member<InfPcLiteral> componentVersion;

			/// <summary>
			/// Seeds every required member from origin, but optional members only when origin holds
			/// them, so absent ones stay unset in the builder.
			/// </summary>
			public Builder(InfPcMetadataExtension origin = null) : base(origin)
			{
				if (origin is not null)
				{
					name.Value = origin.Name;
					vendorName.Value = origin.VendorName;
					domainName.Value = origin.DomainName;
					dataType.Value = origin.DataType;
					value.Value = origin.Value;
					if (origin.MaxLength.HasValue)
					{
						maxLength.Value = origin.MaxLength.Value;
					}
					if (origin.Description.HasValue)
					{
						description.Value = origin.Description.Value;
					}
					if (origin.IsShareRead.HasValue)
					{
						isShareRead.Value = origin.IsShareRead.Value;
					}
					if (origin.IsShareWrite.HasValue)
					{
						isShareWrite.Value = origin.IsShareWrite.Value;
					}
					if (origin.IsClientVisible.HasValue)
					{
						isClientVisible.Value = origin.IsClientVisible.Value;
					}
					if (origin.IsClientEditable.HasValue)
					{
						isClientEditable.Value = origin.IsClientEditable.Value;
					}
					if (origin.IsReusable.HasValue)
					{
						isReusable.Value = origin.IsReusable.Value;
					}
					if (origin.ComponentVersion.HasValue)
					{
						componentVersion.Value = origin.ComponentVersion.Value;
					}
				}
			}

			/// <summary>
			/// Same id as the node's AstType.
			/// </summary>
			public override int TypeId => InfPcConstants.MetadataExtension;

			public InfPcLiteral Name
			{
				get => name.Value;
				// Rejects null with ArgumentNullException, as do the setters of the other four
				// required members; the optional setters further down accept null.
				set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
			}

			/// <summary>
			/// Returns a builder for the Name member made by the given factory, obtained through
			/// the base GetBuilder with a reference to the field.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				name.SetBuilder(builder, this);

			/// <summary>
			/// The proxy reaches the field through a ref-returning lambda, so changes made through
			/// it land in this builder's own field.
			/// </summary>
			public MemberProxy<InfPcLiteral> GetNameSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.name);

			public InfPcLiteral VendorName
			{
				get => vendorName.Value;
				set => vendorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "VendorName value can't be null."), this);
			}

			public TBuilder GetVendorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref vendorName);

			public void SetVendorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				vendorName.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetVendorNameSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.vendorName);

			public InfPcLiteral DomainName
			{
				get => domainName.Value;
				set => domainName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DomainName value can't be null."), this);
			}

			public TBuilder GetDomainNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref domainName);

			public void SetDomainNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				domainName.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetDomainNameSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.domainName);

			public InfPcLiteral DataType
			{
				get => dataType.Value;
				set => dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dataType);

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				dataType.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetDataTypeSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.dataType);

			public InfPcLiteral Value
			{
				get => value.Value;
				// The getter reads the field because getters have no implicit value parameter; the
				// setter must write this.value because inside it value is the incoming argument.
				set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref value);

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				value.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetValueSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.value);

			public InfPcLiteral MaxLength
			{
				get => maxLength.Value;
				// Optional member: null is accepted and stored as is, unlike the required setters.
				set => maxLength.SetValue(value, this);
			}

			public TBuilder GetMaxLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref maxLength);

			public void SetMaxLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				maxLength.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetMaxLengthSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.maxLength);

			public InfPcLiteral Description
			{
				get => description.Value;
				set => description.SetValue(value, this);
			}

			public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref description);

			public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				description.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetDescriptionSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.description);

			public InfPcLiteral IsShareRead
			{
				get => isShareRead.Value;
				set => isShareRead.SetValue(value, this);
			}

			public TBuilder GetIsShareReadBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isShareRead);

			public void SetIsShareReadBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				isShareRead.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetIsShareReadSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.isShareRead);

			public InfPcLiteral IsShareWrite
			{
				get => isShareWrite.Value;
				set => isShareWrite.SetValue(value, this);
			}

			public TBuilder GetIsShareWriteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isShareWrite);

			public void SetIsShareWriteBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				isShareWrite.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetIsShareWriteSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.isShareWrite);

			public InfPcLiteral IsClientVisible
			{
				get => isClientVisible.Value;
				set => isClientVisible.SetValue(value, this);
			}

			public TBuilder GetIsClientVisibleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isClientVisible);

			public void SetIsClientVisibleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				isClientVisible.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetIsClientVisibleSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.isClientVisible);

			public InfPcLiteral IsClientEditable
			{
				get => isClientEditable.Value;
				set => isClientEditable.SetValue(value, this);
			}

			public TBuilder GetIsClientEditableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isClientEditable);

			public void SetIsClientEditableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				isClientEditable.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetIsClientEditableSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.isClientEditable);

			public InfPcLiteral IsReusable
			{
				get => isReusable.Value;
				set => isReusable.SetValue(value, this);
			}

			public TBuilder GetIsReusableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref isReusable);

			public void SetIsReusableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				isReusable.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetIsReusableSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.isReusable);

			public InfPcLiteral ComponentVersion
			{
				get => componentVersion.Value;
				set => componentVersion.SetValue(value, this);
			}

			public TBuilder GetComponentVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
					GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref componentVersion);

			public void SetComponentVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral =>
				componentVersion.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetComponentVersionSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.componentVersion);

			/// <summary>
			/// A nested builder's result always takes precedence over a stored value for the
			/// optional members, in both branches below.
			/// </summary>
			protected override InfPcMetadataExtension BuildImpl()
			{
				if (Origin is not null)
				{
					// With an origin, members go through Copy so copy tracking applies; each
					// optional is wrapped with Option.New from the builder's own state, so the
					// builder rather than the origin decides those members.
					return Origin.Copy(name.GetValue(), vendorName.GetValue(), domainName.GetValue(), dataType.GetValue(), value.GetValue(), Option.New(maxLength.Builder?.Build() ?? maxLength.Value), Option.New(description.Builder?.Build() ?? description.Value), Option.New(isShareRead.Builder?.Build() ?? isShareRead.Value), Option.New(isShareWrite.Builder?.Build() ?? isShareWrite.Value), Option.New(isClientVisible.Builder?.Build() ?? isClientVisible.Value), Option.New(isClientEditable.Builder?.Build() ?? isClientEditable.Value), Option.New(isReusable.Builder?.Build() ?? isReusable.Value), Option.New(componentVersion.Builder?.Build() ?? componentVersion.Value), CopyTrackerToken);
				}

				try
				{
					// Without an origin the factory is called directly with plain literals, nulls
					// included, in slot order.
					return InfPcEmit.Instance.MetadataExtension(name.GetValue(), vendorName.GetValue(), domainName.GetValue(), dataType.GetValue(), value.GetValue(), maxLength.Builder?.Build() ?? maxLength.Value, description.Builder?.Build() ?? description.Value, isShareRead.Builder?.Build() ?? isShareRead.Value, isShareWrite.Builder?.Build() ?? isShareWrite.Value, isClientVisible.Builder?.Build() ?? isClientVisible.Value, isClientEditable.Builder?.Build() ?? isClientEditable.Value, isReusable.Builder?.Build() ?? isReusable.Value, componentVersion.Builder?.Build() ?? componentVersion.Value);
				}
				catch(ArgumentNullException e)
				{
					// A null required member surfaces as ArgumentNullException and is rethrown as
					// the exception GetMissingMemberException builds from it.
					throw GetMissingMemberException(e);
				}
			}
		}
		/// <summary>
		/// Value exposed as Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723730815969L;
	}
}
