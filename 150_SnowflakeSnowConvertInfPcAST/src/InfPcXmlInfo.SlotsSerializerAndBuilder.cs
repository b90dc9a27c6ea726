/*
 * Supplies the node plumbing for an XmlInfo with the members Type, Text and XmlTexts: constructors
 * for normal and error nodes, slot access by index, a serializer, copying, replacement and a
 * mutable Builder. Three member orders must stay aligned: the GetSlot indices, WriteChildren and
 * CreateObject all use Type, Text, XmlTexts in that order. Copy, Replace and the Builder create
 * new nodes through InfPcEmit rather than calling constructors directly. The Builder turns either
 * an existing node (via Copy) or loose values (via InfPcEmit.XmlInfo) back into a node.
 */
namespace Snowflake.SnowConvert.InfPc.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
public partial class InfPcXmlInfo
{
	/// <summary>
	/// Returns true for a non-null sequence; a null one throws ArgumentNullException with parameter
	/// name XmlTexts instead of returning false.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Sequence<InfPcXmlText> xmlTexts) => xmlTexts != null ? true : throw new ArgumentNullException("XmlTexts", "InfPcXmlInfo must not contain null members.");

	/// <summary>
	/// The unused int only makes this overload distinct; the serializer passes 0 to build a node
	/// straight from stored members.
	/// </summary>
	// Added: the forms InfPcEmit creates this node with (not in the first commit).
	internal InfPcXmlInfo(Option<InfPcLiteral> type, Option<InfPcLiteral> text, Sequence<InfPcXmlText> xmlTexts) : this(type, text, xmlTexts, 0) { }
	/// <summary>
	/// Forwards the location by reference to the protected constructor, which passes false as the
	/// base error flag, so nodes made through this overload are not error nodes.
	/// </summary>
	internal InfPcXmlInfo(Option<InfPcLiteral> type, Option<InfPcLiteral> text, Sequence<InfPcXmlText> xmlTexts, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, type, text, xmlTexts) { }

	[ExcludeFromCodeCoverage]
	protected InfPcXmlInfo(Option<InfPcLiteral> type, Option<InfPcLiteral> text, Sequence<InfPcXmlText> xmlTexts, int __filler) : base(0) => (Type, Text, XmlTexts) = (type, text, xmlTexts);

	[ExcludeFromCodeCoverage]
	protected InfPcXmlInfo(ref LocationInfo locationInfo, Option<InfPcLiteral> type, Option<InfPcLiteral> text, Sequence<InfPcXmlText> xmlTexts) : base(ref locationInfo, false) => (Type, Text, XmlTexts) = (type, text, xmlTexts);

