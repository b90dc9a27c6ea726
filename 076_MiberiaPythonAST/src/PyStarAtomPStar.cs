/*
 * Represents a parenthesized star-target atom, '(' followed by an optional tuple sequence and ')',
 * as an immutable AST node with three ordered child slots. The internal constructors require both
 * parentheses before the base constructor runs; the protected overloads store what they receive
 * and back error nodes and deserialization. Copy, Replace and the Builder create new nodes through
 * PyEmit.Instance. The nested Serializer reads children in the order it writes them, and the
 * Builder tracks only the optional tuple sequence, either as a value or as a nested builder.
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
    /// Type PyStarAtomPStar
    /// </summary>
    /// <remarks>
    /// Syntax:<para/>
    /// Lpar = '('.<para/>
    /// StarTargetsTupleSeq?<para/>
    /// Rpar = ')'.<para/>
    /// </remarks>
    public class PyStarAtomPStar : PyStarAtom
    {
        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "StarAtomPStar";

        public readonly PyPunctuator Lpar;
        /// <summary>
        /// Optional, so it is not validated; when empty it still holds slot 1, and its Fill call
        /// decides what the slot receives.
        /// </summary>
        public readonly Option<PyStarTargetsTupleSeq> StarTargetsTupleSeq;
        public readonly PyPunctuator Rpar;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes lpar
        /// on. Calling it in the argument list makes the check run before base construction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarAtomPStar(PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar)
            : this((MemberValidation(lpar, rpar) ? lpar : null), starTargetsTupleSeq, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
        {
            // Lpar is tested first, so a node missing both parentheses is reported as missing
            // Lpar.
            var memberName = (lpar == null) ? "Lpar" : (rpar == null) ? "Rpar" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "PyStarAtomPStar must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated overload; the int only keeps its signature apart from the internal
        /// constructor's.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.StarTargetsTupleSeq = starTargetsTupleSeq;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Location-carrying form of the validated constructor; the base receives false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarAtomPStar(PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(lpar, rpar) ? lpar : null), starTargetsTupleSeq, rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.StarTargetsTupleSeq = starTargetsTupleSeq;
            this.Rpar = rpar;
        }

        /// <summary>
        /// These constructors build error nodes with no members assigned. The location-only one
        /// below passes true as the error flag, and NodeFactory calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomPStar(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomPStar(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarAtomPStar; } }

        /// <summary>
        /// Child order follows the source text: Lpar at 0, the optional tuple sequence at 1, Rpar
        /// at 2; indexes beyond 2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return StarTargetsTupleSeq.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// NodeFactory is created lazily and cached in the static field after first use; 'new'
        /// hides the base Factory with this type's typed version.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PyStarAtomPStar, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        /// <summary>
        /// Null for the sequence keeps the current one, while any Option, empty or not, replaces
        /// it. Both parentheses are carried over from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomPStar Copy(Option<PyStarTargetsTupleSeq>? starTargetsTupleSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmp_0 = PyEmit.Instance.CreateStarAtomPStar(this.Lpar, starTargetsTupleSeq.HasValue ? starTargetsTupleSeq.Value : this.StarTargetsTupleSeq, this.Rpar);
            TrackCopy(tmp_0, trackerTokenSource);
            return tmp_0;
        }

        /// <summary>
        /// Each child, including the Option, goes through the context, and the results form a new
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateStarAtomPStar(ctx.Apply(Lpar), ctx.Apply(StarTargetsTupleSeq), ctx.Apply(Rpar));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarAtomPStar, Builder>
        {
            protected override PyStarAtomPStar CreateErrorNode(ref LocationInfo location) => new PyStarAtomPStar(ref location);
            protected override PyStarAtomPStar CreateErrorNode(Sequence<PlainAtom> text) => new PyStarAtomPStar(text);
            public override Builder CreateBuilder(PyStarAtomPStar node) => new Builder(node);
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarAtomPStar>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order is fixed and mirrored by CreateObject: Lpar, the Option, then Rpar.
            /// </summary>
            protected override void WriteChildren(PyStarAtomPStar node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.StarTargetsTupleSeq.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override PyStarAtomPStar CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, matching the write order. The filler
                // constructor skips the null checks on the parentheses read back.
                var result = new PyStarAtomPStar((PyPunctuator)ctx.Read(), Option<PyStarTargetsTupleSeq>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
                return result;
            }
        }
        /// <summary>
        /// Returned as the Serializer Key for this node type.
        /// </summary>
        const long uniqueKey = 637824385712295364L;

        ///<summary>
        /// This class provide a Builder for PyStarAtomPStar instances.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarAtomPStar>
        {
            /// <summary>
            /// The only member the builder tracks; when copying, the parentheses come from the
            /// origin and cannot be set here.
            /// </summary>
            private Member<PyStarTargetsTupleSeq> starTargetsTupleSeq;

            public Builder(PyStarAtomPStar origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An origin with no tuple sequence leaves the member unset.
                    if (origin.StarTargetsTupleSeq.HasValue) this.starTargetsTupleSeq.Value = origin.StarTargetsTupleSeq.Value;
                }
            }

            public override int TypeId { get { return PyConstants.StarAtomPStar; } }
            public PyStarTargetsTupleSeq StarTargetsTupleSeq { get { return starTargetsTupleSeq.Value; } set { starTargetsTupleSeq.SetValue(value, this); } }

            /// <summary>
            /// Gets or creates the nested builder through the base helper, which receives the
            /// member by ref so it can store the builder.
            /// </summary>
            public TBuilder GetStarTargetsTupleSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarTargetsTupleSeq
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarTargetsTupleSeq, TNode, TBuilder>(factory, ref starTargetsTupleSeq);

            /// <summary>
            /// Attaches an existing builder for the sequence to this builder's member.
            /// </summary>
            public void SetStarTargetsTupleSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTargetsTupleSeq =>
                starTargetsTupleSeq.SetBuilder(builder, this);

            public MemberProxy<PyStarTargetsTupleSeq> GetStarTargetsTupleSeqSlot()
            {
                // The static lambda returns a ref to the field, so the proxy works on the member
                // itself.
                return CreateMemberProxy(this, (static builder => ref builder.starTargetsTupleSeq));
            }

            protected override PyStarAtomPStar BuildImpl()
            {
                // A set nested builder wins over the stored value; the stored value is used when
                // there is no builder or when Build returns null. With an origin, the chosen value
                // is wrapped in an Option and passed to Copy with the tracking token.
                if (this.Origin != null) return Origin.Copy(Option.New(((IBuilder<PyStarTargetsTupleSeq>)this.starTargetsTupleSeq.Builder)?.Build() ?? this.starTargetsTupleSeq.Value), CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.StarAtomPStar(((IBuilder<PyStarTargetsTupleSeq>)this.starTargetsTupleSeq.Builder)?.Build() ?? this.starTargetsTupleSeq.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure while emitting becomes the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
