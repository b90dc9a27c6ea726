/*
 * Represents a Python atom that wraps exactly one tuple node and exposes that tuple as the node's
 * single child slot. Nodes come from several places: internal constructors that reject a null
 * tuple, error constructors reached through the nested factory, the serializer, and the nested
 * Builder, which can hold either a finished tuple or a nested tuple builder. Copy and Replace
 * never change this node; both create a new one through PyEmit.Instance. The serializer writes the
 * one child and reads it back at the same position, tagged by this type's key.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyAtomTuple : PyAtomElem {
		public readonly PyTuple Tuple;
        public const string NodeName = "AtomTuple";
        public override string GetName()
        {
            // The name comes entirely from the wrapped tuple. The error constructors never assign
            // Tuple, so on those nodes it is null.
            return  Tuple.GetName();
        }

        #region Construction

        /// <summary>
        /// MemberValidation runs in the constructor initializer, before the protected constructor
        /// stores anything. The conditional always yields tuple, because validation either returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAtomTuple(PyTuple tuple)
            : this(MemberValidation(tuple)? tuple : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTuple tuple)
        {
            // argName names the null member so the exception points at it. With a single member it
            // is either "Tuple" or null.
            var argName = tuple == null ? "Tuple" : null;
            if (argName != null) {
                throw new ArgumentNullException(argName, "PyAtomTuple must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. The
        /// serializer calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(PyTuple tuple, int __filler)
			: base(0)
		{
			Tuple = tuple;
        }

        /// <summary>
        /// Applies the same null check as the plain constructor and also passes the source location
        /// to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAtomTuple(PyTuple tuple, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tuple)? tuple : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(ref LocationInfo locationInfo, PyTuple tuple)
			: base(ref locationInfo, false)
		{
			Tuple = tuple;
        }

        /// <summary>
        /// Error constructor: Tuple stays unassigned, and isError is passed straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyAtomTuple(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, because it passes true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAtomTuple(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAtomTuple(PlainAtom node)
            : base(node)
        {
        }

        #endregion Construction

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.AtomTuple;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, which matches SlotCount of 1. Any other index
            // throws.
            switch (index) {
                case 0:
                    return slot.Fill(Tuple);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #region Factory

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory357 : Factory<PyAtomTuple, Builder>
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

        private static Factory357 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomTuple, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new Factory357()); }
        }

        #endregion Factory

        #region Copy, Collect and Replace methods

        /// <summary>
        /// Copies the PyAtomTuple instance optionally replacing a member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAtomTuple Copy(Option<PyTupleExprSeq>? tupleExprSeq = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the optional replacement sequence to the tuple's own Copy, then wraps the
            // copied tuple in a fresh atom, so this node is not changed.
            var node = PyEmit.Instance.CreateAtomTuple(Tuple.Copy(tupleExprSeq, trackerTokenSource: trackerTokenSource));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over the tuple and builds a new atom from the result.
            return PyEmit.Instance.CreateAtomTuple(
                ctx.Apply(Tuple)
                );
        }

        #endregion Copy, Collect and Replace methods

        #region Serialization

        /// <summary>
        /// Identifies this node type in serialized data. The nested Serializer returns the same
        /// constant, which keeps reading and writing matched.
        /// </summary>
        private const long uniqueKey = 638309936253223350L;
        [ExcludeFromCodeCoverage]
        public long Key { get { return uniqueKey; } }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAtomTuple>
        {
            public override long Key { get { return PyAtomTuple.uniqueKey; } }

            protected override void WriteChildren(PyAtomTuple node, SerializerContext ctx)
            {
                // Exactly one child is written, and CreateObject reads exactly one back, so the
                // two methods must stay in step.
                ctx.Write(node.Tuple);
            }

            protected override PyAtomTuple CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so a null read from the stream is not
                // rejected here.
                return new PyAtomTuple(
                    (PyTuple)ctx.Read(),
                    0
                );
            }
        }
        #endregion Serialization

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAtomTuple>
        {

            /// <summary>
            /// The member can hold either a finished tuple or a nested builder for one.
            /// </summary>
            private Member<PyTuple> tuple;

            public Builder(PyAtomTuple origin = null)
                : base(origin)
			{
                if (origin != null) {
                    // The value is assigned directly rather than through the Tuple setter, which
                    // is the path that rejects null.
                    this.tuple.Value = origin.Tuple;
                }
            }

            public override int TypeId { get { return PyConstants.AtomTuple; } }

            public PyTuple Tuple { get { return tuple.Value; }
                set
                { this.tuple.SetValue( value ?? throw new ArgumentNullException("value", "Tuple value can't be null."), this); } 
            }

            public TBuilder GetTupleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTuple
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates, through the given factory, a nested builder bound to the tuple
                // member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref tuple);
            }
            public void SetTupleBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTuple
            {
                tuple.SetBuilder(builder, this);
            }

            public MemberProxy<PyTuple> GetTupleSlot() {
                // The ref-returning lambda lets the proxy read and write this builder's tuple
                // field in place.
                return CreateMemberProxy(this, (Builder builder) => ref builder.tuple);
            }

            protected override PyAtomTuple BuildImpl()
            {
                try
                {
                    // If a nested builder is attached, its Build result is used. The stored value
                    // is used only when no builder is attached or Build yields null.
                    return PyEmit.Instance.AtomTuple(
                        ((IBuilder<PyTuple>)this.tuple.Builder)?.Build() ?? tuple.Value
                        );
                }
                catch (ArgumentNullException e)
                {
                    // A null argument raised during creation is converted into this builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion Builder
    }
}
