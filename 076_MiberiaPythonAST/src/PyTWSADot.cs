/*
 * Defines an immutable syntax-tree node that wraps exactly one PyTPrimaryDotName child. Validating
 * internal constructors reject a null child before a protected constructor stores it, and error
 * constructors make placeholders without one. Generic tree code reaches the child as slot 0, the
 * serializer writes and reads that one child, and Replace and Copy rebuild the node through
 * PyEmit. The nested Builder holds the child in a mutable member and emits the node in BuildImpl.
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
    /// <summary>Represents alternative <c>TWSADot</c> of parse rule <c>t_primary</c>.<para>This class is immutable and instances are structurally shared.</para></summary>
    public class PyTWSADot : PyTargetWithStarAtom
    {
        /// <summary>Provides read-only access to slot <c>TPrimaryDotName</c> (capturing node with name <c>t_primary_dot_name</c>).</summary>
        public readonly PyTPrimaryDotName TPrimaryDotName;

        public const string NodeName = "TWSADot";

        /// <summary>Use this constructor to create new instances.</summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSADot(PyTPrimaryDotName tPrimaryDotName)
            : this(MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTPrimaryDotName tPrimaryDotName) {
            string argName = tPrimaryDotName == null ? "TPrimaryDotName"
             : null;
            if (argName != null) throw new System.ArgumentNullException(argName, "PyTWSADot must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyTWSADot(PyTPrimaryDotName tPrimaryDotName, int __filler) : base(0) {
            this.TPrimaryDotName = tPrimaryDotName;
        }

        /// <summary>Use this constructor to create new instances.</summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSADot(PyTPrimaryDotName tPrimaryDotName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null)
        {}

        [ExcludeFromCodeCoverage]
        protected PyTWSADot(ref LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName) : base(ref locationInfo, false) {
            this.TPrimaryDotName = tPrimaryDotName;
        }

        [ExcludeFromCodeCoverage]
        protected PyTWSADot(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }


        #region Visitable

        #endregion

        #region Slots

        /// <summary>
        /// NodeFactory uses this for text-based error placeholders; TPrimaryDotName stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTWSADot(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Location-based error placeholder with isError true; the child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTWSADot(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTWSADot(PlainAtom node): base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.TWSADot; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return slot.Fill(TPrimaryDotName);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTWSADot, Builder> {
            protected override PyTWSADot CreateErrorNode(ref LocationInfo location) { return new PyTWSADot(ref location); }
            protected override PyTWSADot CreateErrorNode(Sequence<PlainAtom> text) { return new PyTWSADot(text); }
            public override Builder CreateBuilder(PyTWSADot node) { return new Builder(node); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyTWSADot, Builder> Factory {
            get {
                return
                    factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        #region my Copy

        [ExcludeFromCodeCoverage]
        public PyTWSADot Copy(PyTPrimary tPrimary = null, PyDotName dotName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTWSADot (this.TPrimaryDotName.Copy(tPrimary, dotName, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Returned as Key by the nested Serializer to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637822474474470705;

        /// <summary>
        /// Class that handles the serialization for the node
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTWSADot>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyTWSADot node, SerializerContext ctx)
            {
                ctx.Write<PyTPrimaryDotName>(node.TPrimaryDotName);
            }

            protected override PyTWSADot CreateObject(SerializerContext ctx)
            {
                // Restores the node through the filler constructor, with no null check and no
                // location.
                var instance = new PyTWSADot((PyTPrimaryDotName)ctx.Read(), 0);

                return instance;
            }
        }
        #endregion

        #region Replacing
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateTWSADot(
                ctx.Apply<PyTPrimaryDotName>(this.TPrimaryDotName));
        #endregion

        #region Builder

        /// <summary>Represents the builder for nonterminal node <see cref="PyTWSADot"/> (AST node <c>TWSADot</c>).</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyTWSADot>
        {
            /// <summary>
            /// Member is a value type held in place, which the constructor's direct Value
            /// assignment and the ref accessor below rely on.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyTPrimaryDotName> tPrimaryDotName;
            public Builder(PyTWSADot origin = null) : base(origin) {
                // Seeding from an origin makes its child the member's initial value.
                if (origin != null)
                {
                    this.tPrimaryDotName.Value = origin.TPrimaryDotName;
                }
            }
            public override int TypeId { get { return PyConstants.TWSADot; } }

            /// <summary>Slot <c>TPrimaryDotName</c> returns <see cref="PyTPrimaryDotName"/>, this property will be present if the bound node is unfinished (<c>null</c> otherwise).</summary>
            public PyTPrimaryDotName TPrimaryDotName { get { return this.tPrimaryDotName.Value; } set { this.tPrimaryDotName.SetValue(value ?? throw new System.ArgumentNullException("value", "TPrimaryDotName value can't be null."), this); }
            }
            /// <summary>Returns the builder for slot <c>TPrimaryDotName</c>, the builder is created if it does not exist.</summary>
            public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyTPrimaryDotName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Passes the member by reference so a created child builder is stored in this
                // slot.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyTPrimaryDotName, TNode, TBuilder>(factory, ref this.tPrimaryDotName);
            }
            /// <summary>Returns the builder for slot <c>TPrimaryDotName</c>, the builder is created if it does not exist.</summary>
            public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder() {
                // Convenience overload that supplies PyTPrimaryDotName.Factory as the builder
                // factory.
                return GetTPrimaryDotNameBuilder(PyTPrimaryDotName.Factory);
            }
            /// <summary>Sets the <see cref="PyTPrimaryDotName" /> builder for slot <c>TPrimaryDotName</c>.</summary>
            public void SetTPrimaryDotNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyTPrimaryDotName {
                // Casts to the PyTPrimaryDotName-typed builder interface that the member stores,
                // and passes this builder along.
                this.tPrimaryDotName.SetBuilder((Zenletia.Common.AST.IAstBuilder<PyTPrimaryDotName>)builder, this);
            }
            /// <summary>Returns the member proxy for slot <c>TPrimaryDotName</c></summary>
            public MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot() {
                // The ref-returning lambda makes the proxy act on the builder's own field, not on
                // a copy.
                return CreateMemberProxy(this, new MemberAccessor<PyTPrimaryDotName, Builder>(builder => ref builder.tPrimaryDotName));
            }
            protected override PyTWSADot BuildImpl() {
                // The node is always emitted fresh from the member value, even for a seeded
                // builder. A missing child's ArgumentNullException is rethrown as the exception
                // that GetMissingMemberException creates.
                try {
                    return PyEmit.Instance.TWSADot(
                        this.tPrimaryDotName.GetValue()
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
