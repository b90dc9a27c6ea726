/*
 * Defines an immutable tree node that pairs an assignment operator with the expression that
 * follows it, along with the means to build, walk, copy, rewrite and serialize it. The internal
 * constructors check both children for null before chaining to protected constructors that store
 * them. Other constructors make error nodes from a location or raw text, and those nodes leave
 * both children null. Tree walkers reach the children through GetSlot at index 0 and 1. Copy and
 * Replace make new nodes through SclEmit. The nested Builder can edit only Expr, and the
 * Serializer writes and reads the children in slot order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable disable

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Represents a Scala assignment expression.
    /// </summary>
    public class SclAssignExpr : SclCompound
    {
        
        /// <summary>
        /// Hides the base NodeName with this node kind's own name.
        /// </summary>
        public new const string NodeName = "AssignExpr";

        /// <summary>
        /// The child element in the defined Slot index 0.
        /// </summary>
        public readonly SclOperator Assign;
        /// <summary>
        /// The child element in the defined Slot index 1.
        /// </summary>
        public readonly SclExpr Expr;

        /// <summary>
        /// MemberValidation runs inside the chained call, so a null child throws before any field
        /// is set. The ternary always yields assign, because validation either throws or returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAssignExpr(SclOperator assign, SclExpr expr) : this(MemberValidation(assign, expr) ? assign : default, expr, 0) { }

        /// <summary>
        /// Checks the children in slot order and names only the first null one. For example, with
        /// both null, the exception names Assign.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclOperator assign, SclExpr expr)
        {
            var nullField = assign is null ? "Assign" :
                            expr is null ? "Expr" :
                            default;
            if (nullField != default)
                throw new System.ArgumentNullException(nullField, $"{nameof(SclAssignExpr)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating internal one. The
        /// Serializer calls it to rebuild a node without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAssignExpr(SclOperator assign, SclExpr expr, int __filler) : base(0)
        {
            this.Assign = assign;
            this.Expr = expr;
        }

        /// <summary>
        /// Does the same null check as the two-argument constructor, but keeps the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAssignExpr(SclOperator assign, SclExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(assign, expr) ? assign : default, expr) { }

        /// <summary>
        /// Passes false as the error flag, so this is a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAssignExpr(
            ref LocationInfo locationInfo,
            SclOperator assign,
            SclExpr expr) : base(ref locationInfo, false)
        {
            this.Assign = assign;
            this.Expr = expr;
        }
        /// <summary>
        /// Sets no children whatever isError is, so Assign and Expr stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAssignExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text, and both children stay null. Code that reads Assign
        /// or Expr on such a node must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclAssignExpr(
            Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Passes true as the error flag; NodeFactory.CreateErrorNode uses this constructor for a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclAssignExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SclAssignExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.AssignExpr; } }

        /// <summary>
        /// Any index other than 0 or 1, negatives included, throws ArgumentException. The returned
        /// int is whatever Slot.Fill gives back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Assign);
                case 1: return slot.Fill(Expr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Set on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Provides a <see cref = "Factory{SclAssignExpr, Builder}"/> object for creating instances of
        /// <see cref="SclAssignExpr"/>> and <see cref="Builder"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclAssignExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 637642996725095196L;

        /// <summary>
        /// Gives the shared Factory base this type's error-node constructors and a way to make a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SclAssignExpr, Builder>
        {
            protected override SclAssignExpr CreateErrorNode(ref LocationInfo location) =>
                new SclAssignExpr(ref location);

            protected override SclAssignExpr CreateErrorNode(Sequence<PlainAtom> text) =>
                new SclAssignExpr(text);

            public override Builder CreateBuilder(SclAssignExpr node) => new Builder(node);
        }

        /// <summary>
        /// Creates a copy of this <see cref="SclAssignExpr"/> instance with the same original location.
        /// </summary>
        /// <param name=expr>New value for Expr member in the copy.</param>
        /// <returns>A new copy of this instance.</returns>
        [ExcludeFromCodeCoverage]
        public SclAssignExpr Copy(SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Always keeps the original Assign operator. A null expr keeps the current Expr, so
            // Copy() with no arguments gives an equivalent node.
            var copy = SclEmit.Instance.CreateAssignExpr(Assign, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Unlike Copy, passes both children through ctx.Apply, so a replacement can also reach the
        /// operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SclEmit.Instance.CreateAssignExpr(ctx.Apply(Assign), ctx.Apply(Expr));

        /// <summary>
        /// Exported as an ISerializerDelegate through MEF, so it can be found by composition
        /// instead of being registered directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclAssignExpr>
        {
            override public long Key { get { return SclAssignExpr.uniqueKey; } }

            protected override void WriteChildren(SclAssignExpr node, SerializerContext ctx)
            {
                // The write order is the slot order, and CreateObject must read the children back
                // in this same order.
                ctx.Write(node.Assign);
                ctx.Write(node.Expr);
            }

            protected override SclAssignExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips the null check and sets no location.
                return new SclAssignExpr(
                    (SclOperator)ctx.Read(),
                    (SclExpr)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclAssignExpr>
        {
            /// <summary>
            /// Holds only the expression, because the operator comes from the origin node when
            /// there is one.
            /// </summary>
            private Member<SclExpr> expr;

            public Builder(SclAssignExpr origin = default) : base(origin)
            {
                // Seeds the member from the origin, so an unchanged builder rebuilds the same
                // expression.
                if (!(origin is null))
                {
                    this.expr.Value = origin.Expr;
                }
            }

            protected override SclAssignExpr BuildImpl()
            {
                // With an origin, builds through Copy, which keeps the original operator and links
                // the result through the tracker token.
                if (!(Origin is null))
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, supplies only the expression and the collected comments.
                    return SclEmit.Instance.AssignExpr(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure into the base class's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }

            public override int TypeId { get { return SclConstants.AssignExpr; } }

            public SclExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    // Rejects null when the value is set instead of at build time.
                    this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands back a builder for the Expr member that is typed to the requested node kind.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclExpr
            {
                expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives access to the expr member by reference through a proxy.
            /// </summary>
            public MemberProxy<SclExpr> GetExprSlot() => CreateMemberProxy<Builder, SclExpr>(this, (Builder builder) => ref builder.expr);
        }

    }
}
