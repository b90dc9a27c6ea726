/*
 * Defines a syntax-tree node of the Negate kind that holds two children: an operator token and the
 * operand expression. Checked creation goes through the internal constructors, which reject a null
 * child before the base class runs. Creation can also go through Builder, whose BuildImpl either
 * copies an origin node with a new operand or asks JSEmit.Instance for a fresh node. Generic tree
 * walkers see the children as slot 0 (operator) and slot 1 (operand), and the nested Serializer
 * writes and reads them in that same order. A lazily created NodeFactory supplies builders and
 * error nodes.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Represents a JavaScript negate expression that changes the sign of a number, such as "-y" in "var x = -y;".
    /// </summary>
    public class JSNegate : JSOperatorUnaryExpr
    {
        /// <summary>
        /// Hides the base NodeName, so NodeName read through the type JSNegate gives "Negate".
        /// </summary>
        public new const string NodeName = "Negate";

        /// <summary>
        /// Backing field for Factory; it stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;
    	
        /// <summary>
        /// This method is used to know the negative operator.
        /// </summary>
        /// <returns> JSOperator. </returns>
        /// <example> In the expression "-a" the operator is "-". </example>
        public JSOperator Negative { get { return Operator; } } 

        /// <summary>
        /// The check sits in the constructor-initializer argument because no statement can run
        /// before a chained constructor. MemberValidation either throws or returns true, so the
        /// operator reaches the unchecked three-argument constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNegate(JSOperator @operator, JSExpr expr)
            : this(
                MemberValidation(@operator, expr)
                    ? @operator
                    : null,
                expr, default) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSOperator @operator, JSExpr expr)
        {
            // Operator is tested first, so when both are null the exception names "Operator".
            // JSExpr.NodeName is named only when the operator is present and expr is null.
            string nullArg = @operator == null ? "Operator" : expr == null ? JSExpr.NodeName : null;
            if(nullArg != null)
                throw new ArgumentNullException(nullArg, "JSNegate must not contain null members." );
            return true;
        }

        /// <summary>
        /// Unchecked constructor; the int parameter exists only to give it a signature distinct
        /// from the internal two-argument one. The Serializer builds nodes through it, so no null
        /// check runs on deserialized children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNegate(JSOperator @operator, JSExpr expr, int __filler)
            : base(@operator, expr, default) { }

        /// <summary>
        /// Same null check as the two-argument constructor, but the source location is kept through
        /// the protected location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNegate(JSOperator @operator, JSExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(@operator, expr) 
                    ? @operator 
                    : null,
                expr) { }

        [ExcludeFromCodeCoverage]
        protected JSNegate(ref LocationInfo locationInfo, JSOperator @operator, JSExpr expr)
            : base(ref locationInfo, @operator, expr) { }

        /// <summary>
        /// Passes the error flag through to the base together with the location; no children are
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNegate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node made from raw text atoms; NodeFactory.CreateErrorNode(text) calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSNegate(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location, fixed to isError: true with no operator or operand;
        /// NodeFactory.CreateErrorNode(ref location) calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSNegate(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected JSNegate(PlainAtom node) : base(node) { }

        /// <summary>
        /// Kind tag for the node; Builder.TypeId returns the same JSConstants value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override int AstType { get { return JSConstants.Negate; } }

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is fixed: index 0 is the operator and index 1 the operand, matching
            // SlotCount of 2. Any other index, for example 2 or -1, throws ArgumentException, and
            // the result of slot.Fill is returned unchanged.
            if(index == 0)
                return slot.Fill(Operator);
            else if(index == 1)
                return slot.Fill(Expr);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<JSNegate, Builder> Factory
        {
            // Created on the first read and reused afterwards.
            get { return factory ?? ( factory = new NodeFactory() ); }
        }
        /// <summary>
        /// Lets base-class code copy this node with a new operand through the typed Copy below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override JSOperatorUnaryExpr CopyOperatorUnaryExpr(JSExpr expr, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(expr, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public JSNegate Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The operator is always kept, and a null expr keeps the current operand. For example,
            // Copy() yields a node with the same two children, while Copy(e) swaps in e.
            var copy = JSEmit.Instance.CreateNegate(Operator, expr ?? Expr);
            // Registers the copy with the given token source (null by default) before returning
            // it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Each child is passed through ctx.Apply, and a new node is made from the two results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx)
            => JSEmit.Instance.CreateNegate(ctx.Apply(Operator), ctx.Apply(Expr));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSNegate, Builder>
        {
            protected sealed override JSNegate CreateErrorNode(ref LocationInfo location)
                => new JSNegate(ref location);
            protected sealed override JSNegate CreateErrorNode(Sequence<PlainAtom> text)
                => new JSNegate(text);
            public sealed override JSNegate.Builder CreateBuilder(JSNegate node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSNegate>
        {
            /// <summary>
            /// Returns uniqueKey, which is declared after this class.
            /// </summary>
            public sealed override long Key { get { return uniqueKey; } }

            protected sealed override void WriteChildren(JSNegate node, Common.Serialization.SerializerContext ctx)
            {
                // Operator is written before Expr, and CreateObject reads them back in this order.
                ctx.Write<JSOperator>(node.Operator);

                ctx.Write<JSExpr>(node.Expr);
            }

            protected sealed override JSNegate CreateObject(Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields the operator and
                // the second the operand, mirroring WriteChildren.
                var res = new JSNegate((JSOperator)ctx.Read() , (JSExpr)ctx.Read(), default);

                return res;
            }
        }
        private const long uniqueKey = 635931956091352739L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<JSNegate>
        {
            /// <summary>
            /// Only the operand is taken from origin. The builder holds no operator; when origin is
            /// set, BuildImpl keeps origin's operator through Copy.
            /// </summary>
            public Builder(JSNegate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get { return JSConstants.Negate; } }

            Member<JSExpr> expr = new Member<JSExpr>();
            public JSExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected here, so the member can be unset only if it is never assigned.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }
            /// <summary>
            /// Passes the field by ref so that a child builder for the operand can be stored in
            /// this member.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : JSExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: JSExpr => expr.SetBuilder(builder, this);
            /// <summary>
            /// The ref-returning lambda gives the proxy access to this builder's own expr field
            /// rather than a copy of its value.
            /// </summary>
            public MemberProxy<JSExpr> GetExprSlot()
                => CreateMemberProxy(this, s => ref s.expr);

            protected sealed override JSNegate BuildImpl()
            {
                // With an origin, the result is origin's copy with the current operand, registered
                // with CopyTrackerToken. Comments are not passed on this path.
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                else
                {
                    // Without an origin, JSEmit.Instance.Negate makes the node from the operand
                    // and Comments. Any ArgumentNullException it raises is replaced by the
                    // exception GetMissingMemberException builds from it.
                    try
                    { return JSEmit.Instance.Negate(expr.GetValue(), Comments); }
                    catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
                }
            }
        }
    }
}
