/*
 * Represents a syntax-tree node that holds exactly one PyTPrimaryDotName child, and wraps it with
 * the usual node services: validated construction, indexed slot access, copying, replacement,
 * serialization and a mutable Builder. Callers inside the assembly create nodes through the
 * internal constructors. These null-check the child before a protected constructor stores it,
 * while the serializer and the error paths use protected constructors that skip that check. Copy,
 * Replace and Builder.BuildImpl all obtain new nodes from PyEmit.Instance rather than calling
 * constructors, and GetName forwards to the child.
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
    public class PyTWSADot : PyTargetWithStarAtom
    {
        /// <summary>
        /// Assigned only by the non-error constructors; the error-node constructors leave it unset.
        /// </summary>
        public readonly PyTPrimaryDotName TPrimaryDotName;
        public override string GetName()
        {
            return TPrimaryDotName.GetName();
        }
        public const string NodeName = "TWSADot";
        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null child
        /// throws ArgumentNullException before any base constructor runs; the trailing 0 selects
        /// the protected overload that only stores the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSADot(PyTPrimaryDotName tPrimaryDotName) : this((MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null), 0)
        {
        }
        /// <summary>
        /// Either returns true or throws, never false, so the conditional in both callers always
        /// passes the child through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTPrimaryDotName tPrimaryDotName)
        {
            string? missing = tPrimaryDotName == null ? "TPrimaryDotName" : null;
            if (missing != null)
                throw new System.ArgumentNullException(missing, "PyTWSADot must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter is ignored and only separates this overload from the validating one;
        /// the serializer calls it directly, so deserialized nodes bypass the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTWSADot(PyTPrimaryDotName tPrimaryDotName, int __filler) : base(0)
        {
            this.TPrimaryDotName = tPrimaryDotName;
        }
        /// <summary>
        /// Same validation as the constructor above, but the source location is kept and isError is
        /// passed as false, so this yields a normal node with a position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTWSADot(PyTPrimaryDotName tPrimaryDotName, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null))
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyTWSADot(ref LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName) : base(ref locationInfo, false)
        {
            this.TPrimaryDotName = tPrimaryDotName;
        }
        //Error constructor
        [ExcludeFromCodeCoverage]
        protected PyTWSADot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /* Constructor for error nodes*/
        [ExcludeFromCodeCoverage]
        protected internal PyTWSADot(Sequence<PlainAtom> text) : base(text) { }
        /* Error node with just location information.*/
        [ExcludeFromCodeCoverage]
        protected internal PyTWSADot(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyTWSADot(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TWSADot;
        /// <summary>
        /// Lets generic tree code reach the child by index: GetSlot(0) fills the slot with
        /// TPrimaryDotName, while GetSlot(1) or any other index throws ArgumentException, which
        /// must stay in step with SlotCount being 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(TPrimaryDotName);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data, so it must differ
        /// from the keys of the other node types, such as PyTWSAStar and PyTWSABrace.
        /// </summary>
        private const long uniqueKey = 638309936253161500L;

        private static Factory303 factory;
        /// <summary>
        /// Created on first access and cached in the static field; later reads return that
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTWSADot, PyTWSADot.Builder> Factory => factory ?? (factory = new Factory303());
        [ExcludeFromCodeCoverage]
        private class Factory303 : Factory<PyTWSADot, PyTWSADot.Builder>
        {
            protected override PyTWSADot CreateErrorNode(ref LocationInfo location) { return new PyTWSADot(ref location); }
            protected override PyTWSADot CreateErrorNode(Sequence<PlainAtom> text) { return new PyTWSADot(text); }

            public override Builder CreateBuilder(PyTWSADot node) { return new Builder(node); }
        }
        /// <summary>
        /// Builds the new child through TPrimaryDotName.Copy, handing it the tPrimary and dotName
        /// overrides and the token, then registers the result with TrackCopy under the same token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTWSADot Copy(PyTPrimary tPrimary = null, PyDotName dotName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyTWSADot copy = PyEmit.Instance.CreateTWSADot(TPrimaryDotName.Copy(tPrimary, dotName, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Runs the replacer context over the child and wraps whatever it returns in a new node
        /// from PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTWSADot(ctx.Apply(TPrimaryDotName));
        }
        /// <summary>
        /// The Export attribute makes this serializer discoverable as an ISerializerDelegate
        /// through MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTWSADot>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTWSADot node, SerializerContext ctx)
            {
                ctx.Write(node.TPrimaryDotName);
            }
            /// <summary>
            /// Reads the child in the same order WriteChildren wrote it; the cast throws
            /// InvalidCastException if a different node type sits there.
            /// </summary>
            protected override PyTWSADot CreateObject(SerializerContext ctx)
            {
                return new PyTWSADot((PyTPrimaryDotName)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTWSADot>
        {
            private Member<PyTPrimaryDotName> tPrimaryDotName;
            /// <summary>
            /// Starting from an existing node preloads the member with that node's child, so a
            /// builder left unchanged rebuilds with the same child.
            /// </summary>
            public Builder(PyTWSADot origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.tPrimaryDotName.Value = origin.TPrimaryDotName;
                }
            }
            public override int TypeId => PyConstants.TWSADot;

            public PyTPrimaryDotName TPrimaryDotName
            {
                get => this.tPrimaryDotName.Value;
                set
                {
                    // Null is rejected here, so BuildImpl can only meet a missing child when the
                    // member was never set.
                    this.tPrimaryDotName.SetValue(value ?? throw new System.ArgumentNullException("value", "TPrimaryDotName value can't be null."), this);
                }
            }
            /// <summary>
            /// Obtains, through the given factory, a builder for the child that is bound to the
            /// tPrimaryDotName member; the parameterless overload below uses
            /// PyTPrimaryDotName.Factory.
            /// </summary>
            public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTPrimaryDotName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref tPrimaryDotName);
            public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder() => GetTPrimaryDotNameBuilder(PyTPrimaryDotName.Factory);
            public void SetTPrimaryDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimaryDotName => tPrimaryDotName.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns the member by reference, so the proxy reads and writes
            /// this builder's field directly.
            /// </summary>
            public MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot() => CreateMemberProxy<Builder, PyTPrimaryDotName>(this, static builder => ref builder.tPrimaryDotName);
            /// <summary>
            /// Always emits a fresh node through PyEmit, even when the builder started from an
            /// origin; an ArgumentNullException caused by a missing child is rewrapped by
            /// GetMissingMemberException.
            /// </summary>
            protected override PyTWSADot BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.TWSADot(tPrimaryDotName.GetValue());
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
