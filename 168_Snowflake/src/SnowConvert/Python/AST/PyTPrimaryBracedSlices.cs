/*
 * Represents the Python grammar rule t_primary_braced_slices, a target primary followed by braced
 * slices, as an immutable node with two required children. The validating constructors reject a
 * null child, slot access and serialization both visit TPrimary before BracedSlices, and the
 * node's name joins the two child names. The nested builder keeps each child in a Member field
 * that can take either a finished node or a child builder, so a caller can edit a child through a
 * typed builder or a slot proxy. BuildImpl then either copies the origin node with the members'
 * current values or emits a new node through PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyTPrimaryBracedSlices : PyCompound
    {
        // Description:
        // t_primary_braced_slices: t_primary braced_slices
        // 
        
        public readonly PyTPrimary TPrimary;
        /// <summary>
        /// Required, like TPrimary; the validating constructors reject null for both children.
        /// </summary>
        public readonly PyBracedSlices BracedSlices;
        public const string NodeName = "TPrimaryBracedSlices";
        
        /// <summary>
        /// Validates both children, then chains to the filler overload; the conditional only ever
        /// yields tPrimary, because MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices): this(MemberValidation(tPrimary, bracedSlices)? tPrimary : null, bracedSlices, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTPrimary tPrimary, PyBracedSlices bracedSlices)
        {
            if (tPrimary == null)
                throw new ArgumentNullException("TPrimary", "PyTPrimaryBracedSlices must not contain null members.");
            // The checks run in member order, so when both children are null the exception names
            // TPrimary.
            if (bracedSlices == null)
                throw new ArgumentNullException("BracedSlices", "PyTPrimaryBracedSlices must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int only distinguishes this non-validating overload, which the serializer
        /// uses to rebuild a node from its stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices, int __filler) : base(0)
        {
            TPrimary = tPrimary;
            BracedSlices = bracedSlices;
        }
        
        /// <summary>
        /// Runs the same validation, but the node also records the source location passed by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(tPrimary, bracedSlices)? tPrimary : null, bracedSlices)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyTPrimaryBracedSlices(ref LocationInfo locationInfo, PyTPrimary tPrimary, PyBracedSlices bracedSlices) : base(ref locationInfo, false)
        {
            TPrimary = tPrimary;
            BracedSlices = bracedSlices;
        }
        
        [ExcludeFromCodeCoverage]
        protected PyTPrimaryBracedSlices(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
        
        [ExcludeFromCodeCoverage]
        protected internal PyTPrimaryBracedSlices(Sequence<PlainAtom> text): base(text) { }
        
        /// <summary>
        /// Creates an error node at a location with both children unset; Factory285.CreateErrorNode
        /// uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTPrimaryBracedSlices(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected PyTPrimaryBracedSlices(PlainAtom node): base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.TPrimaryBracedSlices;
            }
        }

        public override string GetName()
        {
            // The two child names are joined with no separator, TPrimary first.
            return TPrimary.GetName() + BracedSlices.GetName();
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Each slot holds a single child node, so the slot is filled directly from that
                // node.
                case 0:
                    return slot.Fill(this.TPrimary);
                case 1:
                    return slot.Fill(this.BracedSlices);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyTPrimaryBracedSlices, Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new Factory285()); }
        }
        private static Factory285 factory;
        /// <summary>
        /// Serializer.Key returns this value to identify the node type in serialized data.
        /// </summary>
        const long uniqueKey = 638309936253141930;
        [ExcludeFromCodeCoverage]
        private sealed class Factory285 : Factory<PyTPrimaryBracedSlices, Builder>
        {
            protected override PyTPrimaryBracedSlices CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPrimaryBracedSlices(ref location);
            }
            protected override PyTPrimaryBracedSlices CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPrimaryBracedSlices(text);
            }
            public override Builder CreateBuilder(PyTPrimaryBracedSlices node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<PyTPrimaryBracedSlices>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(PyTPrimaryBracedSlices node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: TPrimary first, then
                // BracedSlices.
                ctx.Write(node.TPrimary);
                ctx.Write(node.BracedSlices);
            }

            protected override PyTPrimaryBracedSlices CreateObject(SerializerContext ctx)
            {
                // The values are read back in write order and cast to the member types; the filler
                // constructor skips the null check.
                return new PyTPrimaryBracedSlices((PyTPrimary)ctx.Read(), (PyBracedSlices)ctx.Read(), 0);
            }
        }
        
        /// <summary>A block pattern for iterative transformations of original tree into the new one.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPrimaryBracedSlices>
        {
            private Member<PyTPrimary> tPrimary;
            private Member<PyBracedSlices> bracedSlices;
            
            public Builder(PyTPrimaryBracedSlices origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds both members from the origin, so a builder made from an existing node
                    // starts complete and BuildImpl can copy it.
                    tPrimary.Value = origin.TPrimary;
                    bracedSlices.Value = origin.BracedSlices;
                }
            }
        
            public override int TypeId
            {
                get { return PyConstants.TPrimaryBracedSlices; }
            }
            
            public PyTPrimary TPrimary
            {
                get { return tPrimary.Value; }
                // Null is rejected at assignment, so an unset member can only come from a builder
                // created without an origin.
                set { tPrimary.SetValue(value ?? throw new ArgumentNullException("value", "TPrimary value can't be null."), this);  }
            }
            public TBuilder GetTPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTPrimary
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a child builder of the requested type for the TPrimary member through the
                // given factory; the member is passed by reference, so the helper works on this
                // builder's own field.
                return ((IBaseBuilder)this).GetBuilder<PyTPrimary, TNode, TBuilder>(factory, ref tPrimary);
            }
            public PyTPrimary.Builder GetTPrimaryBuilder()
            {
                // A shortcut that uses the base PyTPrimary factory and builder types.
                return GetTPrimaryBuilder<PyTPrimary, PyTPrimary.Builder>(PyTPrimary.Factory);
            }
            public void SetTPrimaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimary
            {
                // Attaches a builder created elsewhere as the source of the TPrimary child.
                tPrimary.SetBuilder(builder, this);
            }
            public MemberProxy<PyTPrimary> GetTPrimarySlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's tPrimary
                // field directly.
                return CreateMemberProxy(this, (builder) => ref builder.tPrimary);
            }
            public PyBracedSlices BracedSlices
            {
                get { return bracedSlices.Value; }
                // The same null rule as TPrimary applies.
                set { bracedSlices.SetValue(value ?? throw new ArgumentNullException("value", "BracedSlices value can't be null."), this);  }
            }
            public TBuilder GetBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBracedSlices
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Works like GetTPrimaryBuilder, but targets the bracedSlices member.
                return ((IBaseBuilder)this).GetBuilder<PyBracedSlices, TNode, TBuilder>(factory, ref bracedSlices);
            }
            public void SetBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBracedSlices
            {
                bracedSlices.SetBuilder(builder, this);
            }
            public MemberProxy<PyBracedSlices> GetBracedSlicesSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.bracedSlices);
            }
            
            protected override PyTPrimaryBracedSlices BuildImpl()
            {
                // With an origin, Copy rebuilds the node from the members' current values and
                // passes the copy-tracker token.
                if (Origin != null)
                    return Origin.Copy(tPrimary.GetValue(), bracedSlices.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, both members must have been set; PyEmit's
                    // ArgumentNullException for a missing one is rethrown as the builder's
                    // missing-member exception.
                    return PyEmit.Instance.TPrimaryBracedSlices(tPrimary.GetValue(), bracedSlices.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        public PyTPrimaryBracedSlices Copy(PyTPrimary tPrimary = null, PyBracedSlices bracedSlices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the current children, so Copy can replace a child but never
            // clear one.
            var node = PyEmit.Instance.CreateTPrimaryBracedSlices(tPrimary ?? TPrimary, bracedSlices ?? BracedSlices);
            // Records the link between this node and its copy using the given token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children are passed through the replacer context in slot order, and a fresh
            // node is built from the results.
            return PyEmit.Instance.CreateTPrimaryBracedSlices(ctx.Apply(this.TPrimary), ctx.Apply(this.BracedSlices));
        }
    }
}
