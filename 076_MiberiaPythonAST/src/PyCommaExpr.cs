/*
 * Defines an immutable node pairing a comma punctuator with the expression after it, along with
 * its factory, serializer and builder. The internal constructors reject a null comma or expression
 * and then store both. The serializer and the error constructors bypass that check. The builder
 * edits only the expression, so the comma always comes from an origin node through Copy. Children
 * are exposed by position through GetSlot and SlotCount.
 */
using System;

using Zenletia.Common.AST;

namespace Miberia.Python.AST
{
    public class PyCommaExpr : PyCompound
    {
        public readonly PyPunctuator Comma;
        public readonly PyExpr Expr;

        public const string NodeName = "CommaExpr";

        private static NodeFactory factory = null;

        private const long uniqueKey = 637825136637783443;

        /// <summary>
        /// Runs MemberValidation inside the argument list, so a null member throws before anything
        /// is stored. The conditional always passes the comma through, because validation either
        /// returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyCommaExpr(PyPunctuator comma, PyExpr expr) : this((MemberValidation(comma, expr) ? comma : null), expr, 0) {}

        /// <summary>
        /// Checks the comma before the expression: if both are null, the exception names "Comma".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator comma, PyExpr expr)
        {
            var member_error =
                comma is null? "Comma" :
                expr is null? "Expr" :
                null;
            if (!(member_error is null))
                throw new ArgumentNullException(member_error, $"{nameof(PyCommaExpr)} must not contain null members.");
#pragma warning disable CS0162
            return true;
#pragma warning restore CS0162
        }

        /// <summary>
        /// Stores both members unchecked. The int parameter only keeps this signature apart from
        /// the validating internal constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCommaExpr(PyPunctuator comma, PyExpr expr, int __filler) : base(0)
        {
            this.Comma = comma;
            this.Expr = expr;
        }

        /// <summary>
        /// Validates the same way, and also keeps the given location with the error flag false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyCommaExpr(PyPunctuator comma, PyExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(comma, expr) ? comma : null), expr) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCommaExpr(ref LocationInfo locationInfo, PyPunctuator comma, PyExpr expr) : base(ref locationInfo, false)
        {
            this.Comma = comma;
            this.Expr = expr;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCommaExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyCommaExpr(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node from a location only; Comma and Expr stay null, as they do for the
        /// text and atom constructors.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyCommaExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCommaExpr(PlainAtom node) : base(node) {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get
            {
                return PyConstants.CommaExpr;
            }
        }

        /// <summary>
        /// Index 0 is Comma and index 1 is Expr, matching SlotCount of 2. Index 2 or a negative
        /// index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Comma);
                case 1:
                    return slot.Fill(this.Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Lazily creates the NodeFactory and then keeps returning the cached instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<PyCommaExpr, Builder> Factory
        {
            get
            {
                if (factory is null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Only the expression can be replaced; the comma node is always reused. A null expr keeps
        /// the current one, so Copy() duplicates the node, and TrackCopy registers the copy with
        /// the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyCommaExpr Copy(PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateCommaExpr(this.Comma, expr ?? this.Expr);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a replacement node from the context's Apply on Comma and then on Expr.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateCommaExpr(ctx.Apply<PyPunctuator>(this.Comma), ctx.Apply<PyExpr>(this.Expr));

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyCommaExpr, Builder>
        {
            protected override PyCommaExpr CreateErrorNode(ref LocationInfo location) =>
                new PyCommaExpr(ref location);
            protected override PyCommaExpr CreateErrorNode(Sequence<PlainAtom> text) =>
                new PyCommaExpr(text);

            public override Builder CreateBuilder(PyCommaExpr node) => new Builder(node);
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyCommaExpr>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Comma and then Expr. CreateObject depends on this exact order.
            /// </summary>
            protected override void WriteChildren(PyCommaExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Comma);
                ctx.Write(node.Expr);
            }

            protected override PyCommaExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read gives the comma and the
                // second the expression. The non-validating constructor stores them as read.
                var __loaded_ = new PyCommaExpr((PyPunctuator)ctx.Read(), (PyExpr)ctx.Read(), 0);
                return __loaded_;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyCommaExpr>
        {
            /// <summary>
            /// The only editable member; the builder has no field for the comma.
            /// </summary>
            private Member<PyExpr> expr;

            /// <summary>
            /// Starts from the origin's expression when there is an origin; otherwise the field
            /// stays at its default until it is set.
            /// </summary>
            public Builder(PyCommaExpr origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId => PyConstants.CommaExpr;

            public PyExpr Expr
            {
                get => expr.Value;
                // Null is rejected with ArgumentNullException before anything is stored.
                set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            /// <summary>
            /// Obtains a child builder for Expr from the factory. The field is passed by ref so the
            /// stored Member is updated in place.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref expr); }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
            { expr.SetBuilder(builder, this); }

            /// <summary>
            /// The proxy reaches the expr field by reference through the lambda, so it reads and
            /// writes this builder's own field.
            /// </summary>
            public MemberProxy<PyExpr> GetExprSlot()
            { return CreateMemberProxy(this, builder => ref builder.expr); }

            protected override PyCommaExpr BuildImpl()
            {
                // With an origin, the node is built by copying it. A null from GetValue makes Copy
                // keep the origin's expression, and the origin's comma is always kept.
                if (!(Origin is null))
                    return Origin.Copy(this.expr.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, the node is made from the expression and the builder's
                    // comments. A missing member's ArgumentNullException is turned into the
                    // builder's missing-member exception.
                    return PyEmit.Instance.CommaExpr(this.expr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
