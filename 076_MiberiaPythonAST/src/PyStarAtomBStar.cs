/*
 * Represents a bracketed star-target atom, '[' followed by an optional list sequence and ']', as
 * an immutable AST node whose three children are exposed in order through GetSlot. The internal
 * constructors null-check both brackets before storing them, while the protected overloads store
 * their values directly and also serve error nodes and deserialization. Copy and Replace build a
 * new node through PyEmit.Instance instead of changing this one. The nested Serializer reads
 * children in the same fixed order it writes them, and the Builder edits only the optional
 * sequence, producing either a copy of its origin or a newly emitted node.
 */
namespace Miberia.Python.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Type PyStarAtomBStar
    /// </summary>
    /// <remarks>
    /// Syntax:<para/>
    /// Lbracket = '['.<para/>
    /// StarTargetsListSeq?<para/>
    /// Rbracket = ']'.<para/>
    /// </remarks>
    public class PyStarAtomBStar : PyStarAtom
    {
        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "StarAtomBStar";

        /// <summary>
        /// Opening bracket token; required, and checked by MemberValidation in the internal
        /// constructors.
        /// </summary>
        public readonly PyPunctuator Lbracket;
        /// <summary>
        /// May be empty, so it is never null-checked; an empty Option still occupies slot 1, and
        /// Option.Fill decides what that slot receives.
        /// </summary>
        public readonly Option<PyStarTargetsListSeq> StarTargetsListSeq;
        public readonly PyPunctuator Rbracket;

        /// <summary>
        /// Calls MemberValidation inside the argument list of the chained constructor, so the check
        /// runs before the base constructor. The conditional always yields lbracket, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarAtomBStar(PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket)
            : this((MemberValidation(lbracket, rbracket) ? lbracket : null), starTargetsListSeq, rbracket, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbracket, PyPunctuator rbracket)
        {
            // Reports only the first null member, and Lbracket is tested before Rbracket: if both
            // are null, the exception names Lbracket.
            var memberName = (lbracket == null) ? "Lbracket" : (rbracket == null) ? "Rbracket" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "PyStarAtomBStar must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only keeps this unvalidated overload apart from the internal
        /// one with the same first three parameters; it stores whatever it is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomBStar(PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket, int __filler)
            : base(0)
        {
            this.Lbracket = lbracket;
            this.StarTargetsListSeq = starTargetsListSeq;
            this.Rbracket = rbracket;
        }

        /// <summary>
        /// Uses the same validation-in-arguments step as the three-argument constructor, but keeps
        /// the source location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarAtomBStar(PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(lbracket, rbracket) ? lbracket : null), starTargetsListSeq, rbracket)
        { }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomBStar(ref LocationInfo locationInfo, PyPunctuator lbracket, Option<PyStarTargetsListSeq> starTargetsListSeq, PyPunctuator rbracket)
            : base(ref locationInfo, false)
        {
            this.Lbracket = lbracket;
            this.StarTargetsListSeq = starTargetsListSeq;
            this.Rbracket = rbracket;
        }

        /// <summary>
        /// The error-node constructors from here on assign none of the three members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomBStar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomBStar(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passes true as the error flag; NodeFactory calls this overload for a location-based
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomBStar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomBStar(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarAtomBStar; } }

        /// <summary>
        /// Maps child positions in source order: 0 is Lbracket, 1 is the optional sequence, 2 is
        /// Rbracket; any index of 3 or more throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbracket);
                case 1: return StarTargetsListSeq.Fill(ref slot);
                case 2: return slot.Fill(Rbracket);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access and cached in the static field below; 'new' hides the base
        /// Factory with one typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PyStarAtomBStar, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        /// <summary>
        /// The nullable wrapper separates 'not given' from an empty Option. Passing null keeps this
        /// node's sequence, while passing an empty Option drops it. Both brackets are always reused
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomBStar Copy(Option<PyStarTargetsListSeq>? starTargetsListSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmp_0 = PyEmit.Instance.CreateStarAtomBStar(this.Lbracket, starTargetsListSeq.HasValue ? starTargetsListSeq.Value : this.StarTargetsListSeq, this.Rbracket);
            // Links the new node to this one through TrackCopy before it is returned.
            TrackCopy(tmp_0, trackerTokenSource);
            return tmp_0;
        }

        /// <summary>
        /// Passes every child, including the Option, through the replacer context and emits a new
        /// node, so this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateStarAtomBStar(ctx.Apply(Lbracket), ctx.Apply(StarTargetsListSeq), ctx.Apply(Rbracket));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarAtomBStar, Builder>
        {
            protected override PyStarAtomBStar CreateErrorNode(ref LocationInfo location) => new PyStarAtomBStar(ref location);
            protected override PyStarAtomBStar CreateErrorNode(Sequence<PlainAtom> text) => new PyStarAtomBStar(text);
            public override Builder CreateBuilder(PyStarAtomBStar node) => new Builder(node);
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarAtomBStar>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order here must match CreateObject: left bracket, then the Option, then right
            /// bracket.
            /// </summary>
            protected override void WriteChildren(PyStarAtomBStar node, SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                node.StarTargetsListSeq.Serialize(ctx);
                ctx.Write(node.Rbracket);
            }

            protected override PyStarAtomBStar CreateObject(SerializerContext ctx)
            {
                // C# evaluates the arguments left to right, which keeps the reads in write order.
                // The filler constructor is used, so MemberValidation is not applied to brackets
                // read back.
                var result = new PyStarAtomBStar((PyPunctuator)ctx.Read(), Option<PyStarTargetsListSeq>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
                return result;
            }
        }
        /// <summary>
        /// Returned as the Serializer Key for this node type.
        /// </summary>
        const long uniqueKey = 637824385712275320L;

        ///<summary>
        /// This class provide a Builder for PyStarAtomBStar instances.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarAtomBStar>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the sequence. The brackets have
            /// no field: a copy reuses its origin's brackets, and a new node is emitted from the
            /// sequence and Comments alone.
            /// </summary>
            private Member<PyStarTargetsListSeq> starTargetsListSeq;

            public Builder(PyStarAtomBStar origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // A sequence is copied only if the origin has one; otherwise the member stays
                    // unset.
                    if (origin.StarTargetsListSeq.HasValue) this.starTargetsListSeq.Value = origin.StarTargetsListSeq.Value;
                }
            }

            public override int TypeId { get { return PyConstants.StarAtomBStar; } }
            public PyStarTargetsListSeq StarTargetsListSeq { get { return starTargetsListSeq.Value; } set { starTargetsListSeq.SetValue(value, this); } }

            /// <summary>
            /// Returns the nested builder for the sequence through the base builder helper, which
            /// takes the member by ref so it can store the builder there.
            /// </summary>
            public TBuilder GetStarTargetsListSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarTargetsListSeq
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarTargetsListSeq, TNode, TBuilder>(factory, ref starTargetsListSeq);

            public PyStarTargetsListSeq.Builder GetStarTargetsListSeqBuilder() =>
                GetStarTargetsListSeqBuilder<PyStarTargetsListSeq, PyStarTargetsListSeq.Builder>(PyStarTargetsListSeq.Factory);

            public void SetStarTargetsListSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTargetsListSeq =>
                starTargetsListSeq.SetBuilder(builder, this);

            public MemberProxy<PyStarTargetsListSeq> GetStarTargetsListSeqSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // member in place.
                return CreateMemberProxy(this, (static builder => ref builder.starTargetsListSeq));
            }

            protected override PyStarAtomBStar BuildImpl()
            {
                // A nested builder takes precedence: its Build result is used when it is set and
                // returns non-null, otherwise the stored value is used. With an origin, that value
                // replaces the origin's sequence through Copy, together with the tracking token.
                if (this.Origin != null) return Origin.Copy(Option.New(((IBuilder<PyStarTargetsListSeq>)this.starTargetsListSeq.Builder)?.Build() ?? this.starTargetsListSeq.Value), CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.StarAtomBStar(((IBuilder<PyStarTargetsListSeq>)this.starTargetsListSeq.Builder)?.Build() ?? this.starTargetsListSeq.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null-argument failure from PyEmit into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
