/*
 * Represents a parenthesised Python tuple node whose contents are optional: an opening
 * parenthesis, an Option holding a PyTupleExprSeq, and a closing parenthesis. The internal
 * constructors null-check only the two parentheses, because an empty Option lets a tuple with
 * nothing between them be stored. GetSlot, the Serializer, Copy and Replace handle the middle
 * member through the Option's own Fill, Serialize, Read and Apply calls. The nested Builder lets
 * callers set or build the contents before a node is produced through PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyTuple : PyCompound
    {
        public readonly PyPunctuator Lpar;
        public readonly Option<PyTupleExprSeq> TupleExprSeq;
        public readonly PyPunctuator Rpar;

        public const string NodeName = "Tuple";

        /// <summary>
        /// The name comes from the contents through the null-conditional operator; unlike PySet,
        /// there is no fallback here, so NodeName is never returned by this method.
        /// </summary>
        public override string GetName() { return TupleExprSeq.Value?.GetName(); }

        [ExcludeFromCodeCoverage]
        internal PyTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar) :
            this(MemberValidation(lpar, rpar) ? lpar : null, tupleExprSeq, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
        {
            // Only the first null is reported, in the order Lpar then Rpar; with both null, only
            // Lpar is named.
            String paramName = lpar == null ? "Lpar" : rpar == null ? "Rpar" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "PyTuple must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar, int __filler) : base(0)
        {
            Lpar = lpar;
            TupleExprSeq = tupleExprSeq;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal PyTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, tupleExprSeq, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTuple(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            TupleExprSeq = tupleExprSeq;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected PyTuple(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTuple(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location; the parentheses stay null and TupleExprSeq keeps its default
        /// Option value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTuple(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTuple(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Tuple; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                // The Option fills the slot itself, because it may hold no PyTupleExprSeq.
                case 1: return TupleExprSeq.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created lazily by the Factory property and cached for later calls.
        /// </summary>
        private static Factory382 factory;
        private const long uniqueKey = 638309936253248350L;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyTuple, Builder> Factory { get { return factory ?? (factory = new Factory382()); } }

        [ExcludeFromCodeCoverage]
        private class Factory382 : Factory<PyTuple, Builder>
        {
            protected override PyTuple CreateErrorNode(ref LocationInfo location) { return new PyTuple(ref location); }
            protected override PyTuple CreateErrorNode(Sequence<PlainAtom> text) { return new PyTuple(text); }
            public override Builder CreateBuilder(PyTuple node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTuple>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyTuple node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The Option serializes itself, so CreateObject must read it back with Option.Read
                // at this same position between the two parentheses.
                node.TupleExprSeq.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override PyTuple CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so Lpar, the contents and Rpar are read in
                // the order WriteChildren wrote them.
                return new PyTuple((PyPunctuator)ctx.Read(), Option<PyTupleExprSeq>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public PyTuple Copy(Option<PyTupleExprSeq>? tupleExprSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The parameter is a nullable Option, so null keeps the current contents while any
            // Option passed, including an empty one, replaces them; for example, Copy() keeps the
            // contents and Copy(emptyOption) drops them.
            PyTuple node = PyEmit.Instance.CreateTuple(Lpar, tupleExprSeq.HasValue ? tupleExprSeq.Value : TupleExprSeq, Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, including the Option, goes through the replacer before the new tuple is
            // created.
            return PyEmit.Instance.CreateTuple(ctx.Apply(Lpar), ctx.Apply(TupleExprSeq), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTuple>
        {
            public Builder(PyTuple origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The member is seeded only when the origin has contents; otherwise it stays
                    // in its initial state.
                    if (origin.TupleExprSeq.HasValue)
                    {
                        this.tupleExprSeq.Value = origin.TupleExprSeq.Value;
                    }
                }
            }

            public override int TypeId { get { return PyConstants.Tuple; } }

            Member<PyTupleExprSeq> tupleExprSeq;
            public PyTupleExprSeq TupleExprSeq
            {
                get { return this.tupleExprSeq.Value; }
                // There is no null check here, so the contents can be cleared, whereas
                // PySet.Builder rejects null.
                set { this.tupleExprSeq.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a builder for the contents made by the given factory; at build time, its
            /// result is preferred over the member's plain Value.
            /// </summary>
            public TBuilder GetTupleExprSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTupleExprSeq where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<PyTupleExprSeq, TNode, TBuilder>(factory, ref this.tupleExprSeq); }
            public void SetTupleExprSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTupleExprSeq { this.tupleExprSeq.SetBuilder(builder, this); }
            public MemberProxy<PyTupleExprSeq> GetTupleExprSeqSlot() { return CreateMemberProxy<Builder, PyTupleExprSeq>(this, (Builder builder) => ref builder.tupleExprSeq); }

            protected override PyTuple BuildImpl()
            {
                // Copying from the origin keeps its parentheses and copy tracking; only the
                // contents come from this builder.
                if (Origin != null)
                {
                    return Origin.Copy(
                        tupleExprSeq: this.tupleExprSeq.Builder?.Build() ?? this.tupleExprSeq.Value,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the tuple is made from the contents and the builder's
                    // comments; any ArgumentNullException raised during creation is reported
                    // through GetMissingMemberException.
                    return PyEmit.Instance.Tuple(
                        tupleExprSeq: this.tupleExprSeq.Builder?.Build() ?? this.tupleExprSeq.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException exception) { throw GetMissingMemberException(exception); }
            }
        }
    }
}
