/*
 * Represents the JavaScript spread element as a tree node with an operator and the one expression
 * being spread. Nodes arise from validating internal constructors, from JSEmit during copy and
 * replace, from the serializer reading two stored children, or from the nested Builder. The
 * Builder stores only the operand and either copies an origin node or has JSEmit emit a new one.
 * Generic walkers see the operator at slot 0 and the operand at slot 1, and serialization writes
 * and reads in that same order.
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
    public class JSSpread : JSOperatorUnaryExpr
    {
        public const string NodeName = @"Spread";

        /// <summary>
        /// Set by the Factory property the first time it is read, then returned on every later
        /// read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Used as the serializer Key that ties stored spread nodes to this serializer; it differs
        /// from the keys of the other node classes here.
        /// </summary>
        private const long uniqueKey = 637515948351809718L;

        /// <summary>
        /// Returns the inherited Operator under a name that fits this node kind.
        /// </summary>
        public JSOperator Spread
        {
            get { return Operator; }
        }

        /// <summary>
        /// Validation has to happen inside the initializer expression, because no statement can run
        /// before the chained constructor. MemberValidation throws or returns true, so the operator
        /// is always what gets forwarded.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSSpread(JSOperator @operator, JSExpr expr) : this(
        MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSOperator @operator, JSExpr expr)
        {
            // The operator is checked first, so with both arguments null the reported parameter is
            // Operator; a null operand alone is reported as JSExpr.NodeName.
            string source = @operator == null ? "Operator" : expr == null ? JSExpr.NodeName : null;
            if (source != null)
                throw new ArgumentNullException(source, @"JSSpread must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor without checks, reached from the serializer and from the validating
        /// overload; the int exists only so its signature differs from the internal two-argument
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSSpread(JSOperator @operator, JSExpr expr, int __filler) : base(@operator, expr, 0)
        {}

        /// <summary>
        /// Same null checks as the plain internal constructor, then the location goes on to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSSpread(JSOperator @operator, JSExpr expr, ref LocationInfo locationInfo) : this(
        ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {}

        [ExcludeFromCodeCoverage]
        protected JSSpread(ref LocationInfo locationInfo, JSOperator @operator, JSExpr expr) : base(ref locationInfo, @operator, expr)
        {}

        /// <summary>
        /// Subclass constructor that takes a location and states whether the node is an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSSpread(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal JSSpread(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Error node at a location; the base is always told isError is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSSpread(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected JSSpread(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JSConst.Spread; }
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
        public static Factory<JSSpread, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override JSOperatorUnaryExpr CopyOperatorUnaryExpr(JSExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public JSSpread Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSSpread copy = JSEmit.Instance.CreateSpread(Operator, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JSEmit.Instance.CreateSpread(ctx.Apply<JSOperator>(Operator), ctx.Apply<JSExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSSpread, Builder>
        {
            protected override JSSpread CreateErrorNode(ref LocationInfo location)
            {
                return new JSSpread(ref location);
            }

            protected override JSSpread CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSSpread(text);
            }

            public override Builder CreateBuilder(JSSpread node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSSpread>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(JSSpread node, SerializerContext ctx)
            {
                // CreateObject reads in this same order, so the two writes can't be swapped on
                // their own.
                ctx.Write<JSOperator>(node.Operator);
                ctx.Write<JSExpr>(node.Expr);
            }

            protected override JSSpread CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first Read the operator and the
                // second the operand; MemberValidation is not applied on this path.
                JSSpread node = new JSSpread((JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSSpread>
        {
            private BaseBuilder.Member<JSExpr> expr;

            /// <summary>
            /// Takes the origin's operand directly, so the setter's null check is not applied here.
            /// </summary>
            public Builder(JSSpread origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return JSConst.Spread; }
            }

            public JSExpr Expr
            {
                get { return expr.Value; }
                // Throws on null, so the operand can't be removed through this setter.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Makes a nested builder for the operand with the given factory and holds it in
                // the expr member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                expr.SetBuilder((IAstBuilder<JSExpr>)builder, this);
            }

            public MemberProxy<JSExpr> GetExprSlot()
            {
                // Because the lambda returns the field by reference, the proxy works on this
                // builder's own expr member.
                return BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.expr);
            }

            protected override JSSpread BuildImpl()
            {
                // If there is an origin, it is copied with the builder's operand and copy-tracker
                // token. Otherwise JSEmit creates the node with the collected comments, and a
                // null-argument error from that call is rethrown as the exception
                // GetMissingMemberException returns.
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.Spread(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
