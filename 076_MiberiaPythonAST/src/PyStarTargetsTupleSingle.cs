/*
 * Defines an immutable syntax-tree node that holds a star target followed by a comma, together
 * with the code that creates, copies, serializes and builds it. Instances come from validating
 * internal constructors, which reject null children before a protected constructor stores them.
 * Error constructors produce placeholder nodes with no children. Generic tree code sees the two
 * children as slots 0 and 1, and the serializer writes and reads them back in that same order.
 * Replace and Copy rebuild the node through PyEmit, and the nested Builder keeps a mutable
 * StarTarget member and turns it into a node in BuildImpl, reusing an origin node when it was
 * seeded from one.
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
    /// <summary>Represents AST node <c>StarTargetsTupleSingle</c> of grammar element <c>star_targets_tuple_seq</c>.<para>This class is immutable and instances are structurally shared.</para></summary>
    public class PyStarTargetsTupleSingle : PyStarTargetsTupleSeq
    {
        /// <summary>Provides read-only access to slot <c>StarTarget</c> (capturing node with name <c>star_target</c>).</summary>
        public readonly PyStarTarget StarTarget;
        /// <summary>Provides read-only access to slot <c>Comma</c> (capturing node with name <c>COMMA</c>).</summary>
        public readonly PyComma Comma;

        public const string NodeName = "StarTargetsTupleSingle";

        /// <summary>Use this constructor to create new instances.</summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSingle(PyStarTarget starTarget, PyComma comma)
            : this(MemberValidation(starTarget, comma) ? starTarget : null, comma, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarTarget starTarget, PyComma comma) {
            string argName = starTarget == null ? "StarTarget"
             : comma == null ? "Comma"
             : null;
            if (argName != null) throw new System.ArgumentNullException(argName, "PyStarTargetsTupleSingle must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(PyStarTarget starTarget, PyComma comma, int __filler) : base(0) {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        /// <summary>Use this constructor to create new instances.</summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSingle(PyStarTarget starTarget, PyComma comma, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(starTarget, comma) ? starTarget : null, comma)
        {}

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(ref LocationInfo locationInfo, PyStarTarget starTarget, PyComma comma) : base(ref locationInfo, false) {
            this.StarTarget = starTarget;
            this.Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }


        #region Visitable

        #endregion

        #region Slots

        /// <summary>
        /// Builds an error placeholder from raw atoms; NodeFactory calls it for text-based errors,
        /// and no child field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsTupleSingle(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Location-based error placeholder that passes isError true; NodeFactory uses it, and both
        /// children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetsTupleSingle(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSingle(PlainAtom node): base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarTargetsTupleSingle; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) return slot.Fill(StarTarget);
            if (index == 1) return slot.Fill(Comma);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarTargetsTupleSingle, Builder> {
            protected override PyStarTargetsTupleSingle CreateErrorNode(ref LocationInfo location) { return new PyStarTargetsTupleSingle(ref location); }
            protected override PyStarTargetsTupleSingle CreateErrorNode(Sequence<PlainAtom> text) { return new PyStarTargetsTupleSingle(text); }
            public override Builder CreateBuilder(PyStarTargetsTupleSingle node) { return new Builder(node); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyStarTargetsTupleSingle, Builder> Factory {
            get {
                return
                    factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        #region my Copy

        [ExcludeFromCodeCoverage]
        public PyStarTargetsTupleSingle Copy(PyStarTarget starTarget = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateStarTargetsTupleSingle (starTarget ?? this.StarTarget, this.Comma);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Returned as Key by the nested Serializer to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637823290189533615;

        /// <summary>
        /// Class that handles the serialization for the node
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarTargetsTupleSingle>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyStarTargetsTupleSingle node, SerializerContext ctx)
            {
                ctx.Write<PyStarTarget>(node.StarTarget);
                ctx.Write<PyComma>(node.Comma);
            }

            protected override PyStarTargetsTupleSingle CreateObject(SerializerContext ctx)
            {
                // Reads must follow the write order above. Arguments are evaluated left to right,
                // so the first Read yields StarTarget and the second Comma. The filler constructor
                // applies no null check and sets no location.
                var instance = new PyStarTargetsTupleSingle((PyStarTarget)ctx.Read(), (PyComma)ctx.Read(), 0);

                return instance;
            }
        }
        #endregion

        #region Replacing
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            PyEmit.Instance.CreateStarTargetsTupleSingle(
                ctx.Apply<PyStarTarget>(this.StarTarget),
                ctx.Apply<PyComma>(this.Comma));
        #endregion

        #region Builder

        /// <summary>Represents the builder for nonterminal node <see cref="PyStarTargetsTupleSingle"/> (AST node <c>StarTargetsTupleSingle</c>).</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyStarTargetsTupleSingle>
        {
            /// <summary>
            /// Member is a value type held in place. Both the constructor's direct Value assignment
            /// and the ref-returning accessor below work on this field itself, not on a copy.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<PyStarTarget> starTarget;
            /// <summary>
            /// Seeding from an origin copies its StarTarget into the member, so reading StarTarget
            /// before any change returns the origin's child.
            /// </summary>
            public Builder(PyStarTargetsTupleSingle origin = null) : base(origin) {
                if (origin != null)
                {
                    this.starTarget.Value = origin.StarTarget;
                }
            }
            public override int TypeId { get { return PyConstants.StarTargetsTupleSingle; } }

            /// <summary>Slot <c>StarTarget</c> returns <see cref="PyStarTarget"/>, this property will be present if the bound node is unfinished (<c>null</c> otherwise).</summary>
            public PyStarTarget StarTarget { get { return this.starTarget.Value; } set { this.starTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "StarTarget value can't be null."), this); }
            }
            /// <summary>Returns the builder for slot <c>StarTarget</c>, the builder is created if it does not exist.</summary>
            public TBuilder GetStarTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyStarTarget where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Passes the member by reference so that the base builder can store a created
                // child builder in this slot.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarTarget, TNode, TBuilder>(factory, ref this.starTarget);
            }
            /// <summary>Sets the <see cref="PyStarTarget" /> builder for slot <c>StarTarget</c>.</summary>
            public void SetStarTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyStarTarget {
                // Casts to the PyStarTarget-typed builder interface that the member stores, and
                // passes this builder along, attaching a builder rather than a finished node.
                this.starTarget.SetBuilder((Zenletia.Common.AST.IAstBuilder<PyStarTarget>)builder, this);
            }
            /// <summary>Returns the member proxy for slot <c>StarTarget</c></summary>
            public MemberProxy<PyStarTarget> GetStarTargetSlot() {
                // The lambda returns a reference to the field, so the proxy reads and writes the
                // builder's own member instead of a copied value.
                return CreateMemberProxy(this, new MemberAccessor<PyStarTarget, Builder>(builder => ref builder.starTarget));
            }
            protected override PyStarTargetsTupleSingle BuildImpl() {
                // With an origin, building goes through Copy, so the origin's Comma is kept and
                // only StarTarget may differ.
                if (base.Origin != null) return base.Origin.Copy(this.starTarget.GetValue(), CopyTrackerToken);
                // Without an origin, a missing required member surfaces from PyEmit as
                // ArgumentNullException. It is rethrown as the exception that
                // GetMissingMemberException builds from it.
                try {
                    return PyEmit.Instance.StarTargetsTupleSingle(
                        this.starTarget.GetValue(),
                        Comments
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
