/*
 * Defines the syntax-tree node for an XMLSERIALIZE expression: a leading keyword, parentheses, a
 * document/content keyword, a required inner expression and six optional clauses. The node is
 * immutable, and changes produce new instances through Copy, Replace or the nested Builder, all of
 * which go through TdEmit. Child order is a shared contract: the field order, the GetSlot indices
 * 0 to 10, the Serializer write order and the CreateObject read order all match, so a change to
 * one must be repeated in the others. Validating constructors reject null required members, while
 * the error constructors build placeholder nodes with no members.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// All members are readonly, so a node never changes after construction; a modified node is
    /// always a new instance.
    /// </summary>
    public class TdXmlSerialize : SqlExpr, IT12DataAst
    {
        /// <summary>
        /// Fields are listed in the same order as the slot indices 0 to 10. The five non-Option
        /// fields are required and are checked by MemberValidation.
        /// </summary>
        public readonly TdKeyword XmlSerialize;
        public readonly SqlPunctuator Lpar;
        public readonly TdDocumentContentSequenceKeyword DocumentContent;
        public readonly SqlExpr Expr;
        /// <summary>
        /// The six Option fields are optional clauses. An absent clause is an Option without a
        /// value rather than null, and MemberValidation does not check these fields.
        /// </summary>
        public readonly Option<TdAsDataType> AsDataType;
        public readonly Option<TdEncodingXml> EncodingXml;
        public readonly Option<TdWithNoBom> WithNoBom;
        public readonly Option<TdVersionChar> VersionChar;
        public readonly Option<TdXmlDeclaration> XmlDeclaration;
        public readonly Option<TdIndent> Indent;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Exposed as Serializer.Key, the identity this node's serializer reports to the
        /// serialization framework.
        /// </summary>
        private const long uniqueKey = 639276723623667396L;

        /// <summary>
        /// Primary precedence fits because the construct is closed by its own parentheses.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;
    
        #region Contructors

        /// <summary>
        /// Verify members of the node before initialize
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlSerialize(TdKeyword xmlSerialize, SqlPunctuator lpar, TdDocumentContentSequenceKeyword documentContent, SqlExpr expr, Option<TdAsDataType> asDataType, Option<TdEncodingXml> encodingXml, Option<TdWithNoBom> withNoBom, Option<TdVersionChar> versionChar, Option<TdXmlDeclaration> xmlDeclaration, Option<TdIndent> indent, SqlPunctuator rpar)
            : this(MemberValidation(xmlSerialize, lpar, documentContent, expr, rpar) ? xmlSerialize : default, lpar, documentContent, expr, asDataType, encodingXml, withNoBom, versionChar, xmlDeclaration, indent, rpar, 0)
        {

        }

        /// <summary>
        /// The check returns true so it can sit inside a constructor initializer's conditional
        /// expression, since a chained constructor cannot run statements before it delegates.
        /// Because false is never returned, the `default` branch in the callers is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword xmlSerialize, SqlPunctuator lpar, TdDocumentContentSequenceKeyword documentContent, SqlExpr expr, SqlPunctuator rpar)
        {
            // Members are tested in field order and only the first null is reported. For example,
            // a non-null keyword with a null lpar gives "Lpar". A null keyword reports NodeName
            // ("XmlSerialize") rather than a field name.
            string memberName = xmlSerialize == null ? NodeName : lpar == null ? "Lpar" : documentContent == null ? "DocumentContent" : expr == null ? "Expr" : rpar == null ? "Rpar" : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, $"{nameof(TdXmlSerialize)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Constructor using members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlSerialize(TdKeyword xmlSerialize, SqlPunctuator lpar, TdDocumentContentSequenceKeyword documentContent, SqlExpr expr, Option<TdAsDataType> asDataType, Option<TdEncodingXml> encodingXml, Option<TdWithNoBom> withNoBom, Option<TdVersionChar> versionChar, Option<TdXmlDeclaration> xmlDeclaration, Option<TdIndent> indent, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // Reading the static field ensures the type's static initializers, including the read
            // of TdLanguageServices.InitToken, have run before a node is built. Every constructor
            // repeats this read. The unused int parameter only separates this signature from the
            // internal validating overload that has the same member list.
            _ = InitToken;
            // Members are stored as given, with no null check here. Validation happens only in the
            // internal overload, and Serializer.CreateObject calls this constructor directly.
            this.XmlSerialize = xmlSerialize;
            this.Lpar = lpar;
            this.DocumentContent = documentContent;
            this.Expr = expr;
            this.AsDataType = asDataType;
            this.EncodingXml = encodingXml;
            this.WithNoBom = withNoBom;
            this.VersionChar = versionChar;
            this.XmlDeclaration = xmlDeclaration;
            this.Indent = indent;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Constructor with <paramref name="locationInfo"/> and members
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlSerialize(TdKeyword xmlSerialize, SqlPunctuator lpar, TdDocumentContentSequenceKeyword documentContent, SqlExpr expr, Option<TdAsDataType> asDataType, Option<TdEncodingXml> encodingXml, Option<TdWithNoBom> withNoBom, Option<TdVersionChar> versionChar, Option<TdXmlDeclaration> xmlDeclaration, Option<TdIndent> indent, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xmlSerialize, lpar, documentContent, expr, rpar) ? xmlSerialize : default, lpar, documentContent, expr, asDataType, encodingXml, withNoBom, versionChar, xmlDeclaration, indent, rpar)
        {
        }

        /// <summary>
        /// Constructor with <paramref name="locationInfo"/> and members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlSerialize(ref LocationInfo locationInfo, TdKeyword xmlSerialize, SqlPunctuator lpar, TdDocumentContentSequenceKeyword documentContent, SqlExpr expr, Option<TdAsDataType> asDataType, Option<TdEncodingXml> encodingXml, Option<TdWithNoBom> withNoBom, Option<TdVersionChar> versionChar, Option<TdXmlDeclaration> xmlDeclaration, Option<TdIndent> indent, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            // The base receives isError false, so the node is treated as a normal node at the
            // given location.
            _ = InitToken;
            this.XmlSerialize = xmlSerialize;
            this.Lpar = lpar;
            this.DocumentContent = documentContent;
            this.Expr = expr;
            this.AsDataType = asDataType;
            this.EncodingXml = encodingXml;
            this.WithNoBom = withNoBom;
            this.VersionChar = versionChar;
            this.XmlDeclaration = xmlDeclaration;
            this.Indent = indent;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error Constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlSerialize(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // No member is assigned, so the reference fields stay null and the Option fields keep
            // their default values. Code that reads members of an error node must allow for this.
            _ = InitToken;
        }

        /// <summary>
        /// Error Constructor for initial text
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlSerialize(Sequence<PlainAtom> text)
            : base(text)
        {
            // Builds an error node from raw plain atoms rather than from parsed members.
            _ = InitToken;
        }

        /// <summary>
        /// Error Constructor using <paramref name="locationInfo"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlSerialize(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Passes isError true, so the node is marked as an error covering the given location.
            _ = InitToken;
        }

        /// <summary>
        /// Error Constructor using a plain <paramref name="node"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlSerialize(PlainAtom node)
            : base(node)
        {
            // Wraps a single plain atom as an error node; as with the other error constructors, no
            // member is assigned.
            _ = InitToken;
        }

        #endregion

        /// <summary>
        /// This is the same type id that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.XmlSerialize;

        /// <summary>
        /// Required members fill the slot directly, while optional ones call Option.Fill, so an
        /// absent clause still occupies its index. For example, index 4 always refers to the AS
        /// data-type clause, whether or not it is present. Any index outside 0 to 10 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(XmlSerialize),
                1 => slot.Fill(Lpar),
                2 => slot.Fill(DocumentContent),
                3 => slot.Fill(Expr),
                4 => AsDataType.Fill(ref slot),
                5 => EncodingXml.Fill(ref slot),
                6 => WithNoBom.Fill(ref slot),
                7 => VersionChar.Fill(ref slot),
                8 => XmlDeclaration.Fill(ref slot),
                9 => Indent.Fill(ref slot),
                10 => slot.Fill(Rpar),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of non-default arms in GetSlot.
                return 11;
            }
        }

        /// <summary>
        /// Also used as the parameter name in MemberValidation when the leading keyword is missing.
        /// </summary>
        public const string NodeName = "XmlSerialize";

        /// <summary>
        /// Lets the generic factory machinery create error nodes from a location or raw text, and
        /// create builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdXmlSerialize, Builder>
        {
            protected override TdXmlSerialize CreateErrorNode(ref LocationInfo location) => new TdXmlSerialize(ref location);
            protected override TdXmlSerialize CreateErrorNode(Sequence<PlainAtom> text) => new TdXmlSerialize(text);

            public override Builder CreateBuilder(TdXmlSerialize node) => new Builder(node);
        }

        /// <summary>
        /// Read by every constructor so that language-service initialization happens before node
        /// creation.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// The factory instance is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdXmlSerialize, Builder> Factory =>
            factory ??= new NodeFactory();

        /// <summary>
        /// A null argument keeps the current member. For an optional clause, passing an Option with
        /// no value removes it, which is why these parameters are nullable Options. The keyword and
        /// both parentheses are always reused from this node. documentContent is given as a kind
        /// and re-emitted as a new keyword token with default comments. Because a null expr keeps
        /// Expr, Copy cannot clear the required expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdXmlSerialize Copy(DocumentContentSequenceKeyword? documentContent = null, SqlExpr expr = null, Option<TdAsDataType>? asDataType = null, Option<TdEncodingXml>? encodingXml = null, Option<TdWithNoBom>? withNoBom = null, Option<TdVersionChar>? versionChar = null, Option<TdXmlDeclaration>? xmlDeclaration = null, Option<TdIndent>? indent = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = TdEmit.Instance.CreateXmlSerialize(XmlSerialize, Lpar, documentContent.HasValue ? TdEmit.Instance.DocumentContentSequenceKeyword(documentContent.Value, default(Comments)) : DocumentContent, expr ?? Expr, asDataType.HasValue ? asDataType.Value : AsDataType, encodingXml.HasValue ? encodingXml.Value : EncodingXml, withNoBom.HasValue ? withNoBom.Value : WithNoBom, versionChar.HasValue ? versionChar.Value : VersionChar, xmlDeclaration.HasValue ? xmlDeclaration.Value : XmlDeclaration, indent.HasValue ? indent.Value : Indent, Rpar);
            // Records the link between this node and its copy, using the optional tracker token
            // source.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Applies the replacer to every child in slot order, including the keyword and
        /// parentheses, then builds a fresh node through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateXmlSerialize(ctx.Apply(XmlSerialize), ctx.Apply(Lpar), ctx.Apply(DocumentContent), ctx.Apply(Expr), ctx.Apply(AsDataType), ctx.Apply(EncodingXml), ctx.Apply(WithNoBom), ctx.Apply(VersionChar), ctx.Apply(XmlDeclaration), ctx.Apply(Indent), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// The Export attribute makes this class discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TdXmlSerialize>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdXmlSerialize node, SerializerContext ctx)
            {
                ctx.Write(node.XmlSerialize);
                ctx.Write(node.Lpar);
                ctx.Write(node.DocumentContent);
                ctx.Write(node.Expr);
                node.AsDataType.Serialize(ctx);
                node.EncodingXml.Serialize(ctx);
                node.WithNoBom.Serialize(ctx);
                node.VersionChar.Serialize(ctx);
                node.XmlDeclaration.Serialize(ctx);
                node.Indent.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            [ExcludeFromCodeCoverage]
            protected override TdXmlSerialize CreateObject(SerializerContext ctx)
            {
                // Reads children in write order and uses the filler-argument constructor, so
                // deserialized nodes skip MemberValidation.
                return new TdXmlSerialize((TdKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (TdDocumentContentSequenceKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<TdAsDataType>.Read(ctx), Option<TdEncodingXml>.Read(ctx), Option<TdWithNoBom>.Read(ctx), Option<TdVersionChar>.Read(ctx), Option<TdXmlDeclaration>.Read(ctx), Option<TdIndent>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The builder stores only the editable parts: the document/content kind, the expression
        /// and the optional clauses. The keyword and parentheses are taken from the origin when one
        /// exists; otherwise TdEmit creates them in BuildImpl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdXmlSerialize>
        {
            /// <summary>
            /// Holds a keyword kind rather than a token; BuildImpl and Copy turn it back into a
            /// token.
            /// </summary>
            private DocumentContentSequenceKeyword documentContent;
            private Member<SqlExpr> expr;
            private Member<TdAsDataType> asDataType;
            private Member<TdEncodingXml> encodingXml;
            private Member<TdWithNoBom> withNoBom;
            private Member<TdVersionChar> versionChar;
            private Member<TdXmlDeclaration> xmlDeclaration;
            private Member<TdIndent> indent;
            public Builder(TdXmlSerialize origin = null) : base(origin)
            {
                // Without an origin, every member starts at its default, so Expr must be set
                // before BuildImpl or the build fails.
                if (origin != null)
                {
                    // The origin keyword's Kind is cast back to the kind type that Copy and TdEmit
                    // accept.
                    this.documentContent = (DocumentContentSequenceKeyword)origin.DocumentContent.Kind;
                    this.expr.Value = origin.Expr;
                    // Only clauses present on the origin are loaded, so an absent clause leaves
                    // its Member at default.
                    if (origin.AsDataType.HasValue)
                    {
                        this.asDataType.Value = origin.AsDataType.Value;
                    }
                    if (origin.EncodingXml.HasValue)
                    {
                        this.encodingXml.Value = origin.EncodingXml.Value;
                    }
                    if (origin.WithNoBom.HasValue)
                    {
                        this.withNoBom.Value = origin.WithNoBom.Value;
                    }
                    if (origin.VersionChar.HasValue)
                    {
                        this.versionChar.Value = origin.VersionChar.Value;
                    }
                    if (origin.XmlDeclaration.HasValue)
                    {
                        this.xmlDeclaration.Value = origin.XmlDeclaration.Value;
                    }
                    if (origin.Indent.HasValue)
                    {
                        this.indent.Value = origin.Indent.Value;
                    }
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => TdConstants.XmlSerialize;
            [ExcludeFromCodeCoverage]
            public DocumentContentSequenceKeyword DocumentContent
            {
                get => this.documentContent;
                // Assigning the kind marks the builder as modified.
                set { var o = this.Origin; this.documentContent = value; SetModified(); }
            }
            [ExcludeFromCodeCoverage]
            public SqlExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    // Null is rejected immediately with ArgumentNullException, since the
                    // expression is a required member.
                    this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the expression slot, created through the given factory,
            /// so the expression can be edited in place.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.expr);
            }

            /// <summary>
            /// Attaches a builder whose result supplies the expression when this builder is built.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own Member rather than a copy of it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy(this, static builder => ref builder.expr);
        
            /// <summary>
            /// This and the five optional properties after it follow the Expr pattern, but their
            /// setters have no null check.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TdAsDataType AsDataType
            {
                get
                {
                    return this.asDataType.Value;
                }
                set
                {
                    this.asDataType.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetAsDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdAsDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.asDataType);
            }

            [ExcludeFromCodeCoverage]
            public void SetAsDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdAsDataType
            {
                this.asDataType.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdAsDataType> GetAsDataTypeSlot() => CreateMemberProxy(this, static builder => ref builder.asDataType);
        
            [ExcludeFromCodeCoverage]
            public TdEncodingXml EncodingXml
            {
                get
                {
                    return this.encodingXml.Value;
                }
                set
                {
                    this.encodingXml.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetEncodingXmlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdEncodingXml
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.encodingXml);
            }

            [ExcludeFromCodeCoverage]
            public void SetEncodingXmlBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdEncodingXml
            {
                this.encodingXml.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdEncodingXml> GetEncodingXmlSlot() => CreateMemberProxy(this, static builder => ref builder.encodingXml);
        
            [ExcludeFromCodeCoverage]
            public TdWithNoBom WithNoBom
            {
                get
                {
                    return this.withNoBom.Value;
                }
                set
                {
                    this.withNoBom.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetWithNoBomBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdWithNoBom
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.withNoBom);
            }

            [ExcludeFromCodeCoverage]
            public void SetWithNoBomBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdWithNoBom
            {
                this.withNoBom.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdWithNoBom> GetWithNoBomSlot() => CreateMemberProxy(this, static builder => ref builder.withNoBom);
        
            [ExcludeFromCodeCoverage]
            public TdVersionChar VersionChar
            {
                get
                {
                    return this.versionChar.Value;
                }
                set
                {
                    this.versionChar.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetVersionCharBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdVersionChar
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.versionChar);
            }

            [ExcludeFromCodeCoverage]
            public void SetVersionCharBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdVersionChar
            {
                this.versionChar.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdVersionChar> GetVersionCharSlot() => CreateMemberProxy(this, static builder => ref builder.versionChar);
        
            [ExcludeFromCodeCoverage]
            public TdXmlDeclaration XmlDeclaration
            {
                get
                {
                    return this.xmlDeclaration.Value;
                }
                set
                {
                    this.xmlDeclaration.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetXmlDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdXmlDeclaration
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.xmlDeclaration);
            }

            [ExcludeFromCodeCoverage]
            public void SetXmlDeclarationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdXmlDeclaration
            {
                this.xmlDeclaration.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdXmlDeclaration> GetXmlDeclarationSlot() => CreateMemberProxy(this, static builder => ref builder.xmlDeclaration);
        
            [ExcludeFromCodeCoverage]
            public TdIndent Indent
            {
                get
                {
                    return this.indent.Value;
                }
                set
                {
                    this.indent.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetIndentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdIndent
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.indent);
            }

            [ExcludeFromCodeCoverage]
            public void SetIndentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdIndent
            {
                this.indent.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdIndent> GetIndentSlot() => CreateMemberProxy(this, static builder => ref builder.indent);
        
            /// <summary>
            /// There are two paths. With an origin, the result is Origin.Copy, so the origin's
            /// keyword and parentheses are kept and the copy is tracked. Without an origin, TdEmit
            /// builds the whole node, including the keyword and punctuation, with this builder's
            /// comments.
            /// </summary>
            protected override TdXmlSerialize BuildImpl()
            {
                if (this.Origin != null)
                {
                    // For each optional clause, a nested builder's result takes precedence over
                    // the stored value. For example, after SetIndentBuilder(b), b.Build() supplies
                    // INDENT even when the origin had one. Every optional argument is a non-null
                    // Option, so Copy overwrites all six clauses instead of keeping any.
                    return Origin.Copy(documentContent, expr.GetValue(), Option.New(asDataType.Builder?.Build() ?? asDataType.Value), Option.New(encodingXml.Builder?.Build() ?? encodingXml.Value), Option.New(withNoBom.Builder?.Build() ?? withNoBom.Value), Option.New(versionChar.Builder?.Build() ?? versionChar.Value), Option.New(xmlDeclaration.Builder?.Build() ?? xmlDeclaration.Value), Option.New(indent.Builder?.Build() ?? indent.Value), CopyTrackerToken);
                }
                // Missing required members surface from TdEmit as ArgumentNullException.
                try
                {
                    return TdEmit.Instance.XmlSerialize(documentContent, expr.GetValue(), asDataType.Builder?.Build() ?? asDataType.Value, encodingXml.Builder?.Build() ?? encodingXml.Value, withNoBom.Builder?.Build() ?? withNoBom.Value, versionChar.Builder?.Build() ?? versionChar.Value, xmlDeclaration.Builder?.Build() ?? xmlDeclaration.Value, indent.Builder?.Build() ?? indent.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // The exception is converted into the builder's missing-member exception, with
                    // the original passed to GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
