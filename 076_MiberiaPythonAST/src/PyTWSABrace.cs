/*
 * Defines an immutable syntax-tree node that wraps exactly one PyTPrimaryBracedSlices child.
 * Internal constructors reject a null child before a protected constructor stores it, and error
 * constructors create placeholders without a child. Generic tree code sees the child as slot 0,
 * and the serializer writes and reads that single child. Replace and Copy rebuild the node through
 * PyEmit. The nested Builder keeps the child in a mutable member, can create a nested builder for
 * it, and emits the node in BuildImpl.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    /// <summary>Represents alternative <c>TWSABrace</c> of parse rule <c>t_primary</c>.<para>This class is immutable and instances are structurally shared.</para></summary>
    public class PyTWSABrace : PyTargetWithStarAtom
    {
        /// <summary>Provides read-only access to slot <c>TPrimaryBracedSlices</c> (capturing node with name <c>t_primary_braced_slices</c>).</summary>
        public readonly PyTPrimaryBracedSlices TPrimaryBracedSlices;

        public const string NodeName = "TWSABrace";

        /// <summary>Use this constructor to create new instances.</summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSABrace(PyTPrimaryBracedSlices tPrimaryBracedSlices)
            : this(MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : null, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTPrimaryBracedSlices tPrimaryBracedSlices) {
            string argName = tPrimaryBracedSlices == null ? "TPrimaryBracedSlices"
             : null;
            if (argName != null) throw new System.ArgumentNullException(argName, "PyTWSABrace must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, int __filler) : base(0) {
            this.TPrimaryBracedSlices = tPrimaryBracedSlices;
        }

        /// <summary>Use this constructor to create new instances.</summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSABrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : null)
        {}

        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(ref LocationInfo locationInfo, PyTPrimaryBracedSlices tPrimaryBracedSlices) : base(ref locationInfo, false) {
            this.TPrimaryBracedSlices = tPrimaryBracedSlices;
        }

        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }


        #region Visitable

        #endregion

        #region Slots

        /// <summary>
        /// NodeFactory uses this for text-based error placeholders; TPrimaryBracedSlices stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTWSABrace(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Location-based error placeholder with isError true; the child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTWSABrace(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(PlainAtom node): base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.TWSABrace; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return slot.Fill(TPrimaryBracedSlices);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTWSABrace, Builder> {
            protected override PyTWSABrace CreateErrorNode(ref LocationInfo location) { return new PyTWSABrace(ref location); }
            protected override PyTWSABrace CreateErrorNode(Sequence<PlainAtom> text) { return new PyTWSABrace(text); }
            public override Builder CreateBuilder(PyTWSABrace node) { return new Builder(node); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyTWSABrace, Builder> Factory {
            get {
                return
                    factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        #region my Copy

        [ExcludeFromCodeCoverage]
        public PyTWSABrace Copy(PyTPrimary tPrimary = null, PyBracedSlices bracedSlices = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTWSABrace (this.TPrimaryBracedSlices.Copy(tPrimary, bracedSlices, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Returned as Key by the nested Serializer to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637822474474460749;

        /// <summary>
        /// Class that handles the serialization for the node
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTWSABrace>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyTWSABrace node, SerializerContext ctx)
            {
                ctx.Write<PyTPrimaryBracedSlices>(node.TPrimaryBracedSlices);
            }

            protected override PyTWSABrace CreateObject(SerializerContext ctx)
            {
                // Restores the node through the filler constructor, so reading applies no null
                // check and sets no location.
                var instance = new PyTWSABrace((PyTPrimaryBracedSlices)ctx.Read(), 0);

                return instance;
            }
        }
        #endregion

        #region Replacing
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateTWSABrace(
                ctx.Apply<PyTPrimaryBracedSlices>(this.TPrimaryBracedSlices));
        #endregion

        #region Builder

        /// <summary>Represents the builder for nonterminal node <see cref="PyTWSABrace"/> (AST node <c>TWSABrace</c>).</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyTWSABrace>
        {
            /// <summary>
            /// Member is a value type accessed in place; both the constructor's direct Value
            /// assignment and the ref accessor below depend on that.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyTPrimaryBracedSlices> tPrimaryBracedSlices;
            public Builder(PyTWSABrace origin = null) : base(origin) {
                // Seeding from an origin makes the origin's child the member's initial value.
                if (origin != null)
                {
                    this.tPrimaryBracedSlices.Value = origin.TPrimaryBracedSlices;
                }
            }
            public override int TypeId { get { return PyConstants.TWSABrace; } }

            /// <summary>Slot <c>TPrimaryBracedSlices</c> returns <see cref="PyTPrimaryBracedSlices"/>, this property will be present if the bound node is unfinished (<c>null</c> otherwise).</summary>
            public PyTPrimaryBracedSlices TPrimaryBracedSlices { get { return this.tPrimaryBracedSlices.Value; } set { this.tPrimaryBracedSlices.SetValue(value ?? throw new System.ArgumentNullException("value", "TPrimaryBracedSlices value can't be null."), this); }
            }
            /// <summary>Returns the builder for slot <c>TPrimaryBracedSlices</c>, the builder is created if it does not exist.</summary>
            public TBuilder GetTPrimaryBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyTPrimaryBracedSlices where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Passes the member by reference so the base builder can store a created child
                // builder in this slot.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyTPrimaryBracedSlices, TNode, TBuilder>(factory, ref this.tPrimaryBracedSlices);
            }
            /// <summary>Returns the builder for slot <c>TPrimaryBracedSlices</c>, the builder is created if it does not exist.</summary>
            public PyTPrimaryBracedSlices.Builder GetTPrimaryBracedSlicesBuilder() {
                // Convenience overload that supplies PyTPrimaryBracedSlices.Factory as the builder
                // factory.
                return GetTPrimaryBracedSlicesBuilder(PyTPrimaryBracedSlices.Factory);
            }
            /// <summary>Sets the <see cref="PyTPrimaryBracedSlices" /> builder for slot <c>TPrimaryBracedSlices</c>.</summary>
            public void SetTPrimaryBracedSlicesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyTPrimaryBracedSlices {
                // Casts to the PyTPrimaryBracedSlices-typed builder interface that the member
                // stores, and passes this builder along.
                this.tPrimaryBracedSlices.SetBuilder((Zenletia.Common.AST.IAstBuilder<PyTPrimaryBracedSlices>)builder, this);
            }
            /// <summary>Returns the member proxy for slot <c>TPrimaryBracedSlices</c></summary>
            public MemberProxy<PyTPrimaryBracedSlices> GetTPrimaryBracedSlicesSlot() {
                // The ref-returning lambda lets the proxy work on the builder's own field rather
                // than on a copy.
                return CreateMemberProxy(this, new MemberAccessor<PyTPrimaryBracedSlices, Builder>(builder => ref builder.tPrimaryBracedSlices));
            }
            protected override PyTWSABrace BuildImpl() {
                // There is no origin shortcut here: the node is always emitted fresh from the
                // member value. A missing child appears as ArgumentNullException and is rethrown
                // as the exception that GetMissingMemberException creates.
                try {
                    return PyEmit.Instance.TWSABrace(
                        this.tPrimaryBracedSlices.GetValue()
                    );
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
