/*
 * Defines an immutable Python AST node that holds an operator token (Arrow) and an expression
 * (Expr), with a mutable Builder, a factory and a serializer around it. The Builder either copies
 * an existing node with a new Expr or asks PyEmit for a fresh node. The node exposes its two
 * children as slots 0 and 1 for generic traversal, and the serializer writes and reads them in
 * that same order. The validating constructors reject null children, while the filler and error
 * constructors skip that check.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime;

    public class PyArrowExpr : PyCompound {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyArrowExpr> {

            private BaseBuilder.Member<PyExpr> expr;

            /// <summary>
            /// The Expr member is seeded from the origin node, so BuildImpl can copy the origin
            /// with only Expr changed.
            /// </summary>
            public Builder(PyArrowExpr origin = null) : base(origin) {
                if (origin != null) {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId => PyConstants.ArrowExpr;
            public  PyExpr Expr {
                get => expr.Value;
                // Null is rejected here, so a built node never lacks its required Expr child.
                set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref expr);
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyExpr => expr.SetBuilder(builder, this);
            public MemberProxy<PyExpr> GetExprSlot() => CreateMemberProxy<Builder, PyExpr>(this, m => ref m.expr);
            
            /// <summary>
            /// With an origin, the origin's Arrow is kept and only Expr is swapped via Copy.
            /// Without one, a null member makes PyEmit throw ArgumentNullException, which is
            /// rewrapped as a missing-member error.
            /// </summary>
            protected override PyArrowExpr BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                try {
                    return PyEmit.Instance.ArrowExpr(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        public const string NodeName = "ArrowExpr";
        public readonly PyOperator Arrow;
        public readonly PyExpr Expr;
        
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the chained constructor call, so it throws before any field
        /// is set. It only ever returns true, so the conditional always passes arrow through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArrowExpr (PyOperator arrow, PyExpr expr) : this (MemberValidation (arrow, expr) ? arrow : null, expr, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyOperator arrow, PyExpr expr) {
            // Arrow is checked first, so when both children are null the exception names Arrow.
            string name = arrow == null ? "Arrow" : expr == null ? "Expr" : null;
            if (name != null)
                throw new ArgumentNullException(name, "PyArrowExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the others. This
        /// constructor does no null validation, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArrowExpr (PyOperator arrow, PyExpr expr, int __filler) : base (0) {
            this.Arrow = arrow;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal PyArrowExpr (PyOperator arrow, PyExpr expr, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation (arrow, expr) ? arrow : null, expr) { }

        [ExcludeFromCodeCoverage]
        protected PyArrowExpr (ref LocationInfo locationInfo, PyOperator arrow, PyExpr expr): base (ref locationInfo, false) {
            this.Arrow = arrow;
            this.Expr = expr;
        }

        /// <summary>
        /// Builds an error node at the given location, leaving Arrow and Expr null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArrowExpr (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text, so Arrow and Expr stay null here too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArrowExpr (Sequence<PlainAtom> text) : base (text) { }

        /// <summary>
        /// Always marks the node as an error, whatever the location holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArrowExpr (ref LocationInfo locationInfo) : base (ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected PyArrowExpr (PlainAtom node) : base (node) { }


        #region PyAstNode overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ArrowExpr;

        #endregion

        #region PyCompound overrides

        /// <summary>
        /// Slot 0 is Arrow and slot 1 is Expr, matching SlotCount of 2. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
                if (index == 0)
                    return slot.Fill(Arrow);
                if (index == 1)
                    return slot.Fill(Expr);
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created on first access and the same instance is reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyArrowExpr, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null expr keeps the current Expr, so Copy() with no arguments duplicates the node. The
        /// copy is passed to TrackCopy along with the optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArrowExpr Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = PyEmit.Instance.CreateArrowExpr (this.Arrow, expr ?? this.Expr);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

        /// <summary>
        /// Each child goes through the replacer context separately, and a new node is built from
        /// the two results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateArrowExpr(ctx.Apply<PyOperator>(this.Arrow), ctx.Apply<PyExpr>(this.Expr));

        [ExcludeFromCodeCoverage]        
        class NodeFactory: Factory<PyArrowExpr, Builder> {

            protected override PyArrowExpr CreateErrorNode (ref LocationInfo location) => new PyArrowExpr (ref location);

            protected override PyArrowExpr CreateErrorNode(Sequence<PlainAtom> text) => new PyArrowExpr (text);

            public override Builder CreateBuilder (PyArrowExpr node) => new PyArrowExpr.Builder (node);
        }

        /// <summary>
        /// Returned as this serializer's Key.
        /// </summary>
        const long uniqueKey = 637771749485815097L;

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyArrowExpr> {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads Arrow first and then Expr, so this write order must stay the
            /// same.
            /// </summary>
            protected override void WriteChildren (PyArrowExpr node, SerializerContext ctx) {
                ctx.Write (node.Arrow);
                ctx.Write (node.Expr);
            }

            protected override PyArrowExpr CreateObject (SerializerContext ctx) {
                // The casts assume the stream holds an atom followed by a compound. Because the
                // filler constructor is used, a null child read from the stream is not rejected.
                var _node = new PyArrowExpr ((PyOperator)(Atom)ctx.Read(), (PyExpr)(Compound)ctx.Read(), 0);
                return _node;
            }
        }

        #endregion
    }
}
