/*
 * Represents a syntax node with exactly two children, a PyTPrimary and a PyBracedSlices, and
 * supplies construction, copying, child replacement, serialization and incremental building for
 * it. The validating internal constructors reject null children. The error constructors leave both
 * children null, and a serializer-only constructor skips the check. Children are exposed by
 * position through GetSlot, with SlotCount fixed at two. The nested Builder collects the two
 * members, then BuildImpl either copies from an origin node or emits a fresh node through PyEmit,
 * turning a missing member into a builder-specific exception.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    [ExcludeFromCodeCoverage]
    public class PyTPrimaryBracedSlices : PyCompound
    {
        /// <summary>
        /// Child at slot index 0; it is null only for nodes made through the error or text
        /// constructors.
        /// </summary>
        public readonly PyTPrimary TPrimary;
        public readonly PyBracedSlices BracedSlices;

        public const string NodeName = "TPrimaryBracedSlices";
        /// <summary>
        /// MemberValidation runs inside the constructor chain so that a null child is rejected
        /// before the base constructor executes. It returns true on success, so the ternary just
        /// passes tPrimary through.
        /// </summary>
        internal PyTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices)
            : this(MemberValidation(tPrimary,bracedSlices) ? tPrimary : null, bracedSlices, 0) {}

        /// <summary>
        /// TPrimary is checked first, so when both arguments are null the exception names TPrimary.
        /// It never returns false, because any null throws.
        /// </summary>
        private static bool MemberValidation(PyTPrimary tPrimary, PyBracedSlices bracedSlices)
        {
            string memberName = tPrimary == null ? "TPrimary" :
                                bracedSlices == null ? "BracedSlices" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "PyTPrimaryBracedSlices must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only makes this overload distinct from the validating one. It does no
        /// null check, which lets the serializer rebuild a node directly from the children it
        /// reads.
        /// </summary>
        protected PyTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices, int __filler)
            : base( 0)
        {
            TPrimary = tPrimary;
            BracedSlices = bracedSlices;
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor, but the node also records
        /// its source location and is marked as not being an error.
        /// </summary>
        internal PyTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tPrimary,bracedSlices) ? tPrimary : null, bracedSlices) {}
        
        protected PyTPrimaryBracedSlices(ref LocationInfo locationInfo, PyTPrimary tPrimary, PyBracedSlices bracedSlices)
            : base(ref locationInfo, isError: false)
        {
            TPrimary = tPrimary;
            BracedSlices = bracedSlices;
        }

        /// <summary>
        /// Leaves both children unassigned whatever value isError has.
        /// </summary>
        protected PyTPrimaryBracedSlices(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal PyTPrimaryBracedSlices(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node for a location: the children stay null, so reading TPrimary or BracedSlices
        /// on such a node gives null.
        /// </summary>
        protected internal PyTPrimaryBracedSlices(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        protected PyTPrimaryBracedSlices(PlainAtom node)
            : base(node)
        { }

        protected override int AstType
        {
            get { return PyConstants.TPrimaryBracedSlices; }
        }

        /// <summary>
        /// Index 0 maps to TPrimary and index 1 to BracedSlices, and any other index throws, so
        /// this method must stay in step with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)  return slot.Fill(TPrimary);
            if (index == 1)  return slot.Fill(BracedSlices);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get { return 2; }
        }

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first read and cached in the static field, and later reads
        /// return the same NodeFactory.
        /// </summary>
        public static Factory<PyTPrimaryBracedSlices, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps this node's current child, so Copy(bracedSlices: b) replaces only
        /// the slices, and no child can be cleared through this method. The new node comes from
        /// PyEmit and is then linked to this one through TrackCopy.
        /// </summary>
        public PyTPrimaryBracedSlices Copy(PyTPrimary tPrimary = null, PyBracedSlices bracedSlices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTPrimaryBracedSlices(tPrimary ?? this.TPrimary, bracedSlices ?? this.BracedSlices);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the replacer context, and a new node is emitted from the
        /// results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateTPrimaryBracedSlices(ctx.Apply<PyTPrimary>(this.TPrimary), ctx.Apply<PyBracedSlices>(this.BracedSlices));

        private class NodeFactory : Factory<PyTPrimaryBracedSlices, Builder>
        {
            /// <summary>
            /// Both error factories delegate to the constructors that leave the children null.
            /// </summary>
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
        internal class Serializer
            : Compound.CompoundSerializer<PyTPrimaryBracedSlices>
        {
            public override long Key { get { return PyTPrimaryBracedSlices.uniqueKey; } }

            /// <summary>
            /// Writes TPrimary and then BracedSlices. CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PyTPrimaryBracedSlices node, SerializerContext ctx)
            {
                ctx.Write(node.TPrimary);
                ctx.Write(node.BracedSlices);
            }

            protected override PyTPrimaryBracedSlices CreateObject(SerializerContext ctx)
            {
                // Uses the __filler constructor, so children read from the stream are not
                // null-checked.
                var node = new PyTPrimaryBracedSlices(
                    tPrimary: ctx.Read<PyTPrimary>(),
                    bracedSlices: ctx.Read<PyBracedSlices>(),
                    __filler: 0);
                return node;
            }
        }
        private const long uniqueKey = 637818994579691048L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPrimaryBracedSlices>
        {
            /// <summary>
            /// With an origin, the builder starts from that node's two children; without one, both
            /// members start unset.
            /// </summary>
            public Builder(PyTPrimaryBracedSlices origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.tPrimary.Value = origin.TPrimary;
                    this.bracedSlices.Value = origin.BracedSlices;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.TPrimaryBracedSlices; }
            }

            public PyTPrimary TPrimary
            {
                get { return this.tPrimary.Value; }
                // Rejects null at once, and stores the value with this builder as its owner.
                set
                {
                    this.tPrimary.SetValue(
                        value ?? throw new ArgumentNullException(paramName: "value", message: "TPrimary value can't be null."),
                        owner: this
                    );
                }
            }

            /// <summary>
            /// Returns a child builder for TPrimary from the given factory. The member is passed by
            /// ref so that GetBuilder can update this builder's own field.
            /// </summary>
            public TBuilder GetTPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTPrimary
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.tPrimary);

            /// <summary>
            /// Shortcut that uses the default PyTPrimary factory.
            /// </summary>
            public PyTPrimary.Builder GetTPrimaryBuilder()
                => this.GetTPrimaryBuilder(PyTPrimary.Factory);

            /// <summary>
            /// Stores a child builder in place of a finished TPrimary value.
            /// </summary>
            public void SetTPrimaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimary
                => this.tPrimary.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda gives the proxy access to this builder's tPrimary field
            /// itself rather than to a snapshot of it.
            /// </summary>
            public MemberProxy<PyTPrimary> GetTPrimarySlot()
                => BaseBuilder.CreateMemberProxy(this, builder => ref builder.tPrimary );
            
            public PyBracedSlices BracedSlices
            {
                get { return this.bracedSlices.Value; }
                set
                {
                    this.bracedSlices.SetValue(
                        value ?? throw new ArgumentNullException(paramName: "value", message: "BracedSlices value can't be null."),
                        owner: this
                    );
                }
            }

            /// <summary>
            /// Follows the same pattern as GetTPrimaryBuilder, applied to the braced-slices member.
            /// </summary>
            public TBuilder GetBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBracedSlices
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.bracedSlices);

            public void SetBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBracedSlices
                => this.bracedSlices.SetBuilder(builder, this);

            public MemberProxy<PyBracedSlices> GetBracedSlicesSlot()
                => BaseBuilder.CreateMemberProxy(this, builder => ref builder.bracedSlices );
            

            /// <summary>
            /// With an origin, the result comes from Origin.Copy, where any null member value falls
            /// back to the origin's child and the copy is tracked with CopyTrackerToken. Otherwise
            /// PyEmit builds a new node, and an ArgumentNullException from a missing member is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override PyTPrimaryBracedSlices BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.tPrimary.GetValue(),this.bracedSlices.GetValue(),this.CopyTrackerToken); 
                try
                {
                    return PyEmit.Instance.TPrimaryBracedSlices(
                                    this.tPrimary.GetValue(),
                                    this.bracedSlices.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
            /// <summary>
            /// Backing members for the two children; each holds either a value or a child builder.
            /// </summary>
            private Member<PyTPrimary> tPrimary;
            private Member<PyBracedSlices> bracedSlices;
        }
    }
}
