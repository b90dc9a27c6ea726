/*
 * Models an XMLSERIALIZE expression as seven ordered children: the keyword, the opening
 * parenthesis, the DOCUMENT/CONTENT keyword, the value expression, an optional AS type, an
 * optional indent clause and the closing parenthesis. The internal constructors reject null
 * required children and then chain to protected constructors that only store fields. GetSlot,
 * Replace and the Serializer all walk the children in that same order, so changing one means
 * changing all of them. The Builder holds mutable members and produces a node either by copying
 * its origin or by emitting a new node through OraEmit. Every constructor reads the static
 * InitToken.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Ora XmlSerialize node.
    /// Grammar: XMLSERIALIZE ( ( DOCUMENT | CONTENT ( value_expr [ AS { CLOB | BLOB | NCLOB } [ {ENCODING encoding_name | VERSION 'version_string'} ] ]
    /// [ {HIDE | SHOW} DEFAULTS ] [ NO | [INDENT[ SIZE=nn]] ]
    /// </summary>
    public class OraXmlSerialize : SqlExpr, IOraAst
    {
        /// <summary>
        /// Used as the parameter name of the ArgumentNullException when the leading keyword is
        /// null.
        /// </summary>
        public const string NodeName = "XmlSerialize";
        /// <summary>
        /// Fields are declared in slot order. AsType and Indent are Option wrappers and may be
        /// absent. The other members are null-checked only on the internal constructor paths.
        /// </summary>
        public readonly OraKeyword XmlSerialize;
        public readonly SqlPunctuator Lpar;
        public readonly OraXmlSerializeDocumentContentKeyword DocumentContent;
        public readonly SqlExpr ValueExpr;
        public readonly Option<OraXmlSerializeAsType> AsType;
        public readonly Option<OraXmlSerializeIndent> Indent;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Assigned once, in the static constructor, from OraLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned by Serializer.Key to tag this node kind in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779855201L;

        /// <summary>
        /// Primary precedence is reported because the expression is fully enclosed in its own
        /// parentheses.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;
        /// <summary>
        /// MemberValidation runs as an argument of the chained call, so the check happens before
        /// any field is stored. The ternary always yields xmlSerialize, because validation either
        /// returns true or throws. The trailing 0 selects the protected overload that skips
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXmlSerialize(OraKeyword xmlSerialize, SqlPunctuator lpar, OraXmlSerializeDocumentContentKeyword documentContent, SqlExpr valueExpr, Option<OraXmlSerializeAsType> asType, Option<OraXmlSerializeIndent> indent, SqlPunctuator rpar) :
          this(MemberValidation(xmlSerialize, lpar, documentContent, valueExpr, rpar) ? xmlSerialize : null, lpar, documentContent, valueExpr, asType, indent, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword xmlSerialize, SqlPunctuator lpar, OraXmlSerializeDocumentContentKeyword documentContent, SqlExpr valueExpr, SqlPunctuator rpar)
        {
            // The chained conditional reports only the first null member, in slot order. For
            // example, with lpar and rpar both null the exception names Lpar. AsType and Indent
            // are not checked because an absent clause is a valid Option.
            var memberInError = xmlSerialize == null ? NodeName : lpar == null ? nameof(Lpar) : documentContent == null ? nameof(DocumentContent) : valueExpr == null ? nameof(ValueExpr) : rpar == null ? nameof(Rpar) : null;
            if (memberInError != null)
            {
                throw new ArgumentNullException(memberInError, $"{nameof(OraXmlSerialize)} must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused __filler argument only separates this signature from the internal one. No
        /// null check happens here, so Serializer.CreateObject builds nodes without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlSerialize(OraKeyword xmlSerialize, SqlPunctuator lpar, OraXmlSerializeDocumentContentKeyword documentContent, SqlExpr valueExpr, Option<OraXmlSerializeAsType> asType, Option<OraXmlSerializeIndent> indent, SqlPunctuator rpar, int __filler) :
            base(0)
        {
            // This check ensures that if the static constructor hasn't
            // been explicitly declared, the language services are initialized
            // as expected.
            _ = InitToken;
            XmlSerialize = xmlSerialize;
            Lpar = lpar;
            DocumentContent = documentContent;
            ValueExpr = valueExpr;
            AsType = asType;
            Indent = indent;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the filler-free constructor, then forwards the caller's location by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXmlSerialize(OraKeyword xmlSerialize, SqlPunctuator lpar, OraXmlSerializeDocumentContentKeyword documentContent, SqlExpr valueExpr, Option<OraXmlSerializeAsType> asType, Option<OraXmlSerializeIndent> indent, SqlPunctuator rpar, ref LocationInfo locationInfo) :
          this(ref locationInfo, MemberValidation(xmlSerialize, lpar, documentContent, valueExpr, rpar) ? xmlSerialize : null, lpar, documentContent, valueExpr, asType, indent, rpar)
        { }

        /// <summary>
        /// Passes false for the error flag, so the node is built as a normal node with the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlSerialize(ref LocationInfo locationInfo, OraKeyword xmlSerialize, SqlPunctuator lpar, OraXmlSerializeDocumentContentKeyword documentContent, SqlExpr valueExpr, Option<OraXmlSerializeAsType> asType, Option<OraXmlSerializeIndent> indent, SqlPunctuator rpar) :
            base(ref locationInfo, false)
        {
            // This check ensures that if the static constructor hasn't
            // been explicitly declared, the language services are initialized
            // as expected.
            _ = InitToken;
            XmlSerialize = xmlSerialize;
            Lpar = lpar;
            DocumentContent = documentContent;
            ValueExpr = valueExpr;
            AsType = asType;
            Indent = indent;
            Rpar = rpar;
        }
        /// <summary>
        /// Leaves every child field null; only the base class receives the location and error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlSerialize(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            // This check ensures that if the static constructor hasn't
            // been explicitly declared, the language services are initialized
            // as expected.
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; all child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXmlSerialize(Sequence<PlainAtom> text) :
            base(text)
        {
            // This check ensures that if the static constructor hasn't
            // been explicitly declared, the language services are initialized
            // as expected.
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory uses it for error nodes at a location, and
        /// all child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXmlSerialize(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
            // This check ensures that if the static constructor hasn't
            // been explicitly declared, the language services are initialized
            // as expected.
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom in the base class and leaves all child fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlSerialize(PlainAtom node) :
            base(node)
        {
            // This check ensures that if the static constructor hasn't
            // been explicitly declared, the language services are initialized
            // as expected.
            _ = InitToken;
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, which ties the node and its builder to one
        /// type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.XmlSerialize;

        /// <summary>
        /// Maps the slot index to a child. Optional members delegate to Option.Fill rather than
        /// slot.Fill. Any index outside 0 to 6 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(XmlSerialize);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(DocumentContent);
                case 3: return slot.Fill(ValueExpr);
                case 4: return AsType.Fill(ref slot);
                case 5: return Indent.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraXmlSerialize, OraXmlSerialize.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Create a copy of the current node replacing any specified members
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlSerialize Copy(
            OraXmlSerializeDocumentContentKeyword documentContent = null,
            SqlExpr valueExpr = null,
            Option<OraXmlSerializeAsType>? asType = null,
            Option<OraXmlSerializeIndent>? indent = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // The keyword and both parentheses are always taken from this node. A null
            // documentContent or valueExpr keeps the current child. For asType and indent, a null
            // nullable keeps the current clause, while passing an Option that holds no value
            // removes the clause from the copy.
            var replacement = OraEmit.Instance.CreateXmlSerialize(this.XmlSerialize, this.Lpar,
                documentContent == null ? this.DocumentContent : documentContent,
                valueExpr ?? this.ValueExpr,
                asType.HasValue ? asType.Value : this.AsType,
                indent.HasValue ? indent.Value : this.Indent,
                this.Rpar
            );
            // Records the replacement as a copy of this node, using the optional tracker token
            // source.
            this.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Applies the replacer to every child in slot order, then rebuilds the node through
        /// OraEmit from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateXmlSerialize(ctx.Apply(this.XmlSerialize), ctx.Apply(this.Lpar), ctx.Apply(this.DocumentContent), ctx.Apply(this.ValueExpr), ctx.Apply(this.AsType), ctx.Apply(this.Indent), ctx.Apply(this.Rpar));
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Reading OraLanguageServices.InitToken here makes that class initialize before any
        /// instance of this node can exist.
        /// </summary>
        static OraXmlSerialize()
        {
            InitToken = OraLanguageServices.InitToken;
        }
  
        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlSerialize, OraXmlSerialize.Builder>
        {
            protected override OraXmlSerialize CreateErrorNode(ref LocationInfo location) => new OraXmlSerialize(ref location);
            protected override OraXmlSerialize CreateErrorNode(Sequence<PlainAtom> text) => new OraXmlSerialize(text);
            public override OraXmlSerialize.Builder CreateBuilder(OraXmlSerialize node) => new OraXmlSerialize.Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXmlSerialize>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject exactly. Optional members
            /// write through Option.Serialize so that their absence is also recorded.
            /// </summary>
            protected override void WriteChildren(OraXmlSerialize node, SerializerContext ctx)
            {
                ctx.Write(node.XmlSerialize);
                ctx.Write(node.Lpar);
                ctx.Write(node.DocumentContent);
                ctx.Write(node.ValueExpr);
                node.AsType.Serialize(ctx);
                node.Indent.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Reads the children back in write order and uses the filler constructor, so the
            /// deserialized children are not null-checked.
            /// </summary>
            protected override OraXmlSerialize CreateObject(SerializerContext ctx) => new OraXmlSerialize((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraXmlSerializeDocumentContentKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<OraXmlSerializeAsType>.Read(ctx), Option<OraXmlSerializeIndent>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlSerialize>
        {
            /// <summary>
            /// Held as a plain field, unlike the Member fields below, which can hold either a value
            /// or a nested builder.
            /// </summary>
            OraXmlSerializeDocumentContentKeyword documentContent;
            BaseBuilder.Member<SqlExpr> valueExpr;
            BaseBuilder.Member<OraXmlSerializeAsType> asType;
            BaseBuilder.Member<OraXmlSerializeIndent> indent;

            /// <summary>
            /// Without an origin, every member starts empty. With an origin, optional clauses are
            /// copied only when present, so an absent clause leaves its member empty.
            /// </summary>
            public Builder(OraXmlSerialize origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.documentContent = origin.DocumentContent;
                    this.valueExpr.Value = origin.ValueExpr;
                    if (origin.AsType.HasValue)
                    {
                        this.asType.Value = origin.AsType.Value;
                    }
                    if (origin.Indent.HasValue)
                    {
                        this.indent.Value = origin.Indent.Value;
                    }
                }
            }
            public override int TypeId => OraConstants.XmlSerialize;

            public OraXmlSerializeDocumentContentKeyword DocumentContent
            {
                get
                {
                    return this.documentContent;
                }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null value
                    // reaches Copy, which treats null as "keep the origin's DocumentContent".
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(DocumentContent)} value can't be null.");
                    }
                    this.documentContent = value;
                    this.SetModified();
                }
            }

            public SqlExpr ValueExpr
            {
                get
                {
                    return this.valueExpr.Value;
                }
                set
                {
                    // Null is always refused, even when an origin exists, and the exception is
                    // thrown before SetValue runs.
                    this.valueExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ValueExpr)} value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the value expression and stores it in the member, so
            /// BuildImpl builds it through valueExpr.GetValue.
            /// </summary>
            public TBuilder GetValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.valueExpr);
            }
            public void SetValueExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.valueExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// The accessor is cached in a static field and shared by all builders; it is created
            /// on the first call.
            /// </summary>
            public MemberProxy<SqlExpr> GetValueExprSlot()
            {
                return CreateMemberProxy(this, valueExprAccessor ?? (valueExprAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.valueExpr)));
            }

            public OraXmlSerializeAsType AsType
            {
                get
                {
                    return this.asType.Value;
                }
                set
                {
                    // No null check here, unlike ValueExpr, because the AS clause is optional.
                    this.asType.SetValue(value, this);
                }
            }
            public TBuilder GetAsTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraXmlSerializeAsType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OraXmlSerializeAsType, TNode, TBuilder>(factory, ref this.asType);
            }
            public void SetAsTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraXmlSerializeAsType
            {
                this.asType.SetBuilder(builder, this);
            }
            public MemberProxy<OraXmlSerializeAsType> GetAsTypeSlot()
            {
                return CreateMemberProxy(this, asTypeAccessor ?? (asTypeAccessor = new BaseBuilder.MemberAccessor<OraXmlSerializeAsType, Builder>(builder => ref builder.asType)));
            }

            public OraXmlSerializeIndent Indent
            {
                get
                {
                    return this.indent.Value;
                }
                set
                {
                    // Accepts null, like AsType, because the indent clause is optional.
                    this.indent.SetValue(value, this);
                }
            }
            public TBuilder GetIndentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraXmlSerializeIndent where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OraXmlSerializeIndent, TNode, TBuilder>(factory, ref this.indent);
            }
            public void SetIndentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraXmlSerializeIndent
            {
                this.indent.SetBuilder(builder, this);
            }
            public MemberProxy<OraXmlSerializeIndent> GetIndentSlot()
            {
                return CreateMemberProxy(this, indentAccessor ?? (indentAccessor = new BaseBuilder.MemberAccessor<OraXmlSerializeIndent, Builder>(builder => ref builder.indent)));
            }
            /// <summary>
            /// Chooses between copying the origin and emitting a new node, depending on whether the
            /// builder started from an existing node.
            /// </summary>
            protected override OraXmlSerialize BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A nested builder, if one is set, wins over the stored value for each
                    // optional clause. The result is wrapped by Option.New and passed as a
                    // non-null nullable, so Copy always takes the clause from the builder rather
                    // than from the origin.
                    return this.Origin.Copy(this.documentContent, this.valueExpr.GetValue(), Option.New((this.asType.Builder as IBuilder<OraXmlSerializeAsType>)?.Build() ?? this.asType.Value), Option.New((this.indent.Builder as IBuilder<OraXmlSerializeIndent>)?.Build() ?? this.indent.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Missing required members surface from OraEmit as ArgumentNullException;
                        // these are turned into the builder's missing-member exception, and the
                        // builder's comments are attached to the new node.
                        return OraEmit.Instance.XmlSerialize(this.documentContent, this.valueExpr.GetValue(), (this.asType.Builder as IBuilder<OraXmlSerializeAsType>)?.Build() ?? this.asType.Value, (this.indent.Builder as IBuilder<OraXmlSerializeIndent>)?.Build() ?? this.indent.Value, this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }

            /// <summary>
            /// Static caches used by the Get…Slot methods, so one accessor per member is shared
            /// across all Builder instances.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlExpr, Builder> valueExprAccessor;
            private static BaseBuilder.MemberAccessor<OraXmlSerializeAsType, Builder> asTypeAccessor;
            private static BaseBuilder.MemberAccessor<OraXmlSerializeIndent, Builder> indentAccessor;
        }
    }

}
