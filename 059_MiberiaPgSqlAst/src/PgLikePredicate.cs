// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// expr [NOT] LIKE | ILIKE | SIMILAR TO ... pattern [ESCAPE e].
    /// </summary>
    public class PgLikePredicate : SqlPredicate, IPgAst, ISqlLikePredicate
    {
        /// <summary>
        /// The left operand. LeftExpr, LikeOperator and RightExpr are required; Not and
        /// EscapeSpecifier are optional and may be empty.
        /// </summary>
        public readonly SqlExpr LeftExpr;
        /// <summary>
        /// Holds a value only when NOT is written as a separate keyword. A negated operator such as
        /// NOT ILIKE lives in LikeOperator instead, which is why IsNegativeComparison checks both
        /// places.
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        public readonly PgLikeOperator LikeOperator;
        public readonly SqlExpr RightExpr;
        /// <summary>
        /// The optional ESCAPE clause. GetMatchOptions reads its escape character when present and
        /// passes null when it is empty.
        /// </summary>
        public readonly Option<SqlEscapeSpecifier> EscapeSpecifier;

        public const string NodeName = "LikePredicate";

        /// <summary>
        /// The predicate reports Atomic precedence, not the relational level that
        /// PgMatchSensitiveOperator uses.
        /// </summary>
        protected override Precedence Precedence => Precedence.Atomic;

        private static readonly Nil InitToken;
        /// <summary>
        /// The nested Serializer reports this key, which pairs this type with its entries in a
        /// serialized stream.
        /// </summary>
        private const long uniqueKey = 639276723790262145L;
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken makes that class run its static initialization
        /// before the first predicate is created.
        /// </summary>
        static PgLikePredicate()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Only the three required members are validated. Not and EscapeSpecifier pass through
        /// unchecked, so empty options are accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLikePredicate(SqlExpr leftExpr, Option<SqlKeyword> not, PgLikeOperator likeOperator, SqlExpr rightExpr, Option<SqlEscapeSpecifier> escapeSpecifier)
            : this(MemberValidation(leftExpr, likeOperator, rightExpr) ? leftExpr : default, not, likeOperator, rightExpr, escapeSpecifier, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr leftExpr, PgLikeOperator likeOperator, SqlExpr rightExpr)
        {
            // Checks run in the order LeftExpr, LikeOperator, RightExpr. With LeftExpr and
            // RightExpr both null, the exception names only "LeftExpr".
            string fieldName =
                leftExpr == null ? "LeftExpr" :
                likeOperator == null ? "LikeOperator" :
                rightExpr == null ? "RightExpr" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgLikePredicate must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validating path and deserialization both use this non-validating constructor. The
        /// int parameter only keeps its signature apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLikePredicate(SqlExpr leftExpr, Option<SqlKeyword> not, PgLikeOperator likeOperator, SqlExpr rightExpr, Option<SqlEscapeSpecifier> escapeSpecifier, int __filler)
            : base(0)
        {
            _ = InitToken;
            LeftExpr = leftExpr;
            Not = not;
            LikeOperator = likeOperator;
            RightExpr = rightExpr;
            EscapeSpecifier = escapeSpecifier;
        }

        /// <summary>
        /// Validates like the first constructor and also passes the source location to the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLikePredicate(SqlExpr leftExpr, Option<SqlKeyword> not, PgLikeOperator likeOperator, SqlExpr rightExpr, Option<SqlEscapeSpecifier> escapeSpecifier, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(leftExpr, likeOperator, rightExpr) ? leftExpr : default, not, likeOperator, rightExpr, escapeSpecifier)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgLikePredicate(ref LocationInfo locationInfo, SqlExpr leftExpr, Option<SqlKeyword> not, PgLikeOperator likeOperator, SqlExpr rightExpr, Option<SqlEscapeSpecifier> escapeSpecifier)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            LeftExpr = leftExpr;
            Not = not;
            LikeOperator = likeOperator;
            RightExpr = rightExpr;
            EscapeSpecifier = escapeSpecifier;
        }

        /// <summary>
        /// The constructors from here down build error nodes or text-backed nodes. They assign no
        /// members, so the required ones stay null and the options keep their default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLikePredicate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgLikePredicate(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgLikePredicate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgLikePredicate(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// These two accessors give ISqlLikePredicate callers the subject expression and the
        /// pattern.
        /// </summary>
        public SqlExpr GetLeftPart() => LeftExpr;

        public SqlExpr GetRightPart() => RightExpr;

        /// <summary>NOT is written as its own keyword or as part of the operator (NOT LIKE, NOT ILIKE, !~~).</summary>
        public bool IsNegativeComparison() =>
            Not.HasValue || LikeOperator.Kind == Operator.NotLikeOp || LikeOperator.Kind == Operator.NotIlikeOp;

        /// <summary>ILIKE matches case-insensitively; PostgreSQL's LIKE takes no ANY/ALL quantifier of its own.</summary>
        public Snowflake.SnowConvert.Testbed.Contracts.LikeMatchOptions GetMatchOptions() =>
            new(EscapeSpecifier.HasValue ? EscapeSpecifier.Value.GetEscapeCharacter() : null,
                LikeOperator.Kind == Operator.IlikeOp || LikeOperator.Kind == Operator.NotIlikeOp,
                Snowflake.SnowConvert.Testbed.Contracts.LikeQuantifier.None);

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.LikePredicate;

        /// <summary>
        /// Slots follow source order: 0 LeftExpr, 1 Not, 2 LikeOperator, 3 RightExpr, 4
        /// EscapeSpecifier. The two optional slots are filled through the option's own Fill rather
        /// than slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LeftExpr);
                case 1: return Not.Fill(ref slot);
                case 2: return slot.Fill(LikeOperator);
                case 3: return slot.Fill(RightExpr);
                case 4: return EscapeSpecifier.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Counts all five positions, including the two optional ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Factory<PgLikePredicate, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// not is tri-state. null keeps Not as it is. true keeps an existing NOT keyword, or
        /// creates one through SqlEmit when none exists. false drops Not. For example, if the node
        /// has a separate NOT and uses LIKE, Copy(not: false) yields a plain LIKE. If the node uses
        /// the NotLikeOp operator instead, the copy stays negated, because the operator is
        /// untouched. For escapeSpecifier, any Option passed, including an empty one, replaces the
        /// current ESCAPE; only null keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLikePredicate Copy(SqlExpr leftExpr = null, bool? not = null, PgLikeOperator likeOperator = null, SqlExpr rightExpr = null, Option<SqlEscapeSpecifier>? escapeSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateLikePredicate(leftExpr ?? LeftExpr, not == null ? Not : not.Value ? (Not.HasValue ? Not : (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not)) : Option<SqlKeyword>.Empty, likeOperator ?? LikeOperator, rightExpr ?? RightExpr, escapeSpecifier ?? EscapeSpecifier);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All five members go through the replacer context, the options included, so a
            // replacement can add or remove NOT or ESCAPE.
            return PgEmit.Instance.CreateLikePredicate(ctx.Apply(LeftExpr), ctx.Apply(Not), ctx.Apply(LikeOperator), ctx.Apply(RightExpr), ctx.Apply(EscapeSpecifier));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgLikePredicate, Builder>
        {
            protected override PgLikePredicate CreateErrorNode(ref LocationInfo location) => new PgLikePredicate(ref location);

            protected override PgLikePredicate CreateErrorNode(Sequence<PlainAtom> text) => new PgLikePredicate(text);

            public override Builder CreateBuilder(PgLikePredicate node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgLikePredicate>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The required members are written with ctx.Write and the options through their own
            /// Serialize. CreateObject must read them back in the same five-step order.
            /// </summary>
            protected override void WriteChildren(PgLikePredicate node, SerializerContext ctx)
            {
                ctx.Write(node.LeftExpr);
                node.Not.Serialize(ctx);
                ctx.Write(node.LikeOperator);
                ctx.Write(node.RightExpr);
                node.EscapeSpecifier.Serialize(ctx);
            }

            protected override PgLikePredicate CreateObject(SerializerContext ctx)
            {
                // Reads through the non-validating constructor, so required members that come back
                // null from the stream are not rejected.
                return new PgLikePredicate((SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), (PgLikeOperator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlEscapeSpecifier>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgLikePredicate>
        {
            private Member<SqlExpr> leftExpr;
            private Member<PgLikeOperator> likeOperator;
            private Member<SqlExpr> rightExpr;
            /// <summary>
            /// Not is a bool? here rather than a Member, because the builder only records whether
            /// NOT is wanted; the keyword node itself is made or reused at build time.
            /// </summary>
            private bool? not;
            private Member<SqlEscapeSpecifier> escapeSpecifier;

            public Builder(PgLikePredicate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    leftExpr.Value = origin.LeftExpr;
                    likeOperator.Value = origin.LikeOperator;
                    rightExpr.Value = origin.RightExpr;
                    // The origin's NOT keyword collapses to true or false. On copy, true then
                    // reuses the origin's keyword, as shown in Copy.
                    not = origin.Not.HasValue;
                    // When the origin has no ESCAPE, the member is left unset.
                    if (origin.EscapeSpecifier.HasValue) escapeSpecifier.Value = origin.EscapeSpecifier.Value;
                }
            }

            public override int TypeId => PgConstants.LikePredicate;

            public SqlExpr LeftExpr
            {
                get => this.leftExpr.Value;
                // Each required member's setter throws on null immediately, not at build time.
                set => this.leftExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LeftExpr value can't be null."), this);
            }

            public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.leftExpr);
            }

            public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.leftExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftExprSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.leftExpr);
            }

            public PgLikeOperator LikeOperator
            {
                get => this.likeOperator.Value;
                set => this.likeOperator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "LikeOperator value can't be null."), this);
            }

            public TBuilder GetLikeOperatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgLikeOperator
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.likeOperator);
            }

            public void SetLikeOperatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgLikeOperator
            {
                this.likeOperator.SetBuilder(builder, this);
            }

            public MemberProxy<PgLikeOperator> GetLikeOperatorSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.likeOperator);
            }

            public SqlExpr RightExpr
            {
                get => this.rightExpr.Value;
                set => this.rightExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RightExpr value can't be null."), this);
            }

            public TBuilder GetRightExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.rightExpr);
            }

            public void SetRightExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.rightExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightExprSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.rightExpr);
            }

            public bool? Not
            {
                get => this.not;
                // Not is a plain field, so the setter calls SetModified itself.
                set { this.not = value; SetModified(); }
            }

            public SqlEscapeSpecifier EscapeSpecifier
            {
                get => this.escapeSpecifier.Value;
                // Unlike the required members, EscapeSpecifier accepts null, since the ESCAPE
                // clause is optional.
                set => this.escapeSpecifier.SetValue(value, this);
            }

            public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlEscapeSpecifier
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.escapeSpecifier);
            }

            public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlEscapeSpecifier
            {
                this.escapeSpecifier.SetBuilder(builder, this);
            }

            public MemberProxy<SqlEscapeSpecifier> GetEscapeSpecifierSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.escapeSpecifier);
            }

            protected override PgLikePredicate BuildImpl()
            {
                if (Origin != null)
                {
                    // The escape is taken from a nested builder's Build() when one is set, and
                    // otherwise from the stored value. It is then wrapped with Option.New and
                    // always passed to Copy, so the copy takes the builder's escape rather than
                    // falling back to the origin's.
                    return Origin.Copy(leftExpr.GetValue(), not, likeOperator.GetValue(), rightExpr.GetValue(), Option.New<SqlEscapeSpecifier>(((escapeSpecifier.Builder as IBuilder<SqlEscapeSpecifier>)?.Build() ?? escapeSpecifier.Value)), CopyTrackerToken);
                }
                try
                {
                    // The emitter's argument order differs from the constructor's: left, operator,
                    // right, then not, escape and comments. not may be null here when it was never
                    // set.
                    return PgEmit.Instance.LikePredicate(leftExpr.GetValue(), likeOperator.GetValue(), rightExpr.GetValue(), not, ((escapeSpecifier.Builder as IBuilder<SqlEscapeSpecifier>)?.Build() ?? escapeSpecifier.Value), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null required member surfaces as ArgumentNullException from the emitter
                    // and is rethrown as the builder's missing-member error.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
