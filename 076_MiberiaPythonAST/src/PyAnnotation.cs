/*
 * Represents a type annotation node, a colon token followed by an expression, as an immutable
 * syntax tree node. The internal constructors run MemberValidation before delegating to the
 * protected overloads that store the fields, while the error and text constructors leave both
 * children unset. GetSlot and SlotCount expose the two children by index, and Copy and Replace
 * produce new nodes through PyEmit.Instance. The nested Serializer writes and reads the children
 * in the same order. The nested Builder edits only Expr and has no member for Colon.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;

#pragma warning disable
namespace Miberia.Python.AST
{
    #region PyAnnotation

    /// <remarks>
    ///   Annotation := Colon Expr
    /// </remarks>
    public class PyAnnotation : PyCompound
    {
        #region constants
        public const string NodeName = "Annotation";
        /// <summary>
        /// Returned by Serializer.Key to identify this node type among the exported serializer
        /// delegates.
        /// </summary>
        private const long uniqueKey = 637828442845457511L;
        #endregion
        #region fields
        /// <summary>
        /// Set only in constructors; both stay null in nodes made by the error and text
        /// constructors.
        /// </summary>
        public readonly PyPunctuator Colon;
        public readonly PyExpr Expr;
        /// <summary>
        /// Backing cache for the Factory property, filled on first access.
        /// </summary>
        private static NodeFactory factory;
        #endregion
        #region constructors
        [ExcludeFromCodeCoverage]
        internal PyAnnotation(PyPunctuator colon, PyExpr expr) : this(MemberValidation(colon, expr) ? colon : (PyPunctuator)null, expr, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator colon, PyExpr expr) {
            // Colon is checked before Expr, so when both are null the exception names Colon.
            var membername = ((object)colon) == null ? "Colon" : ((object)expr) == null ? "Expr" : null;
            if (membername != null) throw new ArgumentNullException(membername, "PyAnnotation must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(PyPunctuator colon, PyExpr expr, int __filler) : base(0) { this.Colon = colon; this.Expr = expr; }
        [ExcludeFromCodeCoverage]
        internal PyAnnotation(PyPunctuator colon, PyExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon, expr) ? colon : (PyPunctuator)null, expr) { }
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(ref LocationInfo locationInfo, PyPunctuator colon, PyExpr expr) : base(ref locationInfo, false) { this.Colon = colon; this.Expr = expr; }
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotation(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotation(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(PlainAtom node) : base(node) { }
        #endregion
        #region compound implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Annotation; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is Colon and 1 is Expr, matching SlotCount of 2 and the serializer's write
            // order; any other index throws ArgumentException.
            if (index == 0) return slot.Fill(Colon); else if (index == 1) return slot.Fill(Expr); else throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion
        #region factory methods
        [ExcludeFromCodeCoverage]
        public static Factory<PyAnnotation, PyAnnotation.Builder> Factory {
            // The factory is created on first access and reused from the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Retrieves a new <see cref="PyAnnotation"/> instance with <see cref="Expr"/> being the possibly supplied values instead 
        /// of the current value.
        /// </summary>
        /// <param name="expr">Sets the name of the <see cref="PyAnnotation.Expr"/> property of the retrieved instance.</param>
        /// <param name="trackerTokenSource">An optional object implementing <see cref="ICopyTrackerTokenSource"/> that 
        /// might be used to track copies.</param>
        /// <returns>A new instance of PyAnnotation.</returns>
        [ExcludeFromCodeCoverage]
        public PyAnnotation Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Colon is always taken from this node, and a null expr keeps the current Expr, so
            // Copy cannot clear Expr.
            PyAnnotation node = PyEmit.Instance.CreateAnnotation(this.Colon, expr ?? this.Expr);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateAnnotation(ctx.Apply<PyPunctuator>(this.Colon), ctx.Apply<PyExpr>(this.Expr));
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyAnnotation, PyAnnotation.Builder> {
            protected override PyAnnotation CreateErrorNode(ref LocationInfo location) => new PyAnnotation(ref location);
            protected override PyAnnotation CreateErrorNode(Sequence<PlainAtom> text) => new PyAnnotation(text);
            public override Builder CreateBuilder(PyAnnotation node) { return new PyAnnotation.Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyAnnotation> {
            public override long Key { get { return PyAnnotation.uniqueKey; } }
            protected override void WriteChildren(PyAnnotation node, SerializerContext ctx) {
                // Colon is written before Expr, and CreateObject reads in that same order, so the
                // two methods must change together.
                ctx.Write(node.Colon);
                ctx.Write(node.Expr);
            }
            protected override PyAnnotation CreateObject(SerializerContext ctx) {
                var node = new PyAnnotation(
                    (PyPunctuator)ctx.Read(), (PyExpr)ctx.Read(), 0);
                return node;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAnnotation> {
            #region members

            /// <summary>
            /// Holds either the Expr value or an attached child builder for it.
            /// </summary>
            Member<PyExpr> expr;
            #endregion
            #region constructor

            /// <summary>
            /// When built from an existing node, Expr starts as that node's Expr.
            /// </summary>
            public Builder(PyAnnotation origin = null) : base(origin) { if (((object)origin) != null) { this.expr.Value = origin.Expr; } }
            #endregion
            #region builder implementation
            public override int TypeId { get { return PyConstants.Annotation; } }
            #endregion
            #region Children
            /// <summary>
            /// Gets or sets the <see cref="PyAnnotation.Expr"/> property for this builder.
            /// </summary>
            public PyExpr Expr {
                get { return this.expr.Value; }
                set {
                    // Null is rejected, so once Expr is set it can be replaced but not cleared.
                    this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }
            /// <summary>
            /// Retrieves or sets a builder for the <see cref="PyAnnotation.Expr"/> property.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr); }
public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr { expr.SetBuilder(builder, this); }
            /// <summary>
            /// The proxy is bound to the expr field itself through a ref-returning lambda, so edits
            /// through it change this builder's member.
            /// </summary>
            public MemberProxy<PyExpr> GetExprSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<PyAnnotation.Builder, PyExpr>(this, f => ref f.expr);
            #endregion
            /// <summary>
            /// Retrieves an instance of <see cref="PyAnnotation"/> with the supplied values.
            /// </summary>
            protected override PyAnnotation BuildImpl() {
                // With an origin, the result is a copy that keeps the origin's Colon and passes
                // CopyTrackerToken for copy tracking.
                if (Origin != null) return Origin.Copy(this.expr.GetValue(), CopyTrackerToken);
                // Without an origin, PyEmit creates the node from the Expr value and the builder's
                // Comments; an ArgumentNullException from that call is rethrown as the exception
                // from GetMissingMemberException.
                try { return PyEmit.Instance.Annotation(this.expr.GetValue(), Comments); } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        #endregion
    }

    #endregion

}
