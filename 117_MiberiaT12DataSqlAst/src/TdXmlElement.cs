/*
 * Represents an XmlElement call as an immutable syntax-tree node with thirteen children in source
 * order: the XmlElement keyword, an opening parenthesis, a Name keyword, the element name, then
 * optional commas, a namespace declaration, attributes, a value expression, an on-null option and
 * a returning clause, and finally a closing parenthesis. The internal constructors null-check the
 * five required children before storing them. GetSlot, the Serializer and Replace all visit the
 * children in that same order. Copy, Replace and the nested Builder never change a node; they
 * produce new ones through TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdXmlElement : SqlExpr, IT12DataAst
    {
        /// <summary>
        /// Required children, checked by MemberValidation when the node is built through an
        /// internal constructor; error-node constructors leave them null.
        /// </summary>
        public readonly TdKeyword XmlElement;
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword Name;
        public readonly SqlName ElementName;
        /// <summary>
        /// Each separator comma is stored on its own; nothing in this class ties Comma's presence
        /// to whether NamespaceDeclaration is present, nor Comma1 to Attributes, nor Comma2 to
        /// XmlValueExpr.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        public readonly Option<SqlXmlNamespacesDeclaration> NamespaceDeclaration;
        public readonly Option<SqlPunctuator> Comma1;
        public readonly Option<TdXmlAttributes> Attributes;
        public readonly Option<SqlPunctuator> Comma2;
        public readonly Option<SqlExpr> XmlValueExpr;
        public readonly Option<TdOptionOnNull> OptionOnNull;
        public readonly Option<SqlReturning> Returning;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Reading TdLanguageServices.InitToken here makes the runtime initialize
        /// TdLanguageServices before any TdXmlElement is constructed or its statics are used.
        /// </summary>
        static TdXmlElement()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the null checks finish
        /// before the protected constructor and base(0) execute. The conditional always yields
        /// xmlElement, because MemberValidation either returns true or throws. The trailing default
        /// is the __filler argument that selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlElement(
            TdKeyword xmlElement,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlName elementName,
            Option<SqlPunctuator> comma,
            Option<SqlXmlNamespacesDeclaration> namespaceDeclaration,
            Option<SqlPunctuator> comma1,
            Option<TdXmlAttributes> attributes,
            Option<SqlPunctuator> comma2,
            Option<SqlExpr> xmlValueExpr,
            Option<TdOptionOnNull> optionOnNull,
            Option<SqlReturning> returning,
            SqlPunctuator rpar
            ) : this(
            MemberValidation(xmlElement, lpar, name, elementName, rpar) ? xmlElement : default,
                lpar,
                name,
                elementName,
                comma,
                namespaceDeclaration,
                comma1,
                attributes,
                comma2,
                xmlValueExpr,
                optionOnNull,
                returning,
                rpar, default)
        { }

        /// <summary>
        /// Checks only the five required children; the Option members are never inspected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdKeyword xmlElement,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlName elementName,
            SqlPunctuator rpar)
        {
            // Reports only the first null, in declaration order. For example, with xmlElement set
            // but both lpar and name null, paramName becomes "Lpar". A null keyword is reported
            // under NodeName.
            string paramName = xmlElement == null ? NodeName
                : lpar == null ? nameof(Lpar)
                : name == null ? nameof(Name)
                : elementName == null ? nameof(ElementName)
                : rpar == null ? nameof(Rpar)
                : null;
                
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "TdXmlElement must not contain null members.");
            }
        
            return true;
        }
        /// <summary>
        /// The extra int parameter exists only to give this overload a different signature from the
        /// validating internal one that has the same thirteen children. It stores its arguments
        /// without any checks, so callers must already have validated them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlElement(
            TdKeyword xmlElement,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlName elementName,
            Option<SqlPunctuator> comma,
            Option<SqlXmlNamespacesDeclaration> namespaceDeclaration,
            Option<SqlPunctuator> comma1,
            Option<TdXmlAttributes> attributes,
            Option<SqlPunctuator> comma2,
            Option<SqlExpr> xmlValueExpr,
            Option<TdOptionOnNull> optionOnNull,
            Option<SqlReturning> returning,
            SqlPunctuator rpar,
            int __filler) : base(0)
        {
            // Reads the static field so that static initialization has happened before the node is
            // used.
            _ = InitToken;
            this.XmlElement = xmlElement;
            this.Lpar = lpar;
            this.Name = name;
            this.ElementName = elementName;
            this.Comma = comma;
            this.NamespaceDeclaration = namespaceDeclaration;
            this.Comma1 = comma1;
            this.Attributes = attributes;
            this.Comma2 = comma2;
            this.XmlValueExpr = xmlValueExpr;
            this.OptionOnNull = optionOnNull;
            this.Returning = returning;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the location-less internal constructor, but it forwards the caller's
        /// LocationInfo by reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlElement(
                TdKeyword xmlElement,
                SqlPunctuator lpar,
                SqlKeyword name,
                SqlName elementName,
                Option<SqlPunctuator> comma,
                Option<SqlXmlNamespacesDeclaration> namespaceDeclaration,
                Option<SqlPunctuator> comma1,
                Option<TdXmlAttributes> attributes,
                Option<SqlPunctuator> comma2,
                Option<SqlExpr> xmlValueExpr,
                Option<TdOptionOnNull> optionOnNull,
                Option<SqlReturning> returning,
                SqlPunctuator rpar,
                ref LocationInfo locationInfo) : this(
                    ref locationInfo,
                    MemberValidation(xmlElement, lpar, name, elementName, rpar) ? xmlElement : default,
                    lpar,
                    name,
                    elementName,
                    comma,
                    namespaceDeclaration,
                    comma1,
                    attributes,
                    comma2,
                    xmlValueExpr,
                    optionOnNull,
                    returning,
                    rpar)
        { }

        /// <summary>
        /// Passes false as the base flag; the single-argument location constructor used for error
        /// nodes passes true for the same parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlElement(
            ref LocationInfo locationInfo,
            TdKeyword xmlElement,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlName elementName,
            Option<SqlPunctuator> comma,
            Option<SqlXmlNamespacesDeclaration> namespaceDeclaration,
            Option<SqlPunctuator> comma1,
            Option<TdXmlAttributes> attributes,
            Option<SqlPunctuator> comma2,
            Option<SqlExpr> xmlValueExpr,
            Option<TdOptionOnNull> optionOnNull,
            Option<SqlReturning> returning,
            SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.XmlElement = xmlElement;
            this.Lpar = lpar;
            this.Name = name;
            this.ElementName = elementName;
            this.Comma = comma;
            this.NamespaceDeclaration = namespaceDeclaration;
            this.Comma1 = comma1;
            this.Attributes = attributes;
            this.Comma2 = comma2;
            this.XmlValueExpr = xmlValueExpr;
            this.OptionOnNull = optionOnNull;
            this.Returning = returning;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Leaves every child at its default, so a subclass choosing this path must not rely on the
        /// required members being non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlElement(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this constructor to make an error node from raw text; no children are
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlElement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this constructor for error nodes at a location; it passes true to the
        /// base and leaves all thirteen children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a single PlainAtom through the base constructor; no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlElement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Uses the same TdConstants.XmlElement value as Builder.TypeId, so a node and its builder
        /// report one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.XmlElement; }
        }

        /// <summary>
        /// Maps a child index to the child in source order. Required children go through slot.Fill,
        /// while optional children fill the slot through their Option. For example, index 7 yields
        /// Attributes, and index 13 or a negative index throws. The cases must match SlotCount and
        /// the Serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.XmlElement);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.Name);
                case 3: return slot.Fill(this.ElementName);
                case 4: return this.Comma.Fill(ref slot);
                case 5: return this.NamespaceDeclaration.Fill(ref slot);
                case 6: return this.Comma1.Fill(ref slot);
                case 7: return this.Attributes.Fill(ref slot);
                case 8: return this.Comma2.Fill(ref slot);
                case 9: return this.XmlValueExpr.Fill(ref slot);
                case 10: return this.OptionOnNull.Fill(ref slot);
                case 11: return this.Returning.Fill(ref slot);
                case 12: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Four leading required children, eight optional ones and the closing parenthesis give
            // 13, which are indexes 0 to 12 in GetSlot.
            get { return 13; }
        }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdXmlElement, Builder> Factory
            => TdXmlElement.factory ?? (TdXmlElement.factory = new NodeFactory());
        /// <summary>
        /// Returned as Serializer.Key, so serialized data can be matched back to this node type.
        /// </summary>
        const long uniqueKey = 639276723623660500L;

        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdXmlElement, Builder>
        {
            protected override TdXmlElement CreateErrorNode(ref LocationInfo location) => new TdXmlElement(ref location);
            protected override TdXmlElement CreateErrorNode(Sequence<PlainAtom> text) => new TdXmlElement(text);
            public override Builder CreateBuilder(TdXmlElement node) => new Builder(node);
        }
        protected override Precedence Precedence
        {
            get { return Precedence.Primary; }
        }

        /// <summary>
        /// Copies <see cref="TdXmlElement"/> composite node.
        /// </summary>
        /// <returns>A shallow copy of a <see cref="TdXmlElement"/> node.</returns>
        [ExcludeFromCodeCoverage]
        public TdXmlElement Copy(
            SqlName elementName = default,
            bool? comma = default,
            Option<SqlXmlNamespacesDeclaration>? namespaceDeclaration = default,
            bool? comma1 = default,
            Option<TdXmlAttributes>? attributes = default,
            bool? comma2 = default,
            Option<SqlExpr>? xmlValueExpr = default,
            Option<TdOptionOnNull>? optionOnNull = default,
            Option<SqlReturning>? returning = default,
            ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            var newNode = TdEmit.Instance.CreateXmlElement(
                this.XmlElement,
                this.Lpar,
                this.Name,
                elementName ?? this.ElementName,
                comma == true ? (SqlPunctuator)Punctuator.Comma : comma == false ? Option.Empty : this.Comma,
                namespaceDeclaration == null ? this.NamespaceDeclaration : namespaceDeclaration.Value,
                comma1 == true ? (SqlPunctuator)Punctuator.Comma : comma1 == false ? Option.Empty : this.Comma1,
                attributes == null ? this.Attributes : attributes.Value,
                comma2 == true ? (SqlPunctuator)Punctuator.Comma : comma2 == false ? Option.Empty : this.Comma2,
                xmlValueExpr == null ? this.XmlValueExpr : xmlValueExpr.Value,
                optionOnNull == null ? this.OptionOnNull : optionOnNull.Value,
                returning == null ? this.Returning : returning.Value,
                this.Rpar
                );
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, optional ones included, is passed through the replacer context before
            // the new node is emitted, so a replacement anywhere in the subtree produces a new
            // TdXmlElement.
            return TdEmit.Instance.CreateXmlElement(
            ctx.Apply(this.XmlElement),
            ctx.Apply(this.Lpar),
            ctx.Apply(this.Name),
            ctx.Apply(this.ElementName),
            ctx.Apply(this.Comma),
            ctx.Apply(this.NamespaceDeclaration),
            ctx.Apply(this.Comma1),
            ctx.Apply(this.Attributes),
            ctx.Apply(this.Comma2),
            ctx.Apply(this.XmlValueExpr),
            ctx.Apply(this.OptionOnNull),
            ctx.Apply(this.Returning),
            ctx.Apply(this.Rpar)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// The Export attribute registers this class as an ISerializerDelegate for MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdXmlElement>
        {
            public override long Key { get { return TdXmlElement.uniqueKey; } }

            /// <summary>
            /// The write order must stay identical to the read order in CreateObject; otherwise the
            /// reader would cast a child to the wrong type.
            /// </summary>
            protected override void WriteChildren(TdXmlElement node, SerializerContext ctx)
            {
                ctx.Write(node.XmlElement);
                ctx.Write(node.Lpar);
                ctx.Write(node.Name);
                ctx.Write(node.ElementName);
                node.Comma.Serialize(ctx);
                node.NamespaceDeclaration.Serialize(ctx);
                node.Comma1.Serialize(ctx);
                node.Attributes.Serialize(ctx);
                node.Comma2.Serialize(ctx);
                node.XmlValueExpr.Serialize(ctx);
                node.OptionOnNull.Serialize(ctx);
                node.Returning.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Passing 14 arguments with a trailing default selects the __filler constructor, so
            /// children read from the stream are stored without MemberValidation.
            /// </summary>
            protected override TdXmlElement CreateObject(SerializerContext ctx)
            {
                return new TdXmlElement(
                    (TdKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<SqlXmlNamespacesDeclaration>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<TdXmlAttributes>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<SqlExpr>.Read(ctx),
                    Option<TdOptionOnNull>.Read(ctx),
                    Option<SqlReturning>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    default
                    );
            }
        }

        /// <summary>
        /// Holds only the parts of the node that can be edited. The keyword, both parentheses and
        /// the Name keyword are not stored here; they come from Origin or from TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdXmlElement>
        {
            private Member<SqlName> elementName;
            /// <summary>
            /// A null comma flag means the caller has not decided, and Copy then keeps the origin's
            /// comma; true and false add or drop the comma.
            /// </summary>
            private bool? comma;
            private Member<SqlXmlNamespacesDeclaration> namespaceDeclaration;
            private bool? comma1;
            private Member<TdXmlAttributes> attributes;
            private bool? comma2;
            private Member<SqlExpr> xmlValueExpr;
            private Member<TdOptionOnNull> optionOnNull;
            private Member<SqlReturning> returning;

            /// <summary>
            /// Seeds the builder from an existing node. A comma flag is set to true only when the
            /// origin has that comma; otherwise it stays null. Optional children are copied only
            /// when the origin has them.
            /// </summary>
            public Builder(TdXmlElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.elementName.Value = origin.ElementName;
                    if (origin.Comma.HasValue) { this.comma = origin.Comma.HasValue; }
                    if (origin.NamespaceDeclaration.HasValue) { this.namespaceDeclaration.Value = origin.NamespaceDeclaration.Value; }
                    if (origin.Comma1.HasValue) { this.comma1 = origin.Comma1.HasValue; }
                    if (origin.Attributes.HasValue) { this.attributes.Value = origin.Attributes.Value; }
                    if (origin.Comma2.HasValue) { this.comma2 = origin.Comma2.HasValue; }
                    if (origin.XmlValueExpr.HasValue) { this.xmlValueExpr.Value = origin.XmlValueExpr.Value; }
                    if (origin.OptionOnNull.HasValue) { this.optionOnNull.Value = origin.OptionOnNull.Value; }
                    if (origin.Returning.HasValue) { this.returning.Value = origin.Returning.Value; }
                }
            }
            public override int TypeId => TdConstants.XmlElement;

            public SqlName ElementName
            {
                get { return this.elementName.Value; }
                // Null is rejected here because ElementName is required; the setters for the
                // optional members accept null.
                set { this.elementName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ElementName value can't be null."), this); }
            }
            /// <summary>
            /// Hands the elementName member to the base builder by reference so that a nested
            /// builder produced by the factory can be attached to it.
            /// </summary>
            public TBuilder GetElementNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.elementName);
            }
            public void SetElementNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.elementName.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetElementNameSlot()
            {
                // The static lambda returns the elementName field by reference, so the proxy reads
                // and writes the builder's own storage instead of a copy.
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<SqlName, Builder>(static (Builder builder) => ref builder.elementName));
            }
            public bool? Comma
            {
                get { return this.comma; }
                // Comma flags are plain fields rather than Members, so the setter must call
                // SetModified itself to record the change.
                set { this.comma = value; this.SetModified(); }
            }
            public SqlXmlNamespacesDeclaration NamespaceDeclaration
            {
                get { return this.namespaceDeclaration.Value; }
                set { this.namespaceDeclaration.SetValue(value, this); }
            }
            public TBuilder GetNamespaceDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlXmlNamespacesDeclaration where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.namespaceDeclaration);
            }

            /// <summary>
            /// Shortcut that uses SqlXmlNamespacesDeclaration.Factory as the builder factory.
            /// </summary>
            public SqlXmlNamespacesDeclaration.Builder GetNamespaceDeclarationBuilder()
                => this.GetNamespaceDeclarationBuilder<SqlXmlNamespacesDeclaration, SqlXmlNamespacesDeclaration.Builder>(SqlXmlNamespacesDeclaration.Factory);

            public void SetNamespaceDeclarationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlXmlNamespacesDeclaration
            {
                this.namespaceDeclaration.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlXmlNamespacesDeclaration> GetNamespaceDeclarationSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<SqlXmlNamespacesDeclaration, Builder>(static (Builder builder) => ref builder.namespaceDeclaration));
            }
            public bool? Comma1
            {
                get { return this.comma1; }
                set { this.comma1 = value; this.SetModified(); }
            }
            public TdXmlAttributes Attributes
            {
                get { return this.attributes.Value; }
                set { this.attributes.SetValue(value, this); }
            }
            public TBuilder GetAttributesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdXmlAttributes where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.attributes);
            }

            /// <summary>
            /// Shortcut that uses TdXmlAttributes.Factory as the builder factory.
            /// </summary>
            public TdXmlAttributes.Builder GetAttributesBuilder()
                => this.GetAttributesBuilder<TdXmlAttributes, TdXmlAttributes.Builder>(TdXmlAttributes.Factory);

            public void SetAttributesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdXmlAttributes
            {
                this.attributes.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdXmlAttributes> GetAttributesSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<TdXmlAttributes, Builder>(static (Builder builder) => ref builder.attributes));
            }
            public bool? Comma2
            {
                get { return this.comma2; }
                set { this.comma2 = value; this.SetModified(); }
            }
            public SqlExpr XmlValueExpr
            {
                get { return this.xmlValueExpr.Value; }
                set { this.xmlValueExpr.SetValue(value, this); }
            }
            public TBuilder GetXmlValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.xmlValueExpr);
            }
            public void SetXmlValueExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.xmlValueExpr.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetXmlValueExprSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(static (Builder builder) => ref builder.xmlValueExpr));
            }
            public TdOptionOnNull OptionOnNull
            {
                get { return this.optionOnNull.Value; }
                set { this.optionOnNull.SetValue(value, this); }
            }
            public TBuilder GetOptionOnNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOptionOnNull where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.optionOnNull);
            }
            public void SetOptionOnNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOptionOnNull
            {
                this.optionOnNull.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdOptionOnNull> GetOptionOnNullSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<TdOptionOnNull, Builder>(static (Builder builder) => ref builder.optionOnNull));
            }
            public SqlReturning Returning
            {
                get { return this.returning.Value; }
                set { this.returning.SetValue(value, this); }
            }
            public TBuilder GetReturningBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReturning where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.returning);
            }
            public void SetReturningBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturning
            {
                this.returning.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlReturning> GetReturningSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, new MemberAccessor<SqlReturning, Builder>(static (Builder builder) => ref builder.returning));
            }

            /// <summary>
            /// For each optional member, the result of a nested builder's Build is used when a
            /// nested builder exists; otherwise the stored Value is used. With an Origin, the node
            /// is produced through Copy, which reuses the origin's keyword and parentheses. Without
            /// one, TdEmit builds a fresh node and also receives the builder's Comments.
            /// </summary>
            protected override TdXmlElement BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Wrapping each member in Option.New means Copy never gets a null for these
                    // five members, so it does not fall back to Origin's children; what the
                    // builder holds, seeded from the origin, decides the result. A null
                    // elementName or a null comma flag still keeps Origin's value inside Copy.
                    return this.Origin.Copy(
                        elementName.GetValue(), comma, Option.New(((IBuilder<SqlXmlNamespacesDeclaration>)namespaceDeclaration.Builder)?.Build() ?? namespaceDeclaration.Value), comma1, Option.New(((IBuilder<TdXmlAttributes>)attributes.Builder)?.Build() ?? attributes.Value), comma2, Option.New(((IBuilder<SqlExpr>)xmlValueExpr.Builder)?.Build() ?? xmlValueExpr.Value), Option.New(((IBuilder<TdOptionOnNull>)optionOnNull.Builder)?.Build() ?? optionOnNull.Value), Option.New(((IBuilder<SqlReturning>)returning.Builder)?.Build() ?? returning.Value), this.CopyTrackerToken
                    );
                }
                try
                {
                    return TdEmit.Instance.XmlElement(
                        elementName.GetValue(), comma, ((IBuilder<SqlXmlNamespacesDeclaration>)namespaceDeclaration.Builder)?.Build() ?? namespaceDeclaration.Value, comma1, ((IBuilder<TdXmlAttributes>)attributes.Builder)?.Build() ?? attributes.Value, comma2, ((IBuilder<SqlExpr>)xmlValueExpr.Builder)?.Build() ?? xmlValueExpr.Value, ((IBuilder<TdOptionOnNull>)optionOnNull.Builder)?.Build() ?? optionOnNull.Value, ((IBuilder<SqlReturning>)returning.Builder)?.Build() ?? returning.Value, this.Comments
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    // Converts any ArgumentNullException raised while emitting into the base
                    // builder's missing-member exception.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// Never read for its value; constructors touch it only to force static initialization.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Also used by MemberValidation as the parameter name when the keyword child is null.
        /// </summary>
        public const string NodeName = "XmlElement";
    }
}
