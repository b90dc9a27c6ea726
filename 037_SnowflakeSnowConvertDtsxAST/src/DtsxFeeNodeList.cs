/*
 * Holds eight required literal attributes of an XML element as an immutable AST node, and gives
 * the paths to read it from XML, write it back, serialize it, copy it and rebuild it through a
 * mutable builder. ReadFrom pulls each attribute from an XElement and passes the eight literals to
 * DtsxEmit.Instance.FeeNodeList, and WriteTo emits the same eight attributes again. The internal
 * constructors reject any null member through MemberValidation before chaining to protected
 * constructors that assign the readonly fields, while the error-node constructors leave the
 * members unset. GetSlot, SlotCount, the Serializer, Copy, Replace and the Builder all walk the
 * members in one fixed order, so adding or reordering a member means changing all of them
 * together.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using NodeSerializer = Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Dtsx.AST.DtsxFeeNodeList>;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxFeeNodeList : DtsxBaseForEachEnumeratorObjectDataElement
    {
        public const string NodeName = "FeeNodeList";

        /// <summary>
        /// The eight members are readonly and are set only by the two protected constructors that
        /// take them. They stay null on nodes built by the error-node constructors, so code that
        /// reads them from such a node gets null.
        /// </summary>
        public readonly DtsxLiteral EnumerationType;
        public readonly DtsxLiteral OuterXPathSourceType;
        public readonly DtsxLiteral OuterXPathString;
        public readonly DtsxLiteral InnerElementType;
        public readonly DtsxLiteral InnerXPathSourceType;
        public readonly DtsxLiteral InnerXPathString;
        public readonly DtsxLiteral SourceType;
        public readonly DtsxLiteral SourceDocument;

        /// <summary>
        /// Every attribute is required. The checks run in declaration order, so the first missing
        /// attribute in that order decides the message. For example, an element that has
        /// EnumerationType and OuterXPathSourceType but no OuterXPathString throws
        /// InvalidOperationException with "OuterXPathString attribute is required", and the later
        /// attributes are never looked at.
        /// </summary>
        public static DtsxFeeNodeList ReadFrom(XElement element)
        {
            // The null-conditional call gives null only when the attribute is absent, and the ??
            // then throws. A present attribute is always wrapped by LiteralString, whatever its
            // text.
            var EnumerationType = element.Attribute("EnumerationType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("EnumerationType attribute is required");
            var OuterXPathSourceType = element.Attribute("OuterXPathSourceType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("OuterXPathSourceType attribute is required");
            var OuterXPathString = element.Attribute("OuterXPathString")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("OuterXPathString attribute is required");
            var InnerElementType = element.Attribute("InnerElementType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("InnerElementType attribute is required");
            var InnerXPathSourceType = element.Attribute("InnerXPathSourceType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("InnerXPathSourceType attribute is required");
            var InnerXPathString = element.Attribute("InnerXPathString")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("InnerXPathString attribute is required");
            var SourceType = element.Attribute("SourceType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("SourceType attribute is required");
            var SourceDocument = element.Attribute("SourceDocument")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                ?? throw new InvalidOperationException("SourceDocument attribute is required");

            // The literals go to the emitter in the same order as the fields and slots, not
            // straight to a constructor, so any node creation the emitter does is applied here as
            // well.
            return DtsxEmit.Instance.FeeNodeList(EnumerationType, OuterXPathSourceType, OuterXPathString, InnerElementType, InnerXPathSourceType, InnerXPathString, SourceType, SourceDocument);
        }

        /// <summary>
        /// Writes the members as attributes under the element name given below, using the attribute
        /// names ReadFrom looks up, so reading the result back with ReadFrom finds all eight. The
        /// method takes each member's Value, so it expects a node whose members are all set, not an
        /// error node.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            // The element name written here is the literal below; NodeName is not used.
            writer.WriteStartElement("FEENODELIST");
            writer.WriteAttributeString("EnumerationType", EnumerationType.Value.AsString());
            writer.WriteAttributeString("OuterXPathSourceType", OuterXPathSourceType.Value.AsString());
            writer.WriteAttributeString("OuterXPathString", OuterXPathString.Value.AsString());
            writer.WriteAttributeString("InnerElementType", InnerElementType.Value.AsString());
            writer.WriteAttributeString("InnerXPathSourceType", InnerXPathSourceType.Value.AsString());
            writer.WriteAttributeString("InnerXPathString", InnerXPathString.Value.AsString());
            writer.WriteAttributeString("SourceType", SourceType.Value.AsString());
            writer.WriteAttributeString("SourceDocument", SourceDocument.Value.AsString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Validation runs inside the constructor initializer because that is the only place it can
        /// run before the chained constructor. MemberValidation either throws or returns true, so
        /// the conditional always passes enumerationType through unchanged. The trailing 0 selects
        /// the protected overload that assigns the fields with base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxFeeNodeList(DtsxLiteral enumerationType, DtsxLiteral outerXPathSourceType, DtsxLiteral outerXPathString, DtsxLiteral innerElementType, DtsxLiteral innerXPathSourceType, DtsxLiteral innerXPathString, DtsxLiteral sourceType, DtsxLiteral sourceDocument)
            : this(MemberValidation(enumerationType, outerXPathSourceType, outerXPathString, innerElementType, innerXPathSourceType, innerXPathString, sourceType, sourceDocument) ? enumerationType : default, outerXPathSourceType, outerXPathString, innerElementType, innerXPathSourceType, innerXPathString, sourceType, sourceDocument, 0)
        {
        }

        /// <summary>
        /// Reports only the first null member, checked in field order. If both innerElementType and
        /// sourceType are null, the exception names "InnerElementType". When nothing is null it
        /// returns true so it can sit inside the conditional expressions of the constructor
        /// initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DtsxLiteral enumerationType, DtsxLiteral outerXPathSourceType, DtsxLiteral outerXPathString, DtsxLiteral innerElementType, DtsxLiteral innerXPathSourceType, DtsxLiteral innerXPathString, DtsxLiteral sourceType, DtsxLiteral sourceDocument)
        {
            var nullMember = enumerationType == null ? "EnumerationType"
                : outerXPathSourceType == null ? "OuterXPathSourceType"
                : outerXPathString == null ? "OuterXPathString"
                : innerElementType == null ? "InnerElementType"
                : innerXPathSourceType == null ? "InnerXPathSourceType"
                : innerXPathString == null ? "InnerXPathString"
                : sourceType == null ? "SourceType"
                : sourceDocument == null ? "SourceDocument"
                : default(string);
            // The ParamName of the ArgumentNullException is the member name, which lets a caller
            // such as Builder.BuildImpl tell which member was missing.
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, $"DtsxFeeNodeList must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the members with no null check. It is also what Serializer.CreateObject calls,
        /// so deserialized nodes skip MemberValidation. The int parameter only separates this
        /// overload from the internal one with the same member list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFeeNodeList(DtsxLiteral enumerationType, DtsxLiteral outerXPathSourceType, DtsxLiteral outerXPathString, DtsxLiteral innerElementType, DtsxLiteral innerXPathSourceType, DtsxLiteral innerXPathString, DtsxLiteral sourceType, DtsxLiteral sourceDocument, int __filler)
            : base(0)
        {
            EnumerationType = enumerationType;
            OuterXPathSourceType = outerXPathSourceType;
            OuterXPathString = outerXPathString;
            InnerElementType = innerElementType;
            InnerXPathSourceType = innerXPathSourceType;
            InnerXPathString = innerXPathString;
            SourceType = sourceType;
            SourceDocument = sourceDocument;
        }

        /// <summary>
        /// Same validation trick as the first internal constructor, but it keeps a LocationInfo. It
        /// chains to the overload that passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxFeeNodeList(DtsxLiteral enumerationType, DtsxLiteral outerXPathSourceType, DtsxLiteral outerXPathString, DtsxLiteral innerElementType, DtsxLiteral innerXPathSourceType, DtsxLiteral innerXPathString, DtsxLiteral sourceType, DtsxLiteral sourceDocument, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(enumerationType, outerXPathSourceType, outerXPathString, innerElementType, innerXPathSourceType, innerXPathString, sourceType, sourceDocument) ? enumerationType : default, outerXPathSourceType, outerXPathString, innerElementType, innerXPathSourceType, innerXPathString, sourceType, sourceDocument)
        {
        }

        /// <summary>
        /// The ref LocationInfo comes first here so this signature does not clash with the
        /// validating constructor above, which takes the same members followed by the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFeeNodeList(ref LocationInfo locationInfo, DtsxLiteral enumerationType, DtsxLiteral outerXPathSourceType, DtsxLiteral outerXPathString, DtsxLiteral innerElementType, DtsxLiteral innerXPathSourceType, DtsxLiteral innerXPathString, DtsxLiteral sourceType, DtsxLiteral sourceDocument)
            : base(ref locationInfo, false)
        {
            EnumerationType = enumerationType;
            OuterXPathSourceType = outerXPathSourceType;
            OuterXPathString = outerXPathString;
            InnerElementType = innerElementType;
            InnerXPathSourceType = innerXPathSourceType;
            InnerXPathString = innerXPathString;
            SourceType = sourceType;
            SourceDocument = sourceDocument;
        }

        /// <summary>
        /// Leaves every member null and passes the error flag straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFeeNodeList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(text); builds a node from raw text and leaves the
        /// members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxFeeNodeList(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(location); marks the node as an error through
        /// base(ref locationInfo, true), and the members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxFeeNodeList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxFeeNodeList(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Must agree with Builder.TypeId, which returns the same DtsxConstants value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.FeeNodeList;

        /// <summary>
        /// Slot indices follow field order, 0 for EnumerationType up to 7 for SourceDocument,
        /// matching SlotCount, WriteChildren and Replace. Any index outside 0 to 7, including a
        /// negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(EnumerationType),
            1 => slot.Fill(OuterXPathSourceType),
            2 => slot.Fill(OuterXPathString),
            3 => slot.Fill(InnerElementType),
            4 => slot.Fill(InnerXPathSourceType),
            5 => slot.Fill(InnerXPathString),
            6 => slot.Fill(SourceType),
            7 => slot.Fill(SourceDocument),
            _ => throw new ArgumentException("Index out of bounds")
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// The factory is created on first access and cached in the static field below. Later calls
        /// return that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxFeeNodeList, DtsxFeeNodeList.Builder> Factory => factory
            ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies the two kinds of error node, from a location or from raw text, and builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxFeeNodeList, DtsxFeeNodeList.Builder>
        {
            protected override DtsxFeeNodeList CreateErrorNode(ref LocationInfo location) =>
                new DtsxFeeNodeList(ref location);
            protected override DtsxFeeNodeList CreateErrorNode(Sequence<PlainAtom> text) =>
                new DtsxFeeNodeList(text);
            public override DtsxFeeNodeList.Builder CreateBuilder(DtsxFeeNodeList node) =>
                new DtsxFeeNodeList.Builder(node);
        }
        /// <summary>
        /// Backing field for Factory; null until Factory is first read.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : NodeSerializer
        {
            /// <summary>
            /// Returns the uniqueKey constant declared after this class.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here is the read order CreateObject relies on, so the two must
            /// change together.
            /// </summary>
            protected override void WriteChildren(DtsxFeeNodeList node, SerializerContext ctx)
            {
                ctx.Write(node.EnumerationType);
                ctx.Write(node.OuterXPathSourceType);
                ctx.Write(node.OuterXPathString);
                ctx.Write(node.InnerElementType);
                ctx.Write(node.InnerXPathSourceType);
                ctx.Write(node.InnerXPathString);
                ctx.Write(node.SourceType);
                ctx.Write(node.SourceDocument);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the eight ctx.Read() calls take the values
            /// in the order WriteChildren wrote them. The casts throw InvalidCastException if a
            /// stored value is not a DtsxLiteral. The trailing 0 picks the non-validating
            /// constructor.
            /// </summary>
            protected override DtsxFeeNodeList CreateObject(SerializerContext ctx) =>
                new DtsxFeeNodeList((DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), 0);
        }
        /// <summary>
        /// Returned as the serializer's Key; the value is used as it stands.
        /// </summary>
        const long uniqueKey = 639276723910202462;

        /// <summary>
        /// A null or omitted argument keeps the current member because of the ?? fallbacks. Copy()
        /// with no arguments therefore rebuilds the same members, and Copy cannot be used to clear
        /// a member. Unlike ReadFrom, it goes through CreateFeeNodeList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFeeNodeList Copy(DtsxLiteral enumerationType = default, DtsxLiteral outerXPathSourceType = default, DtsxLiteral outerXPathString = default, DtsxLiteral innerElementType = default, DtsxLiteral innerXPathSourceType = default, DtsxLiteral innerXPathString = default, DtsxLiteral sourceType = default, DtsxLiteral sourceDocument = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = DtsxEmit.Instance.CreateFeeNodeList(
                enumerationType ?? EnumerationType,
                outerXPathSourceType ?? OuterXPathSourceType,
                outerXPathString ?? OuterXPathString,
                innerElementType ?? InnerElementType,
                innerXPathSourceType ?? InnerXPathSourceType,
                innerXPathString ?? InnerXPathString,
                sourceType ?? SourceType,
                sourceDocument ?? SourceDocument
                );
            // Links the new node to this one through the given token source before returning it.
            // The token source may be left as default.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each member is passed through ctx.Apply in slot order, and the node is rebuilt from the
        /// results through CreateFeeNodeList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            DtsxEmit.Instance.CreateFeeNodeList(
                ctx.Apply(EnumerationType),
                ctx.Apply(OuterXPathSourceType),
                ctx.Apply(OuterXPathString),
                ctx.Apply(InnerElementType),
                ctx.Apply(InnerXPathSourceType),
                ctx.Apply(InnerXPathString),
                ctx.Apply(SourceType),
                ctx.Apply(SourceDocument)
                );

        /// <summary>
        /// Mutable counterpart of the node. Each member has a value property, a typed child-builder
        /// getter and setter, and a slot proxy. BuildImpl turns the builder's state back into an
        /// immutable node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxFeeNodeList>
        {
            /// <summary>
            /// One Member wrapper per field. Each wrapper can hold either a finished value or a
            /// child builder, and GetValue is read when the node is built.
            /// </summary>
            private BaseBuilder.Member<DtsxLiteral> enumerationType;
            private BaseBuilder.Member<DtsxLiteral> outerXPathSourceType;
            private BaseBuilder.Member<DtsxLiteral> outerXPathString;
            private BaseBuilder.Member<DtsxLiteral> innerElementType;
            private BaseBuilder.Member<DtsxLiteral> innerXPathSourceType;
            private BaseBuilder.Member<DtsxLiteral> innerXPathString;
            private BaseBuilder.Member<DtsxLiteral> sourceType;
            private BaseBuilder.Member<DtsxLiteral> sourceDocument;

            /// <summary>
            /// With an origin, every member starts from the origin's value, so only the members
            /// that are changed differ in the built node. Without one, all members start unset.
            /// </summary>
            public Builder(DtsxFeeNodeList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    enumerationType.Value = origin.EnumerationType;
                    outerXPathSourceType.Value = origin.OuterXPathSourceType;
                    outerXPathString.Value = origin.OuterXPathString;
                    innerElementType.Value = origin.InnerElementType;
                    innerXPathSourceType.Value = origin.InnerXPathSourceType;
                    innerXPathString.Value = origin.InnerXPathString;
                    sourceType.Value = origin.SourceType;
                    sourceDocument.Value = origin.SourceDocument;
                }
            }
            public override int TypeId => DtsxConstants.FeeNodeList;
            /// <summary>
            /// The setter throws ArgumentNullException at once, so a member can't be cleared
            /// through this property. SetValue receives this builder as its owner.
            /// </summary>
            public DtsxLiteral EnumerationType
            {
                get => enumerationType.Value;
                set => enumerationType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(EnumerationType)} value can't be null."), this);
            }
            /// <summary>
            /// Gets a typed child builder for the member from the factory, passing the Member by
            /// ref so the wrapper itself can be updated.
            /// </summary>
            public TBuilder GetEnumerationTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref enumerationType);
            /// <summary>
            /// Puts a child builder in place of a direct value for this member. It is resolved when
            /// GetValue is called during BuildImpl.
            /// </summary>
            public void SetEnumerationTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => enumerationType.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a ref to the builder's field, so the proxy reads and
            /// writes the Member in place rather than a copy of the struct field.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetEnumerationTypeSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.enumerationType);
            /// <summary>
            /// Follows the same pattern as EnumerationType: null is rejected on set, and there are
            /// builder accessors and a ref-based slot proxy.
            /// </summary>
            public DtsxLiteral OuterXPathSourceType
            {
                get => outerXPathSourceType.Value;
                set => outerXPathSourceType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OuterXPathSourceType)} value can't be null."), this);
            }
            public TBuilder GetOuterXPathSourceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref outerXPathSourceType);
            public void SetOuterXPathSourceTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => outerXPathSourceType.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetOuterXPathSourceTypeSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.outerXPathSourceType);
            /// <summary>
            /// Same null-rejecting setter as the members above.
            /// </summary>
            public DtsxLiteral OuterXPathString
            {
                get => outerXPathString.Value;
                set => outerXPathString.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OuterXPathString)} value can't be null."), this);
            }
            public TBuilder GetOuterXPathStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref outerXPathString);
            public void SetOuterXPathStringBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => outerXPathString.SetBuilder(builder, this);
            /// <summary>
            /// Slot proxy over outerXPathString, bound by ref like the others.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetOuterXPathStringSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.outerXPathString);
            /// <summary>
            /// Same pattern again, for the fourth member in slot order.
            /// </summary>
            public DtsxLiteral InnerElementType
            {
                get => innerElementType.Value;
                set => innerElementType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(InnerElementType)} value can't be null."), this);
            }
            public TBuilder GetInnerElementTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref innerElementType);
            public void SetInnerElementTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => innerElementType.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetInnerElementTypeSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.innerElementType);
            /// <summary>
            /// Same pattern, for the fifth member in slot order.
            /// </summary>
            public DtsxLiteral InnerXPathSourceType
            {
                get => innerXPathSourceType.Value;
                set => innerXPathSourceType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(InnerXPathSourceType)} value can't be null."), this);
            }
            public TBuilder GetInnerXPathSourceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref innerXPathSourceType);
            public void SetInnerXPathSourceTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => innerXPathSourceType.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetInnerXPathSourceTypeSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.innerXPathSourceType);
            /// <summary>
            /// Same pattern, for the sixth member in slot order.
            /// </summary>
            public DtsxLiteral InnerXPathString
            {
                get => innerXPathString.Value;
                set => innerXPathString.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(InnerXPathString)} value can't be null."), this);
            }
            public TBuilder GetInnerXPathStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref innerXPathString);
            public void SetInnerXPathStringBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => innerXPathString.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetInnerXPathStringSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.innerXPathString);
            /// <summary>
            /// Same pattern, for the seventh member in slot order.
            /// </summary>
            public DtsxLiteral SourceType
            {
                get => sourceType.Value;
                set => sourceType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(SourceType)} value can't be null."), this);
            }
            public TBuilder GetSourceTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref sourceType);
            public void SetSourceTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => sourceType.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetSourceTypeSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.sourceType);
            /// <summary>
            /// Last member, slot 7. Its property, builder accessors and proxy match the others.
            /// </summary>
            public DtsxLiteral SourceDocument
            {
                get => sourceDocument.Value;
                set => sourceDocument.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(SourceDocument)} value can't be null."), this);
            }
            public TBuilder GetSourceDocumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref sourceDocument);
            public void SetSourceDocumentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => sourceDocument.SetBuilder(builder, this);
            /// <summary>
            /// Slot proxy for sourceDocument; this closes the per-member accessors.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetSourceDocumentSlot() => CreateMemberProxy(this, static (DtsxFeeNodeList.Builder builder) => ref builder.sourceDocument);
            /// <summary>
            /// An origin-based builder goes through Copy, while a fresh builder goes through the
            /// emitter. Only the fresh path turns a missing member into a missing-member error.
            /// </summary>
            protected override DtsxFeeNodeList BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy falls back to the origin's own member wherever a GetValue result is
                    // null. CopyTrackerToken is passed on so the new node is tracked against the
                    // origin.
                    return Origin.Copy(enumerationType.GetValue(), outerXPathSourceType.GetValue(), outerXPathString.GetValue(), innerElementType.GetValue(), innerXPathSourceType.GetValue(), innerXPathString.GetValue(), sourceType.GetValue(), sourceDocument.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // With no origin, any member never set reaches the emitter as whatever
                    // GetValue yields for it.
                    return DtsxEmit.Instance.FeeNodeList(enumerationType.GetValue(), outerXPathSourceType.GetValue(), outerXPathString.GetValue(), innerElementType.GetValue(), innerXPathSourceType.GetValue(), innerXPathString.GetValue(), sourceType.GetValue(), sourceDocument.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the build, such as the one MemberValidation
                    // raises naming the first null member, is passed to GetMissingMemberException,
                    // and the exception that returns is thrown instead.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
