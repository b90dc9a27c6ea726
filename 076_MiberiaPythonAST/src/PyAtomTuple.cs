/*
 * Wraps a parenthesized Python tuple as an immutable syntax-tree node with one child, Tuple. The
 * validating constructors check the child for null before chaining on, and the error constructors
 * leave it unset. Slot 0 exposes the child to tree walkers. Copy and Replace rebuild through
 * PyEmit, the Serializer writes and reads the child in matching order, and the Builder holds
 * either a value or a nested builder for BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    /// <summary>AtomTuple : “(“ (TupleExprSeq | PyAstUtils.Comprehension&lt;PyComprehensionFor&gt;)? “)”</summary>
    public partial class PyAtomTuple : PyAtomElem
    {
        public readonly PyTuple Tuple;
        public const string NodeName = "AtomTuple";
        [ExcludeFromCodeCoverage]
        internal PyAtomTuple(PyTuple tuple) : this(MemberValidation(tuple) ? tuple : null, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyTuple tuple)
        {
            string memberName =
                tuple is null ? nameof(Tuple) :
                null;

            if (memberName is object) throw new ArgumentNullException(memberName, "PyAtomTuple must not contain null members.");

            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(PyTuple tuple, int __filler) :
            base(0)
        {
            this.Tuple = tuple;
        }
        [ExcludeFromCodeCoverage]
        internal PyAtomTuple(PyTuple tuple, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tuple) ? tuple : null)
        { }
        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(ref LocationInfo locationInfo, PyTuple tuple)
            : base(ref locationInfo, false)
        {
            this.Tuple = tuple;
        }
        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyAtomTuple(Sequence<PlainAtom> text) : base(text)
        { }
         [ExcludeFromCodeCoverage]
        protected internal PyAtomTuple(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AtomTuple; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the only valid index, matching SlotCount of 1; any other index throws
                // ArgumentException.
                case 0: return slot.Fill(this.Tuple);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomTuple, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer Key that identifies this node type.
        /// </summary>
        const long uniqueKey = 637822617366480411;

        [ExcludeFromCodeCoverage]
        public PyAtomTuple Copy(Option<PyTupleExprSeq>? tupleExprSeq = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The nullable Option goes unchanged to the child's Copy, which decides how an absent
            // value is treated. The wrapper node itself is always recreated through PyEmit, and
            // TrackCopy then links it to this node.
            var t = PyEmit.Instance.CreateAtomTuple(this.Tuple.Copy(tupleExprSeq, trackerTokenSource));
            this.TrackCopy(t, trackerTokenSource);
            return t;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateAtomTuple(ctx.Apply<PyTuple>(this.Tuple));
    }

    public partial class PyAtomTuple
    {
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyAtomTuple>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyAtomTuple node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes a single child; CreateObject reads one back in the same position.
                ctx.Write(node.Tuple);
            }

            protected override PyAtomTuple CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var n = new PyAtomTuple((PyTuple)ctx.Read(), 0);
                return n;
            }
        }
    }

    public partial class PyAtomTuple
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAtomTuple, Builder>
        {
            protected override PyAtomTuple CreateErrorNode(ref LocationInfo location)
            {
                return new PyAtomTuple(ref location);
            }

            protected override PyAtomTuple CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAtomTuple(text);
            }

            public override Builder CreateBuilder(PyAtomTuple node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomTuple>
        {
            public Builder(PyAtomTuple origin = null) : base(origin)
            {
                if (origin is object)
                {
                    // Preloads the existing child so a builder left unedited rebuilds an
                    // equivalent node.
                    this.tuple.Value = origin.Tuple;
                }
            }
            public override int TypeId { get { return PyConstants.AtomTuple; } }

            public PyTuple Tuple
            {
                get { return this.tuple.Value; }
                // Null is refused, so the child is missing only if it was never assigned.
                set { this.tuple.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Tuple value can't be null."), this); }
            }
            public TBuilder GetTupleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTuple where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.tuple);
            }
            public void SetTupleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTuple
            {
                this.tuple.SetBuilder(builder, this);
            }
            public MemberProxy<PyTuple> GetTupleSlot()
            {
                // The lambda returns a reference to the field, so the proxy edits this builder's
                // member in place.
                return CreateMemberProxy(this, static (builder) => ref builder.tuple);
            }

            protected override PyAtomTuple BuildImpl()
            {
                    // A nested builder takes precedence: it is built and its result is used. Only
                    // when no builder is set does the stored value apply. An ArgumentNullException
                    // raised while emitting becomes the missing-member exception.
                    try { return PyEmit.Instance.AtomTuple(this.tuple.Builder?.Build() ?? this.tuple.Value); }
                    catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

            /// <summary>0. Tuple : PyTuple</summary>
            Member<PyTuple> tuple;
        }
    }
}
