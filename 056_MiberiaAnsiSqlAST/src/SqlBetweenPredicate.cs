/*
 * Models a SQL BETWEEN or NOT BETWEEN predicate as an immutable node with two children: the tested
 * expression, and a second part that holds both bounds and an optional NOT. The internal
 * constructors null-check both children, then chain to protected constructors that store them. The
 * error and text constructors leave both children unset. GetSlot exposes the children in a fixed
 * order, and Serializer writes and reads them in that same order. Copy, Builder and Replace all
 * rebuild the node through SqlEmit, and DecomposePredicateNode passes the bounds and the NOT flag
 * on to the decomposition context.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    [Category("Operator")]
    public class SqlBetweenPredicate : SqlPredicate, IDynamicGrammarElement, ISqlRowLocatorExcludeScope
    {
        public readonly SqlExpr LeftExpr;
        public readonly SqlBetweenPredicatePart2 BetweenPredicatePart2;

        public const string NodeName = "BetweenPredicate";

        /// <summary>
        /// Only the presence of the NOT part is checked, through HasValue, so any NOT token yields
        /// "NOT BETWEEN".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
            => BetweenPredicatePart2.Not.HasValue ? "NOT BETWEEN" : "BETWEEN";
        protected internal override Precedence Precedence => Precedence.Atomic;
        protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
        {
            var betweenPredicatePart2 = BetweenPredicatePart2;
            // Passes the tested expression, then Expr and Expr2 from the second part as the two
            // bounds in that order, with not set to true only when a NOT part is present.
            return context.Between(this, LeftExpr, betweenPredicatePart2.Expr, betweenPredicatePart2.Expr2, not: betweenPredicatePart2.Not.HasValue);
        }

        /// <summary>
        /// A constructor initializer cannot hold statements, so validation runs inside the ternary.
        /// MemberValidation either throws before any field is set or returns true, so leftExpr
        /// always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBetweenPredicate(SqlExpr leftExpr, SqlBetweenPredicatePart2 betweenPredicatePart2)
            : this(MemberValidation(leftExpr, betweenPredicatePart2) ? leftExpr : null, betweenPredicatePart2, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr leftExpr, SqlBetweenPredicatePart2 betweenPredicatePart2)
        {
            // LeftExpr is checked first, so when both arguments are null the exception names
            // LeftExpr.
            var nullParameter = leftExpr is null ? nameof(LeftExpr) : betweenPredicatePart2 is null ? nameof(BetweenPredicatePart2) : null;
            if (nullParameter != null)
                throw new ArgumentNullException(nullParameter, $"{nameof(SqlBetweenPredicate)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicate(SqlExpr leftExpr, SqlBetweenPredicatePart2 betweenPredicatePart2, int __filler) 
            : base(0)
        {
            LeftExpr = leftExpr;
            BetweenPredicatePart2 = betweenPredicatePart2;
        }
        [ExcludeFromCodeCoverage]
        internal SqlBetweenPredicate(SqlExpr leftExpr, SqlBetweenPredicatePart2 betweenPredicatePart2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(leftExpr, betweenPredicatePart2) ? leftExpr : null, betweenPredicatePart2) { }
        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicate(ref LocationInfo locationInfo, SqlExpr leftExpr, SqlBetweenPredicatePart2 betweenPredicatePart2)
            : base(ref locationInfo, false)
        {
            LeftExpr = leftExpr;
            BetweenPredicatePart2 = betweenPredicatePart2;
        }
        /// <summary>
        /// Lets subclasses choose the error flag. The children stay null either way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicate(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError) {}
        /// <summary>
        /// Builds an error node from raw text alone, leaving LeftExpr and BetweenPredicatePart2
        /// null. The factory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlBetweenPredicate(Sequence<PlainAtom> text) 
            : base(text) {}
        /// <summary>
        /// Always marks the node as an error, with only a location and no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlBetweenPredicate(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlBetweenPredicate(PlainAtom node) 
            : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.BetweenPredicate;

        /// <summary>
        /// Index 0 is LeftExpr and index 1 is BetweenPredicatePart2, matching SlotCount of 2. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LeftExpr);
                case 1: return slot.Fill(BetweenPredicatePart2);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Builder
        /// <summary>
        /// Supplies error nodes and builders for this node type to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<SqlBetweenPredicate, SqlBetweenPredicate.Builder>
        {
            protected override SqlBetweenPredicate CreateErrorNode(ref LocationInfo location)
                => new SqlBetweenPredicate(ref location);
            protected override SqlBetweenPredicate CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlBetweenPredicate(text);
            public override SqlBetweenPredicate.Builder CreateBuilder(SqlBetweenPredicate node)
                => new SqlBetweenPredicate.Builder(node);
        }

        /// <summary>
        /// Created lazily on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlBetweenPredicate,SqlBetweenPredicate.Builder> Factory
            => factory ?? (factory = new NodeFactory());

        private const long uniqueKey = 639276723486107479L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlBetweenPredicate>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, or the two children would
            /// be swapped on deserialization.
            /// </summary>
            protected override void WriteChildren(SqlBetweenPredicate node, SerializerContext ctx)
            {
                ctx.Write(node.LeftExpr);
                ctx.Write(node.BetweenPredicatePart2);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read yields LeftExpr and the
            /// second yields the second part.
            /// </summary>
            protected override SqlBetweenPredicate CreateObject(SerializerContext ctx)
                => new SqlBetweenPredicate((SqlExpr)ctx.Read(), (SqlBetweenPredicatePart2)ctx.Read(), 0);
        }
        /// <summary>
        /// A null argument keeps the current child, so Copy cannot clear a child. For example,
        /// Copy(leftExpr: x) returns a node with x and the original BetweenPredicatePart2.
        /// TrackCopy then links the result to this node through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBetweenPredicate Copy(SqlExpr leftExpr = default, SqlBetweenPredicatePart2 betweenPredicatePart2 = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SqlEmit.Instance.CreateBetweenPredicate(leftExpr ?? LeftExpr, betweenPredicatePart2 ?? BetweenPredicatePart2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SqlBetweenPredicate>
        {
            /// <summary>
            /// Each Member holds either a finished child value or a nested builder for it.
            /// </summary>
            private Member<SqlExpr> leftExpr;
            private Member<SqlBetweenPredicatePart2> betweenPredicatePart2;
            /// <summary>
            /// With an origin node, both members start from the origin's children. Without one,
            /// they start empty.
            /// </summary>
            public Builder(SqlBetweenPredicate origin = default)
                :base(origin)
            {
                if (origin != null)
                {
                    this.leftExpr.Value = origin.LeftExpr;
                    this.betweenPredicatePart2.Value = origin.BetweenPredicatePart2;
                }
            }

            public override int TypeId => SqlConstants.BetweenPredicate;
            public SqlExpr LeftExpr
            { 
                get => this.leftExpr.Value;
                // Rejects null right away, so a missing child is reported when it is set rather
                // than only at build time.
                set => this.leftExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(LeftExpr)} value can't be null."), this);
            }
            /// <summary>
            /// Delegates to the base GetBuilder with the leftExpr member passed by reference, so
            /// the nested builder is stored in this member.
            /// </summary>
            public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref leftExpr);
            public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => this.leftExpr.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns the field by reference without capturing state, so the
            /// proxy reads and writes this builder's member directly.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftExprSlot()
                => CreateMemberProxy(this, static builder => ref builder.leftExpr);

            public SqlBetweenPredicatePart2 BetweenPredicatePart2
            { 
                get => this.betweenPredicatePart2.Value;
                set => this.betweenPredicatePart2.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(BetweenPredicatePart2)} value can't be null."), this);
            }
            public TBuilder GetBetweenPredicatePart2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlBetweenPredicatePart2
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref betweenPredicatePart2);
            public void SetBetweenPredicatePart2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlBetweenPredicatePart2
                => this.betweenPredicatePart2.SetBuilder(builder, this);
            public MemberProxy<SqlBetweenPredicatePart2> GetBetweenPredicatePart2Slot()
                => CreateMemberProxy(this, static builder => ref builder.betweenPredicatePart2);
            /// <summary>
            /// With an origin, the node is rebuilt through Origin.Copy, where a null member value
            /// falls back to the origin's child. Without an origin, SqlEmit builds the node. A null
            /// member there raises ArgumentNullException, which is turned into a missing-member
            /// exception.
            /// </summary>
            protected override SqlBetweenPredicate BuildImpl()
            {
                if (Origin != default)
                {
                    return Origin.Copy(this.leftExpr.GetValue(),
                    this.betweenPredicatePart2.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.BetweenPredicate(leftExpr.GetValue(),
                    betweenPredicatePart2.GetValue());
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateBetweenPredicate(
                 ctx.Apply(this.LeftExpr)
                ,ctx.Apply(this.BetweenPredicatePart2)
                );
        #endregion
    }
}
