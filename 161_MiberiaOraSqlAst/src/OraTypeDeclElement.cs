/*
 * Models one element inside an Oracle type declaration body as an immutable node with four
 * children: a sequence of inheritance clauses, an optional member-or-static keyword, the object
 * declaration and its terminating semicolon. The internal constructors check that the sequence,
 * declaration and semicolon are not null, while the protected overloads, which the deserializer
 * uses, assign without checks. Generic tree code reads children through GetSlot in source order,
 * and serialization and replacement use the same order. The nested Builder edits an existing node
 * through Copy or creates a new one through OraEmit. It can hold the object declaration either as
 * a value or through a nested builder.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    public class OraTypeDeclElement : OraCompound
    {
        public readonly Sequence<OraCreateTypeInheritanceClause> InheritanceClause;
        public readonly Option<OraMemberOrStaticKeyword> Keyword;
        public readonly IOraTypeDeclElement ObjectDeclaration;
        public readonly SqlPunctuator Semicolon;

        public const string NodeName = "TypeDeclElement";

        /// <summary>
        /// The keyword is not validated because it is an Option and may be empty; the other three
        /// children must be non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTypeDeclElement(Sequence<OraCreateTypeInheritanceClause> inheritanceClause, Option<OraMemberOrStaticKeyword> keyword, IOraTypeDeclElement objectDeclaration, SqlPunctuator semicolon) : this(MemberValidation(inheritanceClause, objectDeclaration, semicolon) ? inheritanceClause : null, keyword, objectDeclaration, semicolon, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraCreateTypeInheritanceClause> inheritanceClause, IOraTypeDeclElement objectDeclaration, SqlPunctuator semicolon)
        {
            // Only the first null child is named, checked in this order; for example, if
            // objectDeclaration and semicolon are both null, the message names
            // "ObjectDeclaration".
            string paramName = inheritanceClause == null ? "InheritanceClause" :
                               objectDeclaration == null ? "ObjectDeclaration" :
                               semicolon == null ? "Semicolon" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraTypeDeclElement must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter serves only to tell this unchecked overload apart from the validating
        /// internal constructor with the same leading parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclElement(Sequence<OraCreateTypeInheritanceClause> inheritanceClause, Option<OraMemberOrStaticKeyword> keyword, IOraTypeDeclElement objectDeclaration, SqlPunctuator semicolon, int __filler) : base(0)
        {
            this.InheritanceClause = inheritanceClause;
            this.Keyword = keyword;
            this.ObjectDeclaration = objectDeclaration;
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// This is the validating form that also records source location; it forwards to the
        /// location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTypeDeclElement(Sequence<OraCreateTypeInheritanceClause> inheritanceClause, Option<OraMemberOrStaticKeyword> keyword, IOraTypeDeclElement objectDeclaration, SqlPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(inheritanceClause, objectDeclaration, semicolon) ? inheritanceClause : null, keyword, objectDeclaration, semicolon)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclElement(ref LocationInfo locationInfo, Sequence<OraCreateTypeInheritanceClause> inheritanceClause, Option<OraMemberOrStaticKeyword> keyword, IOraTypeDeclElement objectDeclaration, SqlPunctuator semicolon) : base(ref locationInfo, false)
        {
            this.InheritanceClause = inheritanceClause;
            this.Keyword = keyword;
            this.ObjectDeclaration = objectDeclaration;
            this.Semicolon = semicolon;
        }
        /// <summary>
        /// Error-node constructors leave every child field at its default, so InheritanceClause,
        /// ObjectDeclaration and Semicolon are null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraTypeDeclElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always produces an error node, because it passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTypeDeclElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclElement(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.TypeDeclElement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order; the sequence and the option fill the slot themselves, and
            // any index outside 0 to 3 throws.
            switch (index)
            {
                case 0:
                    return this.InheritanceClause.Fill(ref slot);
                case 1:
                    return this.Keyword.Fill(ref slot);
                case 2:
                    return slot.Fill(ObjectDeclaration);
                case 3:
                    return slot.Fill(Semicolon);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // This must equal the number of cases handled in GetSlot.
                return 4;
            }
        }

        /// <summary>
        /// The factory creates both kinds of error node and wraps a node in a Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTypeDeclElement, OraTypeDeclElement.Builder>
        {
            protected override OraTypeDeclElement CreateErrorNode(ref LocationInfo location)
            {
                return new OraTypeDeclElement(ref location);
            }
            protected override OraTypeDeclElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTypeDeclElement(text);
            }
            public override OraTypeDeclElement.Builder CreateBuilder(OraTypeDeclElement node)
            {
                return new OraTypeDeclElement.Builder(node);
            }
        }
        private static OraTypeDeclElement.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraTypeDeclElement, OraTypeDeclElement.Builder> Factory 
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new OraTypeDeclElement.NodeFactory()); }
        }

        /// <summary>
        /// The keyword parameter is a nullable Option, so null means "keep the current keyword",
        /// while a supplied empty Option clears it; the other null arguments keep current children,
        /// and Semicolon is always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTypeDeclElement Copy(Sequence<OraCreateTypeInheritanceClause> inheritanceClause = null, Option<OraMemberOrStaticKeyword>? keyword = default(Option<OraMemberOrStaticKeyword>?), IOraTypeDeclElement objectDeclaration = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateTypeDeclElement(inheritanceClause ?? this.InheritanceClause, (keyword != null) ? keyword.Value : this.Keyword, objectDeclaration ?? ObjectDeclaration, this.Semicolon);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional keyword, goes through the replacer in slot order
            // to build a new node.
            return OraEmit.Instance.CreateTypeDeclElement(ctx.Apply(this.InheritanceClause), ctx.Apply(this.Keyword), ctx.Apply(this.ObjectDeclaration), ctx.Apply(this.Semicolon));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraTypeDeclElement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraTypeDeclElement node, SerializerContext ctx)
            {
                // This order must match the reads in CreateObject.
                node.InheritanceClause.Serialize(ctx);
                node.Keyword.Serialize(ctx);
                ctx.Write(node.ObjectDeclaration);
                ctx.Write(node.Semicolon);
            }

            protected override OraTypeDeclElement CreateObject(SerializerContext ctx)
            {
                // Restored nodes go through the filler overload and so skip the null checks.
                return new OraTypeDeclElement(Zenletia.Common.AST.Sequence<OraCreateTypeInheritanceClause>.Read(ctx), Zenletia.Common.AST.Option<OraMemberOrStaticKeyword>.Read(ctx), (IOraTypeDeclElement)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// This is the key the serializer reports, and it must stay distinct from the keys of other
        /// node types' serializers.
        /// </summary>
        private const long uniqueKey = 639276723779079103L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTypeDeclElement>
        {
            /// <summary>
            /// The builder keeps the keyword unwrapped instead of as an Option, and it holds the
            /// declaration in a member slot that can contain a value or a nested builder.
            /// </summary>
            private Sequence<OraCreateTypeInheritanceClause> inheritanceClause;
            private SequenceBuilder<OraCreateTypeInheritanceClause> inheritanceClauseBuilder;
            private OraMemberOrStaticKeyword keyword;
            private BaseBuilder.Member<IOraTypeDeclElement> objectDeclaration;

            public Builder(OraTypeDeclElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.inheritanceClause = origin.InheritanceClause;
                    // If the origin has no keyword, the keyword field stays null.
                    if (origin.Keyword.HasValue)
                    this.keyword = origin.Keyword.Value;
                    this.objectDeclaration.Value = origin.ObjectDeclaration;
                }
            }
            public override int TypeId
            {
                get { return OraConstants.TypeDeclElement; }
            }

            public SequenceBuilder<OraCreateTypeInheritanceClause> InheritanceClauseBuilder
            {
                // The sequence builder is seeded from the current inheritanceClause on first
                // access; once it exists, its result takes precedence in BuildImpl.
                get { return this.inheritanceClauseBuilder ?? (this.inheritanceClauseBuilder = CreateSequenceBuilder<OraCreateTypeInheritanceClause>(this.inheritanceClause)); }
            }

            public Sequence<OraCreateTypeInheritanceClause> InheritanceClause
            {
                get { return this.inheritanceClause; }
                set
                {
                    this.inheritanceClause = value;
                    SetModified();
                    // Clearing the sequence builder makes the assigned sequence the one that
                    // BuildImpl uses.
                    this.inheritanceClauseBuilder = null;
                }
            }

            public OraMemberOrStaticKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    this.keyword = value;
                    SetModified();
                }
            }
            public IOraTypeDeclElement ObjectDeclaration
            {
                get { return this.objectDeclaration.Value; }
                set
                {
                    // Unlike the body builder's keyword, a null declaration is rejected even when
                    // an origin exists.
                    this.objectDeclaration.SetValue(value ?? throw new ArgumentNullException("value", "ObjectDeclaration value can't be null."), this);
                }
            }

            public TBuilder GetObjectDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: class, IOraTypeDeclElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed builder for the nested declaration, created through the given
                // factory and stored in the objectDeclaration member by reference, so edits to it
                // reach this builder's result.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<IOraTypeDeclElement, TNode, TBuilder>(factory, ref this.objectDeclaration);
            }
            public void SetObjectDeclarationBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode: class, IOraTypeDeclElement
            {
                // Attaches an existing builder as the source of the declaration instead of a
                // finished node.
                this.objectDeclaration.SetBuilder(builder, this);
            }
            public MemberProxy<IOraTypeDeclElement> GetObjectDeclarationSlot()
            {
                // The proxy reaches the member through a ref-returning accessor, so it works on
                // the builder's field directly and not on a copy of the struct.
                return CreateMemberProxy<Builder, IOraTypeDeclElement>(this, _ => ref _.objectDeclaration);
            }

            protected override OraTypeDeclElement BuildImpl()
            {
                // On the origin path, the unwrapped keyword is passed to Copy, and the declaration
                // comes from the member's GetValue.
                if (Origin != null)
                    return Origin.Copy(this.inheritanceClauseBuilder?.Build() ?? this.inheritanceClause, this.keyword, this.objectDeclaration.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, OraEmit receives the declaration first, then the
                    // inheritance clauses, the keyword and the builder's comments; no semicolon is
                    // passed.
                    return OraEmit.Instance.TypeDeclElement(this.objectDeclaration.GetValue(), this.inheritanceClauseBuilder?.Build() ?? this.inheritanceClause, this.keyword, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure is rethrown as the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
