/*
 * Defines the abstract base that PyTWSABrace, PyTWSADot and PyTWSAStar derive from, along with
 * PyTWSABrace, the variant that holds one PyTPrimaryBracedSlices child. The base adds only a node
 * name and constructors that pass straight through to PyCompound, so all behaviour lives in the
 * variants. PyTWSABrace follows the same pattern as its siblings: internal constructors null-check
 * the child, protected ones store it, and PyEmit.Instance creates nodes for Copy, Replace and the
 * Builder. The serializer writes and reads the single child in matching order.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

 
namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Holds no state of its own; each constructor forwards its arguments to PyCompound unchanged.
    /// </summary>
    public abstract class PyTargetWithStarAtom : PyCompound
    {
        public const string NodeName = "TargetWithStarAtom";
        /// <summary>
        /// Reached when a variant's normal-node constructor calls base(0) after or while storing
        /// its child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(int __filler) : base(0)
        {
        }
        //Error constructor
        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /* Constructor for error nodes*/
        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(Sequence<PlainAtom> text) : base(text) { }
        /* Error node with just location information.*/
        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// Wraps a plain atom, passing it straight to PyCompound.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(PlainAtom node) : base(node) { }
    }
    public class PyTWSABrace : PyTargetWithStarAtom
    {
        /// <summary>
        /// Assigned only by the non-error constructors; nodes built by the error constructors leave
        /// it unset.
        /// </summary>
        public readonly PyTPrimaryBracedSlices TPrimaryBracedSlices;
        public override string GetName()
        {
            return TPrimaryBracedSlices.GetName();
        }
        public const string NodeName = "TWSABrace";
        /// <summary>
        /// MemberValidation runs in the initializer argument, so a null child throws
        /// ArgumentNullException before any base constructor runs; the 0 routes to the storing
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSABrace(PyTPrimaryBracedSlices tPrimaryBracedSlices) : this((MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : null), 0)
        {
        }
        /// <summary>
        /// Returns true or throws and never returns false, so the conditional in its callers always
        /// yields the child itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTPrimaryBracedSlices tPrimaryBracedSlices)
        {
            string? missing = tPrimaryBracedSlices == null ? "TPrimaryBracedSlices" : null;
            if (missing != null)
                throw new System.ArgumentNullException(missing, "PyTWSABrace must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only distinguishes this overload; the serializer's CreateObject uses
        /// it, so rebuilt nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, int __filler) : base(0)
        {
            this.TPrimaryBracedSlices = tPrimaryBracedSlices;
        }
        /// <summary>
        /// Validates like the constructor above but also keeps the source location, passing isError
        /// false so the result is a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSABrace(PyTPrimaryBracedSlices tPrimaryBracedSlices, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(tPrimaryBracedSlices) ? tPrimaryBracedSlices : null))
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(ref LocationInfo locationInfo, PyTPrimaryBracedSlices tPrimaryBracedSlices) : base(ref locationInfo, false)
        {
            this.TPrimaryBracedSlices = tPrimaryBracedSlices;
        }
        //Error constructor
        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /* Constructor for error nodes*/
        [ExcludeFromCodeCoverage]
        protected internal PyTWSABrace(Sequence<PlainAtom> text) : base(text) { }
        /* Error node with just location information.*/
        [ExcludeFromCodeCoverage]
        protected internal PyTWSABrace(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyTWSABrace(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TWSABrace;
        /// <summary>
        /// GetSlot(0) fills the slot with TPrimaryBracedSlices; GetSlot(1) or any other index
        /// throws ArgumentException, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(TPrimaryBracedSlices);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data; it must differ
        /// from the keys used by PyTWSADot and PyTWSAStar.
        /// </summary>
        private const long uniqueKey = 638309936253160600L;

        private static Factory302 factory;
        /// <summary>
        /// Created on first access and cached in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTWSABrace, PyTWSABrace.Builder> Factory => factory ?? (factory = new Factory302());
        [ExcludeFromCodeCoverage]
        private class Factory302 : Factory<PyTWSABrace, PyTWSABrace.Builder>
        {
            protected override PyTWSABrace CreateErrorNode(ref LocationInfo location) { return new PyTWSABrace(ref location); }
            protected override PyTWSABrace CreateErrorNode(Sequence<PlainAtom> text) { return new PyTWSABrace(text); }

            public override Builder CreateBuilder(PyTWSABrace node) { return new Builder(node); }
        }
        /// <summary>
        /// Builds the new child through TPrimaryBracedSlices.Copy with the tPrimary and
        /// bracedSlices overrides and the token, then registers the copy with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTWSABrace Copy(PyTPrimary tPrimary = null, PyBracedSlices bracedSlices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyTWSABrace copy = PyEmit.Instance.CreateTWSABrace(TPrimaryBracedSlices.Copy(tPrimary, bracedSlices, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Runs the replacer context over the child and wraps its result in a new node from PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTWSABrace(ctx.Apply(TPrimaryBracedSlices));
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTWSABrace>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTWSABrace node, SerializerContext ctx)
            {
                ctx.Write(node.TPrimaryBracedSlices);
            }
            /// <summary>
            /// Reads the child written by WriteChildren; the cast throws InvalidCastException if
            /// another node type is stored there.
            /// </summary>
            protected override PyTWSABrace CreateObject(SerializerContext ctx)
            {
                return new PyTWSABrace((PyTPrimaryBracedSlices)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTWSABrace>
        {
            private Member<PyTPrimaryBracedSlices> tPrimaryBracedSlices;
            /// <summary>
            /// An origin preloads the member with that node's child, so an unchanged builder
            /// rebuilds with it.
            /// </summary>
            public Builder(PyTWSABrace origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.tPrimaryBracedSlices.Value = origin.TPrimaryBracedSlices;
                }
            }
            public override int TypeId => PyConstants.TWSABrace;

            public PyTPrimaryBracedSlices TPrimaryBracedSlices
            {
                get => this.tPrimaryBracedSlices.Value;
                set
                {
                    // Null is rejected, so an unset member is the only way BuildImpl can find the
                    // child missing.
                    this.tPrimaryBracedSlices.SetValue(value ?? throw new System.ArgumentNullException("value", "TPrimaryBracedSlices value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a child builder from the given factory, bound to the tPrimaryBracedSlices
            /// member; the overload below supplies PyTPrimaryBracedSlices.Factory.
            /// </summary>
            public TBuilder GetTPrimaryBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTPrimaryBracedSlices where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref tPrimaryBracedSlices);
            public PyTPrimaryBracedSlices.Builder GetTPrimaryBracedSlicesBuilder() => GetTPrimaryBracedSlicesBuilder(PyTPrimaryBracedSlices.Factory);
            public void SetTPrimaryBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimaryBracedSlices => tPrimaryBracedSlices.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns the field by reference, so the proxy updates this
            /// builder's member in place.
            /// </summary>
            public MemberProxy<PyTPrimaryBracedSlices> GetTPrimaryBracedSlicesSlot() => CreateMemberProxy<Builder, PyTPrimaryBracedSlices>(this, static builder => ref builder.tPrimaryBracedSlices);
            /// <summary>
            /// Always emits a new node through PyEmit, even with an origin; an
            /// ArgumentNullException from a missing child is rewrapped by
            /// GetMissingMemberException.
            /// </summary>
            protected override PyTWSABrace BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.TWSABrace(tPrimaryBracedSlices.GetValue());
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
