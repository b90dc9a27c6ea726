/*
 * Holds the tail of an SQL BETWEEN predicate as an immutable tree node: an optional NOT, the
 * BETWEEN keyword, a first expression, the AND keyword and a second expression. Internal
 * constructors reject null required members before any field is set, while the serializer and
 * error paths use the unchecked protected constructors. GetSlot and SlotCount expose the five
 * children by index for generic traversal. Copy and Replace build new nodes through
 * SqlEmit.Instance instead of mutating this one. The nested Builder edits only Not, Expr and
 * Expr2, and builds either by copying an origin node or by asking SqlEmit for a new node.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// A class representing a <c>BetweenPredicatePart2</c> gramar element.
    /// </summary>
    public class SqlBetweenPredicatePart2
        : SqlCompound
    {
        /// <summary>
        /// Not is the only optional child; the four fields after it must be non-null whenever the
        /// node is built through the internal constructors.
        /// </summary>
        public readonly Option<SqlNotKeywordBase> Not;
        public readonly SqlKeyword Between;
        public readonly SqlExpr Expr;
        public readonly SqlKeyword And;
        public readonly SqlExpr Expr2;

        public const string NodeName = "BetweenPredicatePart2";

        private static NodeFactory factory;

        /// <summary>
        /// Serialization key this type's Serializer reports, so that written data can be matched
        /// back to this node type when read.
        /// </summary>
        private const long uniqueKey = 639276723486108879L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword between, SqlExpr expr, SqlKeyword and, SqlExpr expr2)
        {
            // The checks run in member order, so only the first missing member is named: with
            // Between set and both Expr and And null, the exception names Expr.
            string missingMemberName =
                ( between == null ? "Between"
                : expr == null ? "Expr"
                : and == null ? "And"
                : expr2 == null ? "Expr2"
                : null
                );

            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "SqlBetweenPredicatePart2 must not contain null members.");
            }

            // Returning true lets the check run inside a constructor-chaining expression; the call
            // either throws or yields true, so the following `? not : default` always passes not
            // through.
            return true;
        }

        /// <summary>
        /// Validates, then chains to the filler-parameter constructor; the extra int exists only to
        /// pick that overload, which shares these parameter types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBetweenPredicatePart2(Option<SqlNotKeywordBase> not, SqlKeyword between, SqlExpr expr, SqlKeyword and, SqlExpr expr2) : this(MemberValidation(between, expr, and, expr2) ? not : default, between, expr, and, expr2, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlBetweenPredicatePart2(Option<SqlNotKeywordBase> not, SqlKeyword between, SqlExpr expr, SqlKeyword and, SqlExpr expr2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(between, expr, and, expr2) ? not : default, between, expr, and, expr2) { }

        /// <summary>
        /// Sets the fields without null checks; the serializer's CreateObject relies on this to
        /// rebuild nodes straight from the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicatePart2(Option<SqlNotKeywordBase> not, SqlKeyword between, SqlExpr expr, SqlKeyword and, SqlExpr expr2, int __filler)
           : base ((Int32)0)
        {
            this.Not = not;
            this.Between = between;
            this.Expr = expr;
            this.And = and;
            this.Expr2 = expr2;
        }
        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicatePart2(ref LocationInfo locationInfo, Option<SqlNotKeywordBase> not, SqlKeyword between, SqlExpr expr, SqlKeyword and, SqlExpr expr2)
           : base ( ref locationInfo, false )
        {
            this.Not = not;
            this.Between = between;
            this.Expr = expr;
            this.And = and;
            this.Expr2 = expr2;
        }
        /// <summary>
        /// This constructor and the three after it leave every child at its default, so Not is
        /// empty and the other fields are null; the factory's error nodes come from these.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicatePart2(ref LocationInfo locationInfo, Boolean isError)
           : base ( ref locationInfo, isError )
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlBetweenPredicatePart2(Sequence<PlainAtom> text)
           : base (text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlBetweenPredicatePart2(ref LocationInfo locationInfo)
           : base ( ref locationInfo, true )
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicatePart2(PlainAtom node)
           : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {

            get
            {
                return SqlConstants.BetweenPredicatePart2;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slot indices follow declaration order, and must stay in step with SlotCount and with
            // the order the serializer writes.
            switch(index)
            {
                case 0:
                    // Not fills the slot through its Option, which covers the empty case, while
                    // the required members go straight to slot.Fill.
                    return this.Not.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Between);
                case 2:
                    return slot.Fill(this.Expr);
                case 3:
                    return slot.Fill(this.And);
                case 4:
                    return slot.Fill(this.Expr2);
                default: 
                    throw new ArgumentException("Index out of bounds");

            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {

            get
            {
                return 5;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlBetweenPredicatePart2, Builder> Factory
        {
            // The factory is created on first access and then kept in the static field for later
            // calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public SqlBetweenPredicatePart2 Copy(Option<SqlNotKeywordBase>? not = default(Option<SqlNotKeywordBase>?), SqlExpr expr = null, SqlExpr expr2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A nullable Option lets callers tell "leave Not alone" (null) apart from "set Not to
            // this Option", including an empty one that drops NOT; Between and And always come
            // from this node. Example: Copy(expr: e) keeps Not, Between, And and Expr2 and
            // replaces only Expr.
            var newInstance = SqlEmit.Instance.CreateBetweenPredicatePart2(not.HasValue ? not.Value : this.Not, this.Between, expr ?? this.Expr, this.And, expr2 ?? this.Expr2);
            TrackCopy(newInstance, trackerTokenSource);
            return newInstance;
        }

        /// <summary>
        /// Every child, keywords included, passes through the replacer context, unlike Copy, which
        /// never changes the keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateBetweenPredicatePart2(ctx.Apply(this.Not), ctx.Apply(this.Between), ctx.Apply(this.Expr), ctx.Apply(this.And), ctx.Apply(this.Expr2));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlBetweenPredicatePart2, Builder>
        {
            protected override SqlBetweenPredicatePart2 CreateErrorNode(ref LocationInfo location) { return new SqlBetweenPredicatePart2(ref location); }
            protected override SqlBetweenPredicatePart2 CreateErrorNode(Sequence<PlainAtom> text) { return new SqlBetweenPredicatePart2(text); }

            public override Builder CreateBuilder(SqlBetweenPredicatePart2 node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlBetweenPredicatePart2>
        {
            public override Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlBetweenPredicatePart2 node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject exactly; swapping
                // either side would shift every child after the change.
                node.Not.Serialize(ctx);
                ctx.Write(node.Between);
                ctx.Write(node.Expr);
                ctx.Write(node.And);
                ctx.Write(node.Expr2);
            }

            protected override SqlBetweenPredicatePart2 CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads run in the order Not,
                // Between, Expr, And, Expr2, matching WriteChildren.
                return new SqlBetweenPredicatePart2(Option<SqlNotKeywordBase>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlBetweenPredicatePart2>
        {
            /// <summary>
            /// The builder tracks only the three members that Copy can replace; Between and And
            /// have no builder state and come from the origin node when there is one.
            /// </summary>
            private Member<SqlNotKeywordBase> not;
            
            private Member<SqlExpr> expr;
            
            private Member<SqlExpr> expr2;
            

            public Builder(SqlBetweenPredicatePart2 origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An empty origin Not leaves the member unset, so Not then reads as null.
                    if (origin.Not.HasValue)
                    {
                        this.not.Value = origin.Not.Value;
                    }
                        this.expr.Value = origin.Expr;
                        this.expr2.Value = origin.Expr2;
                }
            }

            public override Int32 TypeId { get { return SqlConstants.BetweenPredicatePart2; } }

            public SqlNotKeywordBase Not
            {
                get { return this.not.Value; }
                // Unlike Expr and Expr2, Not accepts null, which stands for an absent NOT.
                set { this.not.SetValue(value, this); }
            }

            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref this.not);

            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase => this.not.SetBuilder(builder, this);

            public MemberProxy<SqlNotKeywordBase> GetNotSlot() => CreateMemberProxy(this, static builder => ref builder.not);

            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                // Null is refused here so that a required member cannot be cleared through the
                // property.
                set { this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.expr.SetBuilder(builder, this);

            public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy(this, static builder => ref builder.expr);

            public SqlExpr Expr2
            {
                get { return this.expr2.Value; }
                set { this.expr2.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr2 value can't be null."), this); }
            }

            public TBuilder GetExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr2);

            public void SetExpr2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.expr2.SetBuilder(builder, this);

            public MemberProxy<SqlExpr> GetExpr2Slot() => CreateMemberProxy(this, static builder => ref builder.expr2);

            protected override SqlBetweenPredicatePart2 BuildImpl()
            {
                if (Origin != null)
                {
                    // Not is always wrapped in an Option, so Copy takes the builder's Not state
                    // even when it is null and clears it; a nested Not builder, if set, is built
                    // first and wins over the stored value.
                    return Origin.Copy(
                        not: Option.New(this.not.Builder?.Build() ?? this.not.Value),
                        expr: this.expr.GetValue(), expr2: this.expr2.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.BetweenPredicatePart2(this.expr.GetValue(), this.expr2.GetValue(), not: this.not.Builder?.Build() ?? this.not.Value, comments: this.Comments);
                    }
                    catch (System.ArgumentNullException exc)
                    {
                        // A null required member surfaces from SqlEmit as ArgumentNullException,
                        // and GetMissingMemberException turns it into the builder's missing-member
                        // error.
                        throw this.GetMissingMemberException(exc);
                    }
                }
            }

        }
    }
}
