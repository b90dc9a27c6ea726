using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Python.AST
{
    /// <summary>
    /// A tuple.
    /// </summary>
    public class PyTuple : PyCompound
    {
        #region Members

        /// <summary>( .</summary>
        public readonly PyPunctuator Lpar;

        /// <summary>Star or named expression sequence (without trailing comma).</summary>
        public readonly Option<PyTupleExprSeq> TupleExprSeq;

        /// <summary>) .</summary>
        public readonly PyPunctuator Rpar;

        #endregion

        #region Node Info

        /// <summary>
        /// Gets the name of this kind of node ("Tuple").
        /// </summary>        
        public const string NodeName = "Tuple";

        /// <summary>
        /// Gets the factory object that creates PyTuple
        /// nodes and <see cref="Builder">builders</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTuple, PyTuple.Builder> Factory
            => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance of <see cref="PyTuple"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar)
            : this(validMember(lpar, rpar) ? lpar : null, tupleExprSeq, rpar, 0)
        {
        }

        /// <summary>
        /// Only the parentheses are required. TupleExprSeq is an Option, so an empty tuple with no
        /// sequence is valid. It returns true or throws, never false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool validMember(PyPunctuator lpar, PyPunctuator rpar)
        {
            // Reports only the first null found, Lpar before Rpar.
            string nullMemberName =
                (lpar == null ? "Lpar" :
                (rpar == null ? "Rpar" :
                 null));
            if (nullMemberName != null)
                throw new System.ArgumentNullException(
                nullMemberName,
                "PyTuple must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructs a new instance of <see cref="PyTuple"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar, int __filler)
            : base(0)
        {
            // This constructor does no null check. The serializer reaches it directly, so the
            // values read are not validated.
            Lpar = lpar;
            TupleExprSeq = tupleExprSeq;
            Rpar = rpar;
        }

        /// <summary>
        /// Validates like the three-argument internal constructor and also keeps the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, (validMember(lpar, rpar) ? lpar : null), tupleExprSeq, rpar)
        {
        }

        /// <summary>
        /// Passes false for isError, so nodes built here are never error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTuple(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            TupleExprSeq = tupleExprSeq;
            Rpar = rpar;
        }

        /// <summary>
        /// Constructs a new instance of <see cref="PyTuple"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTuple(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor for unparsed text. The member fields keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTuple(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: passes true for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTuple(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTuple(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Node Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match Builder.TypeId.
            get { return PyConstants.Tuple; }
        }

        /// <summary>
        /// Slot order is 0 = Lpar, 1 = TupleExprSeq, 2 = Rpar, and it must stay in step with
        /// SlotCount and the serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                // The optional member fills the slot itself, so an absent sequence is handled by
                // Option rather than here.
                case 1: return TupleExprSeq.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                
                // Any index outside 0 to 2 throws.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Matches the three cases in GetSlot.
            get { return 3; }
        }



        /// <summary>
        /// Returns a copy of this instance with the given members.
        /// </summary>
        /// <param name="tupleExprSeq">TupleExprSeq member or <c>null</c> to use the existing one.</param>
        /// <param name="trackerTokenSource">The token source to use for copy tracking or <c>null</c> to use a default tracker.<para>This parameter enables precise copy tracking between copies (e.g. distinguishing different copies of the same nodes). <c>null</c> means that a default tracker is used that takes into account copies between this and the source/copy entities when hosted by trackers.</para></param>
        [ExcludeFromCodeCoverage]
        public PyTuple Copy(
            Option<PyTupleExprSeq>? tupleExprSeq = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The parameter is a nullable Option. Null keeps the current TupleExprSeq, while any
            // Option given, even one without a value, replaces it. The parentheses are always
            // reused.
            var result = PyEmit.Instance.CreateTuple(
                this.Lpar,
                tupleExprSeq == null ? this.TupleExprSeq : tupleExprSeq.Value,
                this.Rpar);
            // Records the copy relation before returning the result.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the optional sequence, is passed through the replacer context,
            // and the node is rebuilt through PyEmit.
            return PyEmit.Instance.CreateTuple(
                ctx.Apply<PyPunctuator>(this.Lpar),
                ctx.Apply<PyTupleExprSeq>(this.TupleExprSeq),
                ctx.Apply<PyPunctuator>(this.Rpar));
        }

        /// <summary>
        /// Error nodes come from constructors that skip member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTuple, PyTuple.Builder>
        {
            protected override PyTuple CreateErrorNode(ref LocationInfo location)
            {
                return new PyTuple(ref location);
            }

            protected override PyTuple CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTuple(text);
            }

            public override PyTuple.Builder CreateBuilder(PyTuple node)
            {
                return new PyTuple.Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it is discovered automatically.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTuple>
        {
            public override long Key
            {
                // Identifies PyTuple in serialized data and must not change once data exists.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyTuple node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The Option writes itself, so an absent sequence is serialized in the Option's
                // own form. Reading must use Option.Read at the same position.
                node.TupleExprSeq.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override PyTuple CreateObject(SerializerContext ctx)
            {
                // Reads in write order: Lpar, the optional sequence, then Rpar. The trailing 0
                // picks the unvalidated constructor.
                var obj = new PyTuple(
                    (PyPunctuator)ctx.Read()
                    , Option<PyTupleExprSeq>.Read(ctx)
                    , (PyPunctuator)ctx.Read()
                    , 0);
                return obj;
            }
        }

        /// <summary>
        /// Must stay unique among the serializer keys.
        /// </summary>
        private const long uniqueKey = 637818179828528815;

        #endregion

        #region PyTuple.Builder

        /// <summary>
        /// A <see cref="PyTuple"/> builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTuple>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">If not <c>null</c> all the 
            /// properties and sub entities of the given origin
            /// are cloned to this builder.</param>
            public Builder(PyTuple origin = null) : base(origin)
            {
                if (origin != null) {
                    // Only a present sequence is copied, so a builder made from an empty tuple
                    // starts with no TupleExprSeq value.
                    if (origin.TupleExprSeq.HasValue) tupleExprSeq.Value = origin.TupleExprSeq.Value;
                }

            }

            /// <summary>
            /// Alwayss gets <see cref="Miberia.Python.AST.PyConstants.Tuple"/>
            /// </summary>
            public override int TypeId
            {
                // Same value as the node's AstType.
                get { return PyConstants.Tuple; }
            }



            /// <summary>
            /// Gets or sets the member for TupleExprSeq.
            /// </summary>
            public PyTupleExprSeq TupleExprSeq
            {
                get { return tupleExprSeq.Value; }
                // Unlike the set builder, no null check happens here, because the member is
                // optional.
                set { tupleExprSeq.SetValue(value, this); }
            }
            /// <summary>
            /// Gets the builder for the TupleExprSeq member.
            /// Use this method to set the value of the TupleExprSeq member
            /// by using other builder instance such as a derived type builder.
            /// </summary>
            /// <typeparam name="TBuilder">TupleExprSeq member builder type.</typeparam>
            public TBuilder GetTupleExprSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTupleExprSeq
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The typed builder stored in the member slot takes precedence over a plain value
                // in BuildImpl.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTupleExprSeq, TNode, TBuilder>(factory, ref tupleExprSeq);
            }
            /// <summary>
            /// Sets a builder for the TupleExprSeq member.
            /// Use this method when there is not a concrete builder registered on the builders list, so
            /// getting a builder for the TupleExprSeq member
            /// will throw an exception.
            /// </summary>
            public void SetTupleExprSeqBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTupleExprSeq
            {
                // Replaces any value or builder already held for this member.
                tupleExprSeq.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy for TupleExprSeq.
            /// </summary>
            public MemberProxy<PyTupleExprSeq> GetTupleExprSeqSlot()
            {
                // The proxy works on the builder's field by reference.
                return CreateMemberProxy(this, (builder => ref builder.tupleExprSeq));
            }

            /// <summary>
            /// Builds the node using this builder data.
            /// </summary>
            protected override PyTuple BuildImpl()
            {
                // With an origin, the result copies it, keeping its parentheses. The built or
                // stored sequence is wrapped with Option.New and always passed, so it replaces the
                // origin's sequence.
                if (Origin != null)
                    return Origin.Copy(
                        Option.New<PyTupleExprSeq>((tupleExprSeq.Builder as IBuilder<PyTupleExprSeq>)?.Build() ?? tupleExprSeq.Value)
                        , this.CopyTrackerToken);
                // Without an origin, PyEmit builds a fresh tuple with the builder's comments.
                try
                {
                    return PyEmit.Instance.Tuple(
                        (tupleExprSeq.Builder as IBuilder<PyTupleExprSeq>)?.Build() ?? tupleExprSeq.Value
                        , this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Converts a null-member failure into this builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// Holds either a plain value or a builder for TupleExprSeq.
            /// </summary>
            private Member<PyTupleExprSeq> tupleExprSeq;
        }

        #endregion

    }
}
