/*
 * Represents the JavaScript bitwise-not unary expression as a tree node with an operator and one
 * operand expression. Nodes come from validating internal constructors, from JSEmit when copied or
 * rewritten, from the serializer reading two stored children, or from the nested Builder. The
 * Builder keeps only the operand and either copies an origin node or asks JSEmit for a fresh one.
 * Generic tree walkers see the children through a fixed slot order, operator at 0 and operand at
 * 1, and the serializer writes and reads them in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using JSConst = Zenletia.JavaScript.AST.JSConstants;

namespace Zenletia.JavaScript.AST
{
    public class JSBitNot : JSOperatorUnaryExpr
    {
        public const string NodeName = @"BitNot";

        /// <summary>
        /// Created by the Factory property on first access and reused on every later access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key so stored BitNot nodes map back to this serializer; each
        /// node class in these files has its own distinct value.
        /// </summary>
        private const long uniqueKey = 635931956091821492L;

        /// <summary>
        /// Alias of the inherited Operator, named after this node kind.
        /// </summary>
        public JSOperator BitNot
        {
            get { return Operator; }
        }

        /// <summary>
        /// A constructor initializer can only hold an expression, so validation runs inside the
        /// conditional. MemberValidation either throws or returns true, so the given operator is
        /// always forwarded and the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSBitNot(JSOperator @operator, JSExpr expr) : this(
        MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSOperator @operator, JSExpr expr)
        {
            // Operator is checked first, so when both are null the exception names Operator; a
            // null operand alone is reported under JSExpr.NodeName.
            string source = @operator == null ? "Operator" : expr == null ? JSExpr.NodeName : null;
            if (source != null)
                throw new ArgumentNullException(source, @"JSBitNot must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated path used by the serializer and the validating overload; the unused int only
        /// keeps this signature apart from the internal two-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSBitNot(JSOperator @operator, JSExpr expr, int __filler) : base(@operator, expr, 0)
        {}

        /// <summary>
        /// Applies the same null checks as the two-argument constructor, then passes the source
        /// location on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSBitNot(JSOperator @operator, JSExpr expr, ref LocationInfo locationInfo) : this(
        ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {}

        [ExcludeFromCodeCoverage]
        protected JSBitNot(ref LocationInfo locationInfo, JSOperator @operator, JSExpr expr) : base(ref locationInfo, @operator, expr)
        {}

        /// <summary>
        /// Lets subclasses create a located node and choose whether it is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSBitNot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal JSBitNot(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Error node at a location: isError is always passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSBitNot(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected JSBitNot(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JSConst.BitNot; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)Operator);
            if (index == 1)
                return slot.Fill((ICompound)Expr);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<JSBitNot, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override JSOperatorUnaryExpr CopyOperatorUnaryExpr(JSExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public JSBitNot Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSBitNot copy = JSEmit.Instance.CreateBitNot(Operator, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JSEmit.Instance.CreateBitNot(ctx.Apply<JSOperator>(Operator), ctx.Apply<JSExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSBitNot, Builder>
        {
            protected override JSBitNot CreateErrorNode(ref LocationInfo location)
            {
                return new JSBitNot(ref location);
            }

            protected override JSBitNot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSBitNot(text);
            }

            public override Builder CreateBuilder(JSBitNot node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSBitNot>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(JSBitNot node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject.
                ctx.Write<JSOperator>(node.Operator);
                ctx.Write<JSExpr>(node.Expr);
            }

            protected override JSBitNot CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields the operator and
                // the second the operand; the unvalidated constructor is used, so MemberValidation
                // is skipped here.
                JSBitNot node = new JSBitNot((JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSBitNot>
        {
            private BaseBuilder.Member<JSExpr> expr;

            /// <summary>
            /// Seeds the operand straight from the origin, bypassing the null check in the Expr
            /// setter.
            /// </summary>
            public Builder(JSBitNot origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return JSConst.BitNot; }
            }

            public JSExpr Expr
            {
                get { return expr.Value; }
                // Rejects null, so the operand can't be cleared through this property.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates a nested builder for the operand with the given factory and keeps it in
                // the expr member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                expr.SetBuilder((IAstBuilder<JSExpr>)builder, this);
            }

            public MemberProxy<JSExpr> GetExprSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own expr member.
                return BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.expr);
            }

            protected override JSBitNot BuildImpl()
            {
                // With an origin, the result is a copy of it carrying the builder's operand and
                // copy-tracker token. Otherwise a new node is emitted with the collected comments,
                // and a null-argument failure from that call is rethrown as the exception from
                // GetMissingMemberException.
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.BitNot(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