	[ExcludeFromCodeCoverage]
	protected InfPcXmlInfo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal InfPcXmlInfo(Sequence<PlainAtom> text) : base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal InfPcXmlInfo(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected InfPcXmlInfo(PlainAtom node) : base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType => InfPcConstants.XmlInfo;

	/// <summary>
	/// Maps index 0 to Type, 1 to Text and 2 to XmlTexts and returns whatever that member's Fill
	/// returns. Any index outside 0..2, the range SlotCount reports, throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) =>
		index switch
		{
			0 => Type.Fill(ref slot),
			1 => Text.Fill(ref slot),
			2 => XmlTexts.Fill(ref slot),
			_ => throw new ArgumentException("Index out of bounds"),
		};

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	[ExcludeFromCodeCoverage]
	class NodeFactory: Factory<InfPcXmlInfo, InfPcXmlInfo.Builder> {
		protected override InfPcXmlInfo CreateErrorNode(ref LocationInfo location) => new InfPcXmlInfo(ref location);

		protected override InfPcXmlInfo CreateErrorNode(Sequence<PlainAtom> text) => new InfPcXmlInfo(text);

		public override InfPcXmlInfo.Builder CreateBuilder(InfPcXmlInfo node) => new InfPcXmlInfo.Builder(node);

		public NodeFactory() { }
	}

	static InfPcXmlInfo.NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<InfPcXmlInfo, InfPcXmlInfo.Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: Compound.CompoundSerializer<InfPcXmlInfo> {
		public override long Key => uniqueKey;

		/// <summary>
		/// Writes Type, Text, XmlTexts in this order, and CreateObject reads them back in the same
		/// order, so reordering only one side breaks deserialization.
		/// </summary>
		protected override void WriteChildren(InfPcXmlInfo node, SerializerContext ctx) {
			node.Type.Serialize(ctx);
			node.Text.Serialize(ctx);
			node.XmlTexts.Serialize(ctx);
		}

		/// <summary>
		/// C# evaluates arguments left to right, so the three Read calls consume the stream in
		/// write order; the trailing 0 selects the constructor that takes no location.
		/// </summary>
		protected override InfPcXmlInfo CreateObject(SerializerContext ctx) => new InfPcXmlInfo(Option<InfPcLiteral>.Read(ctx),  Option<InfPcLiteral>.Read(ctx),  Sequence<InfPcXmlText>.Read(ctx), 0);
	}
	private new const long uniqueKey = 639276723730939136;

	[ExcludeFromCodeCoverage]
	public InfPcXmlInfo Copy(Option<InfPcLiteral>? type = null, Option<InfPcLiteral>? text = null, Sequence<InfPcXmlText> xmlTexts = null, ICopyTrackerTokenSource trackerTokenSource = null) {
		var result = InfPcEmit.Instance.CreateXmlInfo(type.HasValue ? type.Value : Type, text.HasValue ? text.Value : Text, xmlTexts ?? XmlTexts);

		// Records the copy against the optional tracker token source before returning it.
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => InfPcEmit.Instance.CreateXmlInfo(ctx.Apply(Type), ctx.Apply(Text), ctx.Apply(XmlTexts));

	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<InfPcXmlInfo> {
		/// <summary>
		/// Type and Text are builder members that hold either a value or a nested builder; XmlTexts
		/// keeps a sequence plus a sequence builder created only on demand.
		/// </summary>
		private BaseBuilder.Member<InfPcLiteral> type;
		private BaseBuilder.Member<InfPcLiteral> text;
		private Sequence<InfPcXmlText> xmlTexts;
		SequenceBuilder<InfPcXmlText> xmlTextsBuilder;

		public Builder(InfPcXmlInfo origin = null): base(origin) {
			// Only present Options are copied, so an empty Type or Text leaves that member unset,
			// while xmlTexts shares the origin's sequence.
			if (origin != null) {
				if (origin.Type.HasValue) {
					type.Value = origin.Type.Value;
				}
				if (origin.Text.HasValue) {
					text.Value = origin.Text.Value;
				}
				xmlTexts = origin.XmlTexts;
			}
		}

		public override int TypeId => InfPcConstants.XmlInfo;

		public InfPcLiteral Type {
			get => type.Value;
			set => type.SetValue(value, this);
		}

		public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> {
			return GetBuilder(factory, ref type);
		}

		public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral => type.SetBuilder(builder, this);

		public MemberProxy<InfPcLiteral> GetTypeSlot() => CreateMemberProxy(this, builder => ref builder.type);

		public InfPcLiteral Text {
			get => text.Value;
			set => text.SetValue(value, this);
		}

		public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> {
			return GetBuilder(factory, ref text);
		}

		public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral => text.SetBuilder(builder, this);

		public MemberProxy<InfPcLiteral> GetTextSlot() => CreateMemberProxy(this, builder => ref builder.text);

		/// <summary>
		/// Built lazily from whatever xmlTexts holds at first access; once it exists, BuildImpl
		/// takes its result over xmlTexts.
		/// </summary>
		public SequenceBuilder<InfPcXmlText> XmlTextsBuilder => xmlTextsBuilder ?? (xmlTextsBuilder = CreateSequenceBuilder(xmlTexts));

		public Sequence<InfPcXmlText> XmlTexts {
			get => xmlTexts;
			set {
				xmlTexts = value;
				SetModified();
				// Dropping the cached builder makes BuildImpl use the newly assigned sequence, not
				// a builder seeded from the old one.
				xmlTextsBuilder = null;
			}
		}

		protected override InfPcXmlInfo BuildImpl() {

			// With an origin, the node comes from Copy so the copy is tracked; for each member, a
			// nested builder's result takes precedence over the stored value.
			if (Origin != null) {
				return Origin.Copy(type: Option.New<InfPcLiteral>(type.Builder?.Build() ?? type.Value), text: Option.New<InfPcLiteral>(text.Builder?.Build() ?? text.Value), xmlTexts: xmlTextsBuilder?.Build() ?? xmlTexts, trackerTokenSource: CopyTrackerToken);
			}
			try {
				return InfPcEmit.Instance.XmlInfo(
					type.Builder?.Build() ?? type.Value,
					text.Builder?.Build() ?? text.Value,
					xmlTextsBuilder?.Build() ?? xmlTexts);
			} catch (ArgumentNullException ex) {
				// A null-member ArgumentNullException from InfPcEmit is rethrown as the builder's
				// missing-member exception.
				throw GetMissingMemberException(ex);
			}
		}
	}
}
