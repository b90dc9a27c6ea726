/*
 * Defines a suffix node that wraps exactly one PyBracedSlices child under the PyTPrimarySuffix
 * hierarchy. The internal constructors run MemberValidation before storing the child. The
 * protected constructors skip that check: the int-filler one is used by the serializer, and the
 * location, text and PlainAtom ones produce error nodes. Because the child field is readonly,
 * edits never change a node: Copy, Replace and the nested Builder all produce a new node through
 * PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Linq;
/* Ast class generated from 'TPSBracedSlices' rule*/

namespace Miberia.Python.AST
{
    using System.ComponentModel.Composition;

    public class PyTPSBracedSlices : PyTPrimarySuffix
    {

        /// <summary>
        /// Null only on error nodes, because the location, text and PlainAtom constructors never
        /// assign it.
        /// </summary>
        public readonly PyBracedSlices BracedSlices;

        public const string NodeName = "TPSBracedSlices";

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional never actually passes
        /// null. The call sits in the initializer so the check runs before chaining. The default
        /// int only selects the non-validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTPSBracedSlices(PyBracedSlices bracedSlices)
            :
            this(MemberValidation(bracedSlices) ? bracedSlices : null, default(int))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyBracedSlices bracedSlices)
        {
            // The chain yields the name of the first null member for the exception's parameter
            // name, so a null child reports "BracedSlices".
            string p = null
                    ?? (bracedSlices == null ? "BracedSlices" : null);
            if (p != null)
                throw new ArgumentNullException(p, "PyTPSBracedSlices must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int exists only so this signature differs from the internal one, which lets
        /// Serializer.CreateObject bypass validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(PyBracedSlices bracedSlices, int __filler)
        : base(0)
        {
            BracedSlices = bracedSlices;
        }

        /// <summary>
        /// Validates like the first constructor but also records the source location, and passes
        /// false so the node is not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTPSBracedSlices(PyBracedSlices bracedSlices, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(bracedSlices) ? bracedSlices : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(ref LocationInfo locationInfo, PyBracedSlices bracedSlices)
        : base(ref locationInfo, false)
        {
            BracedSlices = bracedSlices;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTPSBracedSlices(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and leaves BracedSlices null; NodeFactory uses this form
        /// for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTPSBracedSlices(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPSBracedSlices(PlainAtom node)
        : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.TPSBracedSlices; } }

        /// <summary>
        /// The single child is slot 0 and any other index throws, which keeps this in step with
        /// SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(BracedSlices);
            else throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTPSBracedSlices, Builder>
        {
            protected override PyTPSBracedSlices CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPSBracedSlices(ref location);
            }

            protected override PyTPSBracedSlices CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPSBracedSlices(text);
            }

            public override Builder CreateBuilder(PyTPSBracedSlices node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory; the check is not locked, so concurrent first reads
        /// may each create an instance.
        /// </summary>
        private static PyTPSBracedSlices.NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyTPSBracedSlices, PyTPSBracedSlices.Builder> Factory { get { return factory ?? (factory = new PyTPSBracedSlices.NodeFactory()); } }

        /// <summary>
        /// Copies the child itself by calling BracedSlices.Copy, forwarding slices and the tracker
        /// source to it, then records the new node against this one through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTPSBracedSlices Copy(PySlices slices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyTPSBracedSlices result = PyEmit.Instance.CreateTPSBracedSlices(BracedSlices.Copy(slices, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTPSBracedSlices(ctx.Apply<PyBracedSlices>(BracedSlices));
        }

        /// <summary>
        /// Serializer.Key returns this constant. The Export attribute lets MEF discover the
        /// serializer as an ISerializerDelegate, and WriteChildren and CreateObject must handle
        /// children in the same order.
        /// </summary>
        private const long uniqueKey = 637818994579731011L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTPSBracedSlices>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyTPSBracedSlices node, SerializerContext ctx)
            {
                ctx.Write(node.BracedSlices);
            }

            protected override PyTPSBracedSlices CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized null child is stored
                // without the null check.
                PyTPSBracedSlices result = new PyTPSBracedSlices((PyBracedSlices)ctx.Read(), default(int));
                return result;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSBracedSlices>
        {
            private BaseBuilder.Member<PyBracedSlices> bracedSlices;
            public Builder(PyTPSBracedSlices origin = null)
            : base(origin)
            {
                // Seeds the member by assigning Value directly; the property setter instead goes
                // through SetValue with this builder.
                if (origin != null)
                {
                    bracedSlices.Value = origin.BracedSlices;
                }
            }

            public override int TypeId { get { return PyConstants.TPSBracedSlices; } }

            public PyBracedSlices BracedSlices
            {
                get
                {
                    return bracedSlices.Value;
                }
                set
                {
                    // Null is rejected with its own message, so this property cannot clear the
                    // child.
                    bracedSlices.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BracedSlices value can't be null."), this);
                }
            }

            public TBuilder GetBracedSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyBracedSlices
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder<PyBracedSlices, TNode, TBuilder>(factory, ref bracedSlices);

            public void SetBracedSlicesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyBracedSlices =>
                bracedSlices.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to this builder's field, so the proxy reads and
            /// writes the member in place without capturing state.
            /// </summary>
            public MemberProxy<PyBracedSlices> GetBracedSlicesSlot() => CreateMemberProxy<PyTPSBracedSlices.Builder, PyBracedSlices>(this, static builder => ref builder.bracedSlices);

            /// <summary>
            /// Builds through PyEmit even when the builder was made from an origin. A missing child
            /// surfaces as ArgumentNullException, which is rethrown as the base class's
            /// missing-member exception.
            /// </summary>
            protected override PyTPSBracedSlices BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.TPSBracedSlices(bracedSlices.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
