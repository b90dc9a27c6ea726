/*
 * Models a SQL Unicode character string literal as an immutable node with a required Literal,
 * inherited from SqlLiteralExpr, followed by an optional escape specifier held in an Option.
 * Constructors validate only Literal, since an absent escape specifier is a legal state. The slot
 * accessor, serializer and replace step all use the order Literal then EscapeSpecifier, and each
 * hands the optional child to Option's own Fill, Serialize, Read or Apply handling. The builder
 * tracks the escape specifier as a Member that holds either a finished node or a nested builder.
 * When the node is built, a nested builder takes precedence over a stored value.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlUnicodeCharacterStringLiteral : SqlLiteralExpr
    {
        /// <summary>
        /// Optional second child, placed after Literal; an empty Option means the literal has no
        /// escape clause.
        /// </summary>
        [After("Literal")]
        public readonly Option<SqlUnicodeEscapeSpecifier> EscapeSpecifier;
        
        public const string NodeName = "UnicodeCharacterStringLiteral";

        static NodeFactory factory;

        const long uniqueKey = 639276723486008324L;

        #region CONSTRUCTORS

        /// <summary>
        /// Only Literal is checked while the arguments are evaluated; the escape specifier may be
        /// empty and is passed as given.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnicodeCharacterStringLiteral(SqlLiteral literal, Option<SqlUnicodeEscapeSpecifier> escapeSpecifier) : this(MemberValidation(literal) ? literal : default, escapeSpecifier, 0)
        {
        }

        /// <summary>
        /// A single required member, so a null literal always yields an exception naming Literal.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlLiteral literal)
        {
            var nullMember = (object)literal == null ? nameof(Literal) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SqlUnicodeCharacterStringLiteral must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// The int exists only to tell this overload apart from the validating one. The serializer
        /// calls it, so deserialized nodes skip MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnicodeCharacterStringLiteral(SqlLiteral literal, Option<SqlUnicodeEscapeSpecifier> escapeSpecifier, int __filler) : base(literal, 0)
        {
            this.EscapeSpecifier = escapeSpecifier;
        }

        /// <summary>
        /// Same Literal check as the two-argument overload, plus the source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnicodeCharacterStringLiteral(SqlLiteral literal, Option<SqlUnicodeEscapeSpecifier> escapeSpecifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? literal : default, escapeSpecifier)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnicodeCharacterStringLiteral(ref LocationInfo locationInfo, SqlLiteral literal, Option<SqlUnicodeEscapeSpecifier> escapeSpecifier) : base(ref locationInfo, literal)
        {
            this.EscapeSpecifier = escapeSpecifier;
        }

        /// <summary>
        /// Error-node constructors leave EscapeSpecifier at its default Option value. The location
        /// overload passes isError true; NodeFactory uses it and the text overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnicodeCharacterStringLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlUnicodeCharacterStringLiteral(Sequence<PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlUnicodeCharacterStringLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnicodeCharacterStringLiteral(PlainAtom node) : base(node)
        {
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.UnicodeCharacterStringLiteral; }
        }

        /// <summary>
        /// Slot 1 is filled by the Option itself, which lets it handle the empty case. The order
        /// Literal, EscapeSpecifier must stay in step with SlotCount and the serializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Literal);
            else if (index == 1)
                return EscapeSpecifier.Fill(ref slot);
            else
                throw new ArgumentException("Index out of bounds");

        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Built on first access and cached.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlUnicodeCharacterStringLiteral, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region COPY

        /// <summary>
        /// The default here is a null Nullable, which Copy reads as keep the current escape
        /// specifier, so only the literal changes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlLiteralExpr CopyLiteralExpr(SqlLiteral literal, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(literal, default, trackerTokenSource);
        }

        /// <summary>
        /// The Nullable wrapper separates not given (null, keep the current value) from given. A
        /// given empty Option removes the escape specifier, while a given filled Option replaces
        /// it. A null literal likewise keeps the current one, and the copy is registered through
        /// TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUnicodeCharacterStringLiteral Copy(SqlLiteral literal = null, Nullable<Option<SqlUnicodeEscapeSpecifier>> escapeSpecifier = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateUnicodeCharacterStringLiteral(
                (object)literal == null ? this.Literal : literal, 
                escapeSpecifier != null ? escapeSpecifier.Value : this.EscapeSpecifier);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both children go through the context, and the Option overload of Apply handles an empty
        /// escape specifier.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var replacement = SqlEmit.Instance.CreateUnicodeCharacterStringLiteral(
                ctx.Apply<SqlLiteral>(this.Literal), 
                ctx.Apply<SqlUnicodeEscapeSpecifier>(this.EscapeSpecifier));
            return replacement;
        }
        #endregion

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlUnicodeCharacterStringLiteral, Builder>
        {
            /// <summary>
            /// Error nodes come from either a location or raw text; CreateBuilder wraps an existing
            /// node as an origin.
            /// </summary>
            protected override SqlUnicodeCharacterStringLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUnicodeCharacterStringLiteral(ref location);
            }

            protected override SqlUnicodeCharacterStringLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUnicodeCharacterStringLiteral(text);
            }
            
            public override Builder CreateBuilder(SqlUnicodeCharacterStringLiteral node)
            {
                return new Builder(node);
            }
        }

        #region SERIALIZER
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlUnicodeCharacterStringLiteral>
        {
            /// <summary>
            /// Identifies this type in serialized data, so no other serializer may use the same
            /// key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Literal is written first, then the Option serializes itself, so it can mark whether
            /// a value is present. CreateObject relies on left-to-right argument evaluation to read
            /// back in that order.
            /// </summary>
            protected override void WriteChildren(SqlUnicodeCharacterStringLiteral node, SerializerContext ctx)
            {
                ctx.Write<SqlLiteral>(node.Literal);
                node.EscapeSpecifier.Serialize(ctx);
            }

            protected override SqlUnicodeCharacterStringLiteral CreateObject(SerializerContext ctx)
            {
                return new SqlUnicodeCharacterStringLiteral((SqlLiteral)ctx.Read(), Option<SqlUnicodeEscapeSpecifier>.Read(ctx), 0);
            }
        }

        #endregion

        #region BUILDER
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlUnicodeCharacterStringLiteral>
        {
            /// <summary>
            /// Unlike the node's Option, this field stays null until set; it is validated only by
            /// the setter below and by the emitter.
            /// </summary>
            SqlLiteral literal;

            /// <summary>
            /// Holds either a finished escape-specifier node or a nested builder for one, set
            /// through the members below.
            /// </summary>
            Member<SqlUnicodeEscapeSpecifier> escapeSpecifier;
            /// <summary>
            /// The escape specifier is copied only when the origin has one, so the Member stays
            /// empty otherwise.
            /// </summary>
            public Builder(SqlUnicodeCharacterStringLiteral origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    this.literal = origin.Literal;
                    if (origin.EscapeSpecifier.HasValue)
                        this.escapeSpecifier.Value = origin.EscapeSpecifier.Value;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.UnicodeCharacterStringLiteral; }
            }

            public SqlLiteral Literal
            {
                get { return this.literal; }
                // Null is allowed only with an origin, where Copy reads it as keep the origin's
                // literal.
                set
                {
                    if ((object)Origin == null && (object)value == null)
                        throw new ArgumentNullException("value", "Literal value can't be null.");
                    this.literal = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// The getter returns the stored value, not the result of a nested builder set through
            /// SetEscapeSpecifierBuilder.
            /// </summary>
            public SqlUnicodeEscapeSpecifier EscapeSpecifier { get { return this.escapeSpecifier.Value; } set {this.escapeSpecifier.SetValue(value, this); } }

            /// <summary>
            /// Returns a builder for the escape-specifier member through the base helper, created
            /// with the given factory; the member is passed by ref so the helper can update it in
            /// place.
            /// </summary>
            public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : SqlUnicodeEscapeSpecifier
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.escapeSpecifier);
            }
            
            /// <summary>
            /// Stores a nested builder in the member; BuildImpl prefers its Build result over any
            /// stored value.
            /// </summary>
            public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUnicodeEscapeSpecifier
            {
                this.escapeSpecifier.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the member through a proxy that reaches the field by a static ref-returning
            /// lambda, so the proxy captures no state beyond the builder passed in.
            /// </summary>
            public MemberProxy<SqlUnicodeEscapeSpecifier> GetEscapeSpecifierSlot()
            {
                return CreateMemberProxy<Builder, SqlUnicodeEscapeSpecifier>(
                    this, static b => ref b.escapeSpecifier);
            }

            /// <summary>
            /// With an origin, the escape specifier is always passed wrapped in Option.New, so Copy
            /// takes the builder's value rather than keeping the origin's. The builder was seeded
            /// from the origin, so they match unless changed. Without an origin, the emitter
            /// receives the literal and the chosen escape specifier, and an ArgumentNullException
            /// is rethrown as the base builder's missing-member exception.
            /// </summary>
            protected override SqlUnicodeCharacterStringLiteral BuildImpl()
            {
                if ((object)Origin != null)
                    return Origin.Copy(
                        literal, 
                        Zenletia.Common.AST.Option.New(this.escapeSpecifier.Builder?.Build() ?? this.escapeSpecifier.Value), 
                        CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.UnicodeCharacterStringLiteral(literal, this.escapeSpecifier.Builder?.Build() ?? this.escapeSpecifier.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
