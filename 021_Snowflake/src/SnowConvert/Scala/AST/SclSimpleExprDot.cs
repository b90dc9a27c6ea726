/*
 * Represents a simple expression followed by a dot punctuator, as an immutable node with two
 * required children. Nodes come from the validating internal constructors, from error-node
 * constructors used by the factory, from the serializer's unvalidated constructor, or from emitter
 * calls in Copy, Replace and the Builder. Only the expression part is editable: Copy and the
 * Builder accept a new expression but keep the existing dot. When the Builder has an origin it
 * goes through Copy, and without one it calls the emitter with the expression and the builder's
 * comments.
 */
using Zenletia.Common.AST;
using static Snowflake.SnowConvert.Scala.AST.SclConstants;
namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclSimpleExprDot : SclCompound
    {
        /// <summary>
        /// Required left-hand expression; null only on error nodes.
        /// </summary>
        public readonly SclSimpleExprBase Expr;
        /// <summary>
        /// Required punctuator; it is never replaced by Copy or the Builder.
        /// </summary>
        public readonly SclPunctuator Dot;
        /// <summary>
        /// Both members are checked before the base constructor runs; the 0 picks the unvalidated
        /// protected overload.
        /// </summary>
        internal SclSimpleExprDot(SclSimpleExprBase expr, SclPunctuator dot) : this(MemberValidation(expr, dot) ? expr : null, dot, 0)
        {
        }
        /// <summary>
        /// Reports only the first null member: with both null the exception names "Expr", because
        /// dot is checked only when expr is present.
        /// </summary>
        static bool MemberValidation(SclSimpleExprBase expr, SclPunctuator dot)
        {
            string memberName = expr == null ? "Expr" : dot == null ? "Dot" : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "SclSimpleExprDot must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only separates this signature from the internal one; the serializer
        /// calls it to skip validation.
        /// </summary>
        protected SclSimpleExprDot(SclSimpleExprBase expr, SclPunctuator dot, int __filler) : base(0)
        {
            this.Expr = expr;
            this.Dot = dot;
        }
        internal SclSimpleExprDot(SclSimpleExprBase expr, SclPunctuator dot, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr, dot) ? expr : null, dot)
        {
        }
        /// <summary>
        /// Location-carrying variant; the node is flagged as not an error.
        /// </summary>
        protected SclSimpleExprDot(ref LocationInfo locationInfo, SclSimpleExprBase expr, SclPunctuator dot) : base(ref locationInfo, false)
        {
            this.Expr = expr;
            this.Dot = dot;
        }
        /// <summary>
        /// This and the next three constructors produce error nodes whose Expr and Dot stay null.
        /// </summary>
        protected SclSimpleExprDot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        protected internal SclSimpleExprDot(Sequence<PlainAtom> text) : base(text)
        {
        }
        protected internal SclSimpleExprDot(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        protected SclSimpleExprDot(PlainAtom node) : base(node)
        {
        }
        protected override int AstType => SimpleExprDot;
        /// <summary>
        /// Slot 0 is the expression and slot 1 the dot, in source order; other indexes throw,
        /// consistent with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                return slot.Fill(this.Expr);
                case 1:
                return slot.Fill(this.Dot);
                default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount => 2;
        public const string NodeName = "SimpleExprDot";
        static Factory165 factory;
        /// <summary>
        /// Lazily created and cached in the static field on first access.
        /// </summary>
        public static new Factory<SclSimpleExprDot, Builder> Factory => factory ?? (factory = new Factory165());
        /// <summary>
        /// Passing null keeps the current expression; the dot is always carried over from this
        /// node.
        /// </summary>
        public SclSimpleExprDot Copy(SclSimpleExprBase expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateSimpleExprDot(expr ?? this.Expr, this.Dot);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacement context to both children, so a replaced dot is possible here
            // even though Copy cannot change it.
            return Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.CreateSimpleExprDot(ctx.Apply<SclSimpleExprBase>(this.Expr), ctx.Apply<SclPunctuator>(this.Dot));
        }
        class Factory165 : Factory<SclSimpleExprDot, Builder>
        {
            protected override SclSimpleExprDot CreateErrorNode(ref LocationInfo location)
            {
                return new SclSimpleExprDot(ref location);
            }
            protected override SclSimpleExprDot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSimpleExprDot(text);
            }
            public override Builder CreateBuilder(SclSimpleExprDot node)
            {
                return new Builder(node);
            }
        }
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))][System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclSimpleExprDot>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Expression first, dot second; CreateObject reads them in this same order and casts
            /// each result back.
            /// </summary>
            protected override void WriteChildren(SclSimpleExprDot node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SclSimpleExprBase>(node.Expr);
                ctx.Write<SclPunctuator>(node.Dot);
            }
            protected override SclSimpleExprDot CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // A stream holding a value of another type in either position makes these casts
                // throw.
                return new SclSimpleExprDot((SclSimpleExprBase)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclSimpleExprDot>
        {
            /// <summary>
            /// Only the expression is held; the builder has no member for the dot.
            /// </summary>
            BaseBuilder.Member<SclSimpleExprBase> expr;
            public Builder(SclSimpleExprDot origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin so an untouched builder reproduces the
                    // original expression.
                    this.expr.Value = origin.Expr;
                }
            }
            public override int TypeId => SimpleExprDot;
            public SclSimpleExprBase Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected, since the expression is a required member.
                    expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclSimpleExprBase where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the expression, created through the given factory
                // and stored in the same member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSimpleExprBase, TNode, TBuilder>(factory, ref this.expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSimpleExprBase
            {
                this.expr.SetBuilder(builder, this);
            }
            public MemberProxy<SclSimpleExprBase> GetExprSlot()
            {
                // The proxy works on the member by reference, so changes made through it land in
                // this builder.
                return CreateMemberProxy<Builder, SclSimpleExprBase>(this, members => ref members.expr);
            }
            /// <summary>
            /// With an origin, Copy keeps that node's dot and records the copy; without one, the
            /// emitter receives only the expression and the builder's comments.
            /// </summary>
            protected override SclSimpleExprDot BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        expr.GetValue(),
                        this.CopyTrackerToken
                    );
                try
                {
                    return SclEmit.Instance.SimpleExprDot(
                        expr.GetValue(),
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException argEx)
                {
                    // A null expression surfaces as the builder's missing-member error instead of
                    // a raw ArgumentNullException.
                    throw this.GetMissingMemberException(argEx);
                }
            }
        }
        /// <summary>
        /// Key that Serializer.Key returns for this node type; it must not collide with other node
        /// types' keys.
        /// </summary>
        const long uniqueKey = 637649580715897721L;
    }
    #nullable restore
}
