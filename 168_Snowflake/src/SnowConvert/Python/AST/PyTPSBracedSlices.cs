/*
 * Represents a primary-expression suffix holding one braced-slices child, and connects it to the
 * tree machinery: validating constructors, slot enumeration, copy and replace, serialization and a
 * mutable builder. The internal constructors check the child for null. The protected ones store it
 * unchecked for the serializer and the error paths. The serializer writes and reads the single
 * child in the same order. The builder collects either a child value or a nested builder and turns
 * it into a node in BuildImpl.
 */
using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyTPSBracedSlices : PyTPrimarySuffix
    {
        public const string NodeName = "TPSBracedSlices";
        public readonly PyBracedSlices BracedSlices;

        private static NodeFactory factory;
        private const long uniqueKey = 638309936253164490L;

        /// <summary>
        /// The name comes entirely from the braced-slices child, so PyTPrimary.GetName treats it as
        /// one suffix segment.
        /// </summary>
        public override string GetName()
        {          
            return BracedSlices.GetName();
        }

        /// <summary>
        /// A constructor initializer can only evaluate expressions, so validation runs as a call
        /// inside it; the conditional always yields bracedSlices, since MemberValidation either
        /// throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSBracedSlices(PyBracedSlices bracedSlices)
            : this(MemberValidation(bracedSlices) ? bracedSlices : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyBracedSlices bracedSlices)
        {
            // Only null is checked, and the exception's parameter name is the member name, so it
            // tells which child was missing.
            var missingMember = bracedSlices == null ? "BracedSlices" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PyTPSBracedSlices must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only makes this signature differ from the validating internal
        /// constructor; it stores the child without checks, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(PyBracedSlices bracedSlices, int __filler)
            : base(0)
        {
            BracedSlices = bracedSlices;
        }

        [ExcludeFromCodeCoverage]
        internal PyTPSBracedSlices(PyBracedSlices bracedSlices, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(bracedSlices) ? bracedSlices : null)
        {
        }

        /// <summary>
        /// Passing false marks a normal, non-error node that carries a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(ref LocationInfo locationInfo, PyBracedSlices bracedSlices)
            : base(ref locationInfo, false)
        {
            BracedSlices = bracedSlices;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSBracedSlices(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The location-only form creates an error node by passing true and leaves BracedSlices
        /// unset; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTPSBracedSlices(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TPSBracedSlices;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching SlotCount of 1; any other index throws instead of
            // returning an empty slot.
            if (index == 0)
            {
                return slot.Fill((ICompound)BracedSlices);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and reused for every later call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTPSBracedSlices, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A non-null slices argument goes to the child's Copy, so the new node can differ inside
        /// the braced slices; the copy is then registered with the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTPSBracedSlices Copy(PySlices slices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTPSBracedSlices(BracedSlices.Copy(slices, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer may substitute the child, and a new node is built around whatever it
            // returns.
            return PyEmit.Instance.CreateTPSBracedSlices(ctx.Apply<PyBracedSlices>(BracedSlices));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTPSBracedSlices, Builder>
        {
            protected override PyTPSBracedSlices CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPSBracedSlices(ref location);
            }

            protected override PyTPSBracedSlices CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new PyTPSBracedSlices(text);
            }

            public override Builder CreateBuilder(PyTPSBracedSlices node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Export makes this serializer discoverable through composition as an ISerializerDelegate,
        /// and uniqueKey is reported as its Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTPSBracedSlices>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTPSBracedSlices node, SerializerContext ctx)
            {
                ctx.Write<PyBracedSlices>(node.BracedSlices);
            }

            protected override PyTPSBracedSlices CreateObject(SerializerContext ctx)
            {
                // Reads the single child in the order WriteChildren wrote it, and passes 0 to
                // select the unchecked constructor.
                return new PyTPSBracedSlices((PyBracedSlices)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSBracedSlices>
        {
            private BaseBuilder.Member<PyBracedSlices> bracedSlices;

            /// <summary>
            /// Starting from an existing node copies its child in, so the builder can edit a node
            /// rather than build one from scratch.
            /// </summary>
            public Builder(PyTPSBracedSlices origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    bracedSlices.Value = origin.BracedSlices;
                }
            }

            public override int TypeId => PyConstants.TPSBracedSlices;

            public PyBracedSlices BracedSlices
            {
                get => bracedSlices.Value;
                // Null is refused here, so the member can only be unset if it was never assigned.
                set => bracedSlices.SetValue(value ?? throw new ArgumentNullException("value", "BracedSlices value can't be null."), this);
            }

            public TBuilder GetBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBracedSlices
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the child, stored in the same member so BuildImpl
                // can take its value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyBracedSlices, TNode, TBuilder>(factory, ref bracedSlices);
            }

            public void SetBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyBracedSlices
            {
                bracedSlices.SetBuilder((IAstBuilder<PyBracedSlices>)builder, this);
            }

            public MemberProxy<PyBracedSlices> GetBracedSlicesSlot()
            {
                // The accessor returns the field by reference, so the proxy reads and writes the
                // builder's own member rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, PyBracedSlices>(this, new BaseBuilder.MemberAccessor<PyBracedSlices, Builder>(builder => ref builder.bracedSlices));
            }

            /// <summary>
            /// Unlike PyTPrimary's builder, this one ignores the origin and always creates a new
            /// node from the current member value.
            /// </summary>
            protected override PyTPSBracedSlices BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.TPSBracedSlices(bracedSlices.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // A missing child surfaces as ArgumentNullException during construction and is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
