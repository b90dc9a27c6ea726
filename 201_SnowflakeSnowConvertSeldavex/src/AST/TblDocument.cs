/*
 * TblDocument is the root compound of a Tbl tree and holds an XML root element and an XML
 * declaration literal as its two child slots. ReadFrom parses the element from an XmlReader, and
 * WriteTo hands writing to that element. Normal creation goes through TblEmit, whose
 * CreateDocument calls the validating internal constructor, which throws ArgumentNullException
 * naming the first null member. Builder lets a caller set or replace members and then either
 * copies an origin node or builds a new one. Serializer writes Root then XmlDeclaration and reads
 * them back in the same order. TblSource wraps a root compound as a named AST source, and
 * TblSourceBuilder creates sources.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Xml.AST;

namespace Snowflake.SnowConvert.Seldavex.AST
{
    public class TblDocument : TblCompound
    {
        /// <summary>
        /// Root is slot 0 and XmlDeclaration is slot 1 in GetSlot, and the serializer stores them
        /// in that same order.
        /// </summary>
        public readonly XmElement Root;
        public readonly XmLiteral XmlDeclaration;
        public const string NodeName = "Document";

        /// <summary>
        /// When no declaration is passed, an empty-string literal is used so the validating
        /// constructor does not throw; the root element is read from the reader through
        /// XmElement.ReadFrom.
        /// </summary>
        public static TblDocument ReadFrom(XmlReader reader, XmLiteral xmlDeclaration = default)
        {
            if (xmlDeclaration is null)
            {
                xmlDeclaration = XmEmit.Instance.LiteralFromString(string.Empty);
            }

            return new TblDocument(root: XmElement.ReadFrom(reader), xmlDeclaration);
        }

        /// <summary>
        /// Only Root is written, and the declaration is not emitted here;
        /// TblPrettyPrinter.PrintToString writes it as a preamble of its own.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            Root.WriteTo(writer);
        }
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes root
        /// through and never takes the default branch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TblDocument(XmElement root, XmLiteral xmlDeclaration)
            : this(MemberValidation(root, xmlDeclaration) ? root : default, xmlDeclaration, __filler: /* patron10 magic argument*/ 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(XmElement root, XmLiteral xmlDeclaration)
        {
            // Root is checked first, so when both members are null the exception names "Root".
            var whichMemberIsNull =
            root == null ? "Root" :
            xmlDeclaration == null ? "XmlDeclaration" :
            default;
            
            if (whichMemberIsNull != null)
          {
              throw new ArgumentNullException(paramName: whichMemberIsNull, message: "TblDocument must not contain null members.");
          }
            
            return true;
        }

        /// <summary>
        /// Assigns the members without checks; the validating constructor chains here, and the
        /// serializer calls it directly, so deserialized documents are not validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TblDocument(XmElement root, XmLiteral xmlDeclaration, int __filler)
            : base(/* patron10 magic argument*/ 0)
        {
            this.Root = root;
            this.XmlDeclaration = xmlDeclaration;
        }

        /// <summary>
        /// Applies the same validation, but also attaches a source location and marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TblDocument(XmElement root, XmLiteral xmlDeclaration, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(root, xmlDeclaration) ? root : default, xmlDeclaration)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TblDocument(ref LocationInfo locationInfo, XmElement root, XmLiteral xmlDeclaration)
            : base(ref locationInfo, isError: false)
        {
            this.Root = root;
            this.XmlDeclaration = xmlDeclaration;
        }

        /// <summary>
        /// The error-node constructors here and below leave Root and XmlDeclaration null;
        /// NodeFactory builds its error nodes through the (ref LocationInfo) and
        /// Sequence&lt;PlainAtom&gt; overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TblDocument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TblDocument(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TblDocument(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TblDocument(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TblConstants.Document;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 gives Root and index 1 gives XmlDeclaration; any other index, negative ones
            // included, throws, so this must stay in step with SlotCount.
            if (index == 0) return slot.Fill(Root);
            if (index == 1) return slot.Fill(XmlDeclaration);

            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TblDocument, Builder>
        {
            protected override TblDocument CreateErrorNode(ref LocationInfo location)
                => new TblDocument(ref location);
            protected override TblDocument CreateErrorNode(Sequence<PlainAtom> text)
                => new TblDocument(text);
            public override Builder CreateBuilder(TblDocument node)
                => new Builder(node);
        }

        /// <summary>
        /// The factory is created on the first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TblDocument, Builder> Factory
            => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        /// <summary>
        /// Create a new instance of TblDocument from expanded members values and the underlying original node
        /// </summary>
        /// <param name="root">XmElement value with a node as base or null to use the original</param>
        /// <param name="xmlDeclaration">XmLiteral value with a node as base or null to use the original</param>
        /// <param name="trackerTokenSource">CopyTrackerToken source</param>
        /// <returns>A new TblDocument instance</returns>
        [ExcludeFromCodeCoverage]
        public TblDocument Copy(XmElement root = null,XmLiteral xmlDeclaration = null,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps the current member, so Copy() with no arguments gives an equal
            // new node; a member cannot be cleared to null this way. The result passes validation
            // in CreateDocument, and TrackCopy links it to this node with the given token source.
            var compoundCopy = TblEmit.Instance.CreateDocument(
                root ?? this.Root,
                xmlDeclaration ?? this.XmlDeclaration);
            TrackCopy(compoundCopy, trackerTokenSource);
            return compoundCopy;
        }

        /// <summary>
        /// Passes each member through the replacer context and builds a new validated document from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TblEmit.Instance.CreateDocument(ctx.Apply(Root), ctx.Apply(XmlDeclaration));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TblDocument>
        {
            private Member<XmElement> root;
            private Member<XmLiteral> xmlDeclaration;

            /// <summary>
            /// With an origin, both members start from the origin's values; without one, they start
            /// unset.
            /// </summary>
            public Builder(TblDocument origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    root.Value = origin.Root;
                    xmlDeclaration.Value = origin.XmlDeclaration;
                }
            }
            
            public override int TypeId => TblConstants.Document;
            public XmElement Root
            {
                get => root.Value;
                // The setters reject null, so a member can only be left unset by never assigning
                // it.
                set => root.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Root value can't be null."), this);
            }
            /// <summary>
            /// Returns a child builder for Root made by the given factory; SetRootBuilder installs
            /// an existing builder, and GetRootSlot exposes the member by reference through a
            /// proxy.
            /// </summary>
            public TBuilder GetRootBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : XmElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref root);
            public XmElement.Builder GetRootBuilder() => GetRootBuilder(XmElement.Factory);

            public void SetRootBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : XmElement
                => root.SetBuilder(builder, this);
            public MemberProxy<XmElement> GetRootSlot()
                => CreateMemberProxy(this, builder => ref builder.root);
            public XmLiteral XmlDeclaration
            {
                get => xmlDeclaration.Value;
                set => xmlDeclaration.SetValue(value ?? throw new ArgumentNullException(nameof(value), "XmlDeclaration value can't be null."), this);
            }
            public TBuilder GetXmlDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : XmLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref xmlDeclaration);

            public void SetXmlDeclarationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : XmLiteral
                => xmlDeclaration.SetBuilder(builder, this);
            public MemberProxy<XmLiteral> GetXmlDeclarationSlot()
                => CreateMemberProxy(this, builder => ref builder.xmlDeclaration);

            /// <summary>
            /// With an origin, the current values go to Copy, where a null value falls back to the
            /// origin's member. Otherwise TblEmit.Document validates them, and an
            /// ArgumentNullException for a missing member becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override TblDocument BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(root.GetValue(), xmlDeclaration.GetValue(), CopyTrackerToken);

                try { return TblEmit.Instance.Document(root.GetValue(), xmlDeclaration.GetValue()); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TblDocument>
        {
            public override long Key => /*TblDocument*/ 639276723422585235L;
            /// <summary>
            /// The write order Root then XmlDeclaration must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TblDocument node, SerializerContext ctx)
            {
                ctx.Write<XmElement>(node.Root);
                ctx.Write<XmLiteral>(node.XmlDeclaration);
            }
            protected override TblDocument CreateObject(SerializerContext ctx)
            {
                // The casts throw InvalidCastException if the stream holds other node types, and
                // the unvalidated constructor accepts null members.
                return new TblDocument(root: (XmElement)ctx.Read(), xmlDeclaration: (XmLiteral)ctx.Read(), __filler: /* patron10 magic argument*/ 0);
            }
        }
    }

    /// <summary>
    /// Document casts Root with as, so it is null when the root compound is not a TblDocument.
    /// </summary>
    public class TblSource : AstSource
    {
        private TblSource()
        {
        }

        internal TblSource(TblSourceBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Passes null for the two middle base arguments and keeps only the name and root.
        /// </summary>
        public TblSource(string name, Compound root)
            : base(name, null, null, root)
        {
        }

        internal TblSource(in AstSourceMetadata md, Compound program)
            : base(in md)
        {
        }

        internal TblSource(in AstSourceMetadata md)
            : base(in md)
        {
        }

        public override string Language => TblLanguageServices.Instance.Name;

        public override LanguageServices Services => TblLanguageServices.Instance;

        public TblDocument Document => Root as TblDocument;
        
        protected override RepositoryItemBuilder CreateBuilder() => new TblSourceBuilder(this);

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : AstSource.Serializer<TblSource>
        {
            /// <summary>
            /// Creates an empty source for the base serializer to fill; the two Impl methods add no
            /// Tbl-specific data.
            /// </summary>
            protected override TblSource CreateObject(SerializerContext ctx) => new TblSource();

            protected override void SerializeSourceImpl(TblSource node, SerializerContext ctx)
            {
            }

            protected override void DeserializeSourceImpl(TblSource node, SerializerContext ctx)
            {
            }

            public override long Key => /*TblSource*/ 639276723422609146L;
        }
    }

    public class TblSourceBuilder : AstSourceBuilder
    {
        private TblDocument root;

        internal TblSourceBuilder(TblSource source)
            : base(source)
        {
            this.root = source.Document;
        }

        /// <summary>
        /// A null encoding falls back to System.Text.Encoding.Default.
        /// </summary>
        public TblSourceBuilder(string name, System.Text.Encoding encoding)
            : base(name, encoding ?? System.Text.Encoding.Default)
        {
        }

        public string Language => "Tbl";

        /// <summary>
        /// Builds the TblSource from this builder's state.
        /// </summary>
        protected override AstSource CreateSource() => new TblSource(this);
    }
}
