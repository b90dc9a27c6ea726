/*
 * An AST node for a DTSX logging-options property element. It holds the element's text, a required
 * Name and an optional DataType, each as a literal node. ReadFrom builds the node from an XElement
 * through the DtsxEmit factory, and WriteTo writes it back as a "Property" element. The nested
 * Serializer writes the three children in a fixed order and reads them back in the same order. The
 * Builder keeps mutable copies of the members and either copies its origin node or creates a new
 * one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using Zenletia.Common.AST;
using System.Xml;
using Zenletia.Common.Serialization;
using System.Xml.Linq;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST {
	public class DtsxLoggingOptionsPropertyProperty : DtsxCompound {
		public readonly DtsxLiteral TextContents;
		public readonly DtsxLiteral Name;
		public readonly Option<DtsxLiteral> DataType;

		public const string NodeName = "LoggingOptionsPropertyProperty";
		private static NodeFactory factory;

		/// <summary>
		/// element.Value joins the text of all descendant nodes, so nested markup is flattened into
		/// one literal.
		/// </summary>
		public static DtsxLoggingOptionsPropertyProperty ReadFrom(XElement element) {
			var textContents = DtsxEmit.Instance.LiteralString(element.Value);
			// A missing Name attribute stops parsing with an ArgumentException. A missing DataType
			// below only yields null.
			var name = element.Attribute("Name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new ArgumentException("Name attribute is required");
			var dataType = element.Attribute("DataType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
			return DtsxEmit.Instance.LoggingOptionsPropertyProperty(textContents, name, dataType);
		}

		/// <summary>
		/// Both attributes must be written before WriteString, because XmlWriter rejects attributes
		/// once element content has started. DataType is written only when it is present.
		/// </summary>
		public override void WriteTo(XmlWriter writer) {
			writer.WriteStartElement("Property");
			writer.WriteAttributeString("Name", Name.Value.AsString());
			DataType.IfSome(attr => writer.WriteAttributeString("DataType", attr.Value.AsString()));
			writer.WriteString(TextContents.Value.AsString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so nulls are rejected
		/// before the base constructor runs. The ternary always yields textContents, because the
		/// check either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DtsxLoggingOptionsPropertyProperty(DtsxLiteral textContents, DtsxLiteral name, Option<DtsxLiteral> dataType)
				: this(MemberValidation(textContents, name) ? textContents : null, name, dataType, 0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DtsxLiteral textContents, DtsxLiteral name) {
			// TextContents is tested first, so when both members are null the exception names
			// TextContents.
			string nullMember = textContents == null ? nameof(TextContents) :
					name == null ? nameof(Name) :
					null;
			if (nullMember != null) {
				throw new ArgumentNullException(nullMember, "DtsxLoggingOptionsPropertyProperty must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// This overload does no null check, and the int argument is never read; it only separates
		/// this overload from the validating one. Serializer.CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DtsxLoggingOptionsPropertyProperty(DtsxLiteral textContents, DtsxLiteral name, Option<DtsxLiteral> dataType, int __filler)
				: base(0) {
			TextContents = textContents;
			Name = name;
			DataType = dataType;
		}
		/// <summary>
		/// This is the validating overload that also records source location. It passes isError
		/// false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DtsxLoggingOptionsPropertyProperty(DtsxLiteral textContents, DtsxLiteral name, Option<DtsxLiteral> dataType, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(textContents, name) ? textContents : null, name, dataType) {
		}

		[ExcludeFromCodeCoverage]
		protected DtsxLoggingOptionsPropertyProperty(ref LocationInfo locationInfo, DtsxLiteral textContents, DtsxLiteral name, Option<DtsxLiteral> dataType)
				: base(ref locationInfo, false) {
			TextContents = textContents;
			Name = name;
			DataType = dataType;
		}

		/// <summary>
		/// The member fields stay unset here; only the location and the error flag reach the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DtsxLoggingOptionsPropertyProperty(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal DtsxLoggingOptionsPropertyProperty(Sequence<PlainAtom> text)
				: base(text) {
		}

		/// <summary>
		/// This builds an error node: isError is true and all three members stay null or default.
		/// NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DtsxLoggingOptionsPropertyProperty(ref LocationInfo locationInfo)
				: base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected DtsxLoggingOptionsPropertyProperty(PlainAtom node)
				: base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return DtsxConstants.LoggingOptionsPropertyProperty;
			}
		}

		/// <summary>
		/// Child indexes are 0 for TextContents, 1 for Name and 2 for DataType, and they must stay
		/// in step with SlotCount. The optional DataType fills the slot through its own Option
		/// logic.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(TextContents);
				case 1: return slot.Fill(Name);
				case 2: return DataType.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 3;
			}
		}

		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<DtsxLoggingOptionsPropertyProperty, Builder> Factory {
			get {
				return factory ?? ( factory = new NodeFactory() );
			}
		}
		/// <summary>
		/// A null argument keeps the current member, so Copy cannot clear TextContents or Name. For
		/// dataType, null keeps the existing Option, while an Option with no value replaces it.
		/// Example: Copy(name: n) keeps TextContents and DataType and swaps only Name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DtsxLoggingOptionsPropertyProperty Copy(DtsxLiteral textContents = null, DtsxLiteral name = null, Option<DtsxLiteral>? dataType = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var newNode = DtsxEmit.Instance.CreateLoggingOptionsPropertyProperty(textContents ?? TextContents, name ?? Name, dataType ?? DataType);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Each child goes through the replacer context, and a new node is built from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return DtsxEmit.Instance.CreateLoggingOptionsPropertyProperty(ctx.Apply(TextContents), ctx.Apply(Name), ctx.Apply(DataType));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DtsxLoggingOptionsPropertyProperty, Builder> {
			protected override DtsxLoggingOptionsPropertyProperty CreateErrorNode(ref LocationInfo location) {
				return new DtsxLoggingOptionsPropertyProperty(ref location);
			}

			protected override DtsxLoggingOptionsPropertyProperty CreateErrorNode(Sequence<PlainAtom> text) {
				return new DtsxLoggingOptionsPropertyProperty(text);
			}

			public override Builder CreateBuilder(DtsxLoggingOptionsPropertyProperty node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute publishes this serializer as an ISerializerDelegate for
		/// composition-based discovery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DtsxLoggingOptionsPropertyProperty> {

			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(DtsxLoggingOptionsPropertyProperty node, SerializerContext ctx) {
					ctx.Write(node.TextContents);
					ctx.Write(node.Name);
					node.DataType.Serialize(ctx);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the reads happen in the order WriteChildren
			/// wrote them: TextContents, Name, DataType.
			/// </summary>
			protected override DtsxLoggingOptionsPropertyProperty CreateObject(SerializerContext ctx) {
				return new DtsxLoggingOptionsPropertyProperty((DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Serializer.Key returns this constant.
		/// </summary>
		private const long uniqueKey = 639276723910290357L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DtsxLoggingOptionsPropertyProperty> {
			/// <summary>
			/// Seeding from an origin copies all three members. DataType is copied only when
			/// present, so an absent one leaves the builder member unset.
			/// </summary>
			public Builder(DtsxLoggingOptionsPropertyProperty origin = null)
					: base(origin) {
				if (origin != null) {
					textContents.Value = origin.TextContents;
					name.Value = origin.Name;
					if (origin.DataType.HasValue) {
						dataType.Value = origin.DataType.Value;
					}
				}

			}
			public override int TypeId {
				get {
					return DtsxConstants.LoggingOptionsPropertyProperty;
				}
			}

			public DtsxLiteral TextContents {
				get {
					return textContents.Value;
				}
				set {
					// A null value is rejected, matching the node's required-member rule. The
					// DataType setter below accepts null.
					textContents.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TextContents value can't be null."), this);
				}
			}

			public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref textContents);
			}

			public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
				textContents.SetBuilder(builder, this);
			}

			public MemberProxy<DtsxLiteral> GetTextContentsSlot() {
				return CreateMemberProxy(this, (Builder builder) => ref builder.textContents);
			}

			public DtsxLiteral Name {
				get {
					return name.Value;
				}
				set {
					name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
				name.SetBuilder(builder, this);
			}

			public MemberProxy<DtsxLiteral> GetNameSlot() {
				return CreateMemberProxy(this, (Builder builder) => ref builder.name);
			}

			public DtsxLiteral DataType {
				get {
					return dataType.Value;
				}
				set {
					dataType.SetValue(value, this);
				}
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<DtsxLiteral> GetDataTypeSlot() {
				return CreateMemberProxy(this, (Builder builder) => ref builder.dataType);
			}

			/// <summary>
			/// When an origin exists, the node is built through Copy, so copy tracking applies. For
			/// DataType, a nested builder's result takes priority over the stored value. Without an
			/// origin, the ArgumentNullException from MemberValidation becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override DtsxLoggingOptionsPropertyProperty BuildImpl() {
				if (Origin != null) {
					return Origin.Copy(textContents.GetValue(), name.GetValue(), Option.New(dataType.Builder?.Build() ?? dataType.Value), CopyTrackerToken);
				} else {
					try {
						return DtsxEmit.Instance.LoggingOptionsPropertyProperty(textContents.GetValue(), name.GetValue(), dataType.Builder?.Build() ?? dataType.Value);
					} catch(ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}

			/// <summary>
			/// Each Member holds either a finished value or a nested builder, and GetValue resolves
			/// whichever one is set.
			/// </summary>
			private Member<DtsxLiteral> textContents;
			private Member<DtsxLiteral> name;
			private Member<DtsxLiteral> dataType;
		}
	}
}
