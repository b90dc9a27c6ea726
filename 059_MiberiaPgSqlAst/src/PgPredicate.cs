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
    /// expr IS [NOT] predicate-keyword (IS [NOT] NORMALIZED, IS [NOT] DOCUMENT ...).
    /// </summary>
    public class PgPredicate : SqlPredicate, IPgAst
    {
        /// <summary>
        /// Predicative is the tested expression and Predicate the keyword after IS; Not is an
        /// Option, so an empty value means the node reads as IS without NOT.
        /// </summary>
        public readonly SqlExpr Predicative;
        public readonly SqlKeyword Is;
        public readonly Option<SqlKeyword> Not;
        public readonly PgPredicateKeyword Predicate;

        public const string NodeName = "Predicate";

        /// <summary>
        /// Atomic, unlike the RelationalAndTypeTesting level that the binary operator nodes in this
        /// namespace report.
        /// </summary>
        protected override Precedence Precedence => Precedence.Atomic;

        private static readonly Nil InitToken;
        private const long uniqueKey = 639276723712033959L;
        private static NodeFactory factory;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here makes PgLanguageServices run its static
        /// initialization before any PgPredicate is used.
        /// </summary>
        static PgPredicate()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Not is passed through unchecked because an empty Option is a legal value; the other
        /// three members go through MemberValidation first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgPredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlKeyword> not, PgPredicateKeyword predicate)
            : this(MemberValidation(predicative, @is, predicate) ? predicative : default, @is, not, predicate, 0)
        {
        }

        /// <summary>
        /// Checks run in member order, so if Predicative and Predicate are both null only
        /// "Predicative" is reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr predicative, SqlKeyword @is, PgPredicateKeyword predicate)
        {
            string fieldName =
                predicative == null ? "Predicative" :
                @is == null ? "Is" :
                predicate == null ? "Predicate" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgPredicate must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating path that both the validating constructor and the serializer reach; the
        /// int only tells the two signatures apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlKeyword> not, PgPredicateKeyword predicate, int __filler)
            : base(0)
        {
            _ = InitToken;
            Predicative = predicative;
            Is = @is;
            Not = not;
            Predicate = predicate;
        }

        [ExcludeFromCodeCoverage]
        internal PgPredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlKeyword> not, PgPredicateKeyword predicate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(predicative, @is, predicate) ? predicative : default, @is, not, predicate)
        {
        }

        /// <summary>
        /// Passes isError false, so a node built with a location and all its members counts as a
        /// normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPredicate(ref LocationInfo locationInfo, SqlExpr predicative, SqlKeyword @is, Option<SqlKeyword> not, PgPredicateKeyword predicate)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Predicative = predicative;
            Is = @is;
            Not = not;
            Predicate = predicate;
        }

        [ExcludeFromCodeCoverage]
        protected PgPredicate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgPredicate(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node with a location and no members; the true flag marks it as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgPredicate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgPredicate(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.Predicate;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order (Predicative, Is, Not, Predicate) must match SlotCount and the
            // serializer's write order; the Not slot is filled by the Option itself whether or not
            // it holds a keyword.
            switch (index)
            {
                case 0: return slot.Fill(Predicative);
                case 1: return slot.Fill(Is);
                case 2: return Not.Fill(ref slot);
                case 3: return slot.Fill(Predicate);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Four slots, counting Not even when it is empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on first use; the factory holds no fields, so a second instance from a race
        /// behaves the same.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgPredicate, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The nullable not is three-way: null keeps the current Not, true keeps an existing NOT
        /// token or creates one with SqlEmit, and false drops it. For example, Copy(not: true) on
        /// "x IS NORMALIZED" adds a new NOT keyword, while on "x IS NOT NORMALIZED" it reuses the
        /// node's own token. Is is always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgPredicate Copy(SqlExpr predicative = null, bool? not = null, PgPredicateKeyword predicate = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreatePredicate(predicative ?? Predicative, Is, not == null ? Not : not.Value ? (Not.HasValue ? Not : (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not)) : Option<SqlKeyword>.Empty, predicate ?? Predicate);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, all four members go through the replacer, including Is and the optional
            // Not, so a replacement can change them.
            return PgEmit.Instance.CreatePredicate(ctx.Apply(Predicative), ctx.Apply(Is), ctx.Apply(Not), ctx.Apply(Predicate));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgPredicate, Builder>
        {
            protected override PgPredicate CreateErrorNode(ref LocationInfo location) => new PgPredicate(ref location);

            protected override PgPredicate CreateErrorNode(Sequence<PlainAtom> text) => new PgPredicate(text);

            public override Builder CreateBuilder(PgPredicate node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgPredicate>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Not writes itself through the Option so that an empty value can be read back by
            /// Option.Read; the order must match CreateObject.
            /// </summary>
            protected override void WriteChildren(PgPredicate node, SerializerContext ctx)
            {
                ctx.Write(node.Predicative);
                ctx.Write(node.Is);
                node.Not.Serialize(ctx);
                ctx.Write(node.Predicate);
            }

            protected override PgPredicate CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order; the
                // non-validating constructor builds the node from whatever was read.
                return new PgPredicate((SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (PgPredicateKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgPredicate>
        {
            /// <summary>
            /// not is a plain bool? rather than a Member, and the builder holds no Is keyword; the
            /// Is token comes from the origin on the copy path and from PgEmit on the emit path.
            /// </summary>
            private Member<SqlExpr> predicative;
            private Member<PgPredicateKeyword> predicate;
            private bool? not;

            /// <summary>
            /// An origin sets not to true or false from Not.HasValue, so a builder made from a node
            /// never leaves not null.
            /// </summary>
            public Builder(PgPredicate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    predicative.Value = origin.Predicative;
                    predicate.Value = origin.Predicate;
                    not = origin.Not.HasValue;
                }
            }

            public override int TypeId => PgConstants.Predicate;

            public SqlExpr Predicative
            {
                get => this.predicative.Value;
                set => this.predicative.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Predicative value can't be null."), this);
            }

            public TBuilder GetPredicativeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.predicative);
            }

            public void SetPredicativeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.predicative.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetPredicativeSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.predicative);
            }

            public PgPredicateKeyword Predicate
            {
                get => this.predicate.Value;
                set => this.predicate.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Predicate value can't be null."), this);
            }

            public TBuilder GetPredicateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgPredicateKeyword
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.predicate);
            }

            public void SetPredicateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgPredicateKeyword
            {
                this.predicate.SetBuilder(builder, this);
            }

            public MemberProxy<PgPredicateKeyword> GetPredicateSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.predicate);
            }

            /// <summary>
            /// The Member fields are handed the builder in SetValue, but this plain field has to
            /// call SetModified itself.
            /// </summary>
            public bool? Not
            {
                get => this.not;
                set { this.not = value; SetModified(); }
            }

            /// <summary>
            /// With an origin, building goes through Copy, so the origin's Is token is kept and not
            /// = true keeps its existing NOT token. Without an origin, PgEmit.Predicate builds the
            /// node from the parts set on the builder.
            /// </summary>
            protected override PgPredicate BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(predicative.GetValue(), not, predicate.GetValue(), CopyTrackerToken);
                }
                // A null required member surfaces as ArgumentNullException from the emitter and is
                // rethrown as the builder's missing-member error.
                try
                {
                    return PgEmit.Instance.Predicate(predicative.GetValue(), predicate.GetValue(), not, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
