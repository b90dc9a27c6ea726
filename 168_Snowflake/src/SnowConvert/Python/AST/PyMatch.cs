/*
 * An immutable syntax-tree node for a Python match statement, holding the match keyword, the
 * subject expression, a colon and a sequence of case blocks, all four required. Public
 * constructors reject null members and then delegate to protected constructors that store them,
 * while the error-node constructors keep only a location or raw text. GetSlot exposes the members
 * as slots 0 to 3, in the same order the nested Serializer writes and reads them. Copy, Replace
 * and the nested Builder produce new nodes through PyEmit instead of mutating this one.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class PyMatch : PyCompoundStat
    {
        public const string NodeName = "Match";
        private const long uniqueKey = 638309936253270850L;
        public readonly PyKeyword Match;
        public readonly PySubjectExpr SubjectExpr;
        public readonly PyPunctuator Colon;
        public readonly Sequence<PyCaseBlock> CaseBlocks;

        /// <summary>
        /// Forwards to the subject expression, so a match statement is named after the expression
        /// it matches on.
        /// </summary>
        public override string GetName()
        { return this.SubjectExpr.GetName(); }

        [ExcludeFromCodeCoverage]
        internal PyMatch(
            PyKeyword match,
            PySubjectExpr subjectExpr,
            PyPunctuator colon,
            Sequence<PyCaseBlock> caseBlocks)
            : this(MemberValidation(match, subjectExpr, colon, caseBlocks) ? match : default(PyKeyword), subjectExpr, colon, caseBlocks, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyKeyword match,
            PySubjectExpr subjectExpr,
            PyPunctuator colon,
            Sequence<PyCaseBlock> caseBlocks)
        {
            // Reports the first null in member order. A null keyword is reported under NodeName,
            // which is the same text as the member name. An empty CaseBlocks sequence passes; only
            // null is rejected.
            string nullMember =
                match == null ? NodeName :
                subjectExpr == null ? "SubjectExpr" :
                colon == null ? "Colon" :
                caseBlocks == null ? "CaseBlocks" :
                default(string);
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PyMatch must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validation; the int parameter only tells this overload apart
        /// from the internal one. The Serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyMatch(
            PyKeyword match,
            PySubjectExpr subjectExpr,
            PyPunctuator colon,
            Sequence<PyCaseBlock> caseBlocks,
            int __filler)
            : base(0)
        {
            this.Match = match;
            this.SubjectExpr = subjectExpr;
            this.Colon = colon;
            this.CaseBlocks = caseBlocks;
        }

        /// <summary>
        /// Same null check as the first constructor, plus the source location passed to the base
        /// with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyMatch(
            PyKeyword match, PySubjectExpr subjectExpr, PyPunctuator colon, Sequence<PyCaseBlock> caseBlocks
            , ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(match, subjectExpr, colon, caseBlocks) ? match : default(PyKeyword), subjectExpr, colon, caseBlocks)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyMatch(
            ref LocationInfo locationInfo, PyKeyword match, PySubjectExpr subjectExpr, PyPunctuator colon, Sequence<PyCaseBlock> caseBlocks
            )
            : base(ref locationInfo, false)
        {
            this.Match = match;
            this.SubjectExpr = subjectExpr;
            this.Colon = colon;
            this.CaseBlocks = caseBlocks;
        }

        [ExcludeFromCodeCoverage]
        protected PyMatch(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyMatch(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: isError is true and every member stays at its default.
        /// Factory404 uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyMatch(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyMatch(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return PyConstants.Match; } }

        /// <summary>
        /// The case-block sequence fills its own slot at index 3; any index outside 0 to 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Match);
                case 1:
                    return slot.Fill(this.SubjectExpr);
                case 2:
                    return slot.Fill(this.Colon);
                case 3:
                    return this.CaseBlocks.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 4; } }

        private static Factory404 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyMatch, PyMatch.Builder> Factory
        { get { return factory ?? (factory = new Factory404()); } }

        /// <summary>
        /// Null arguments keep the current members, so Copy can replace the subject or the case
        /// blocks but never clear them. The keyword and colon are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMatch Copy(
            PySubjectExpr subjectExpr = null,
            Sequence<PyCaseBlock> caseBlocks = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var node = PyEmit.Instance.CreateMatch(
                this.Match,
                subjectExpr ?? this.SubjectExpr,
                this.Colon,
                caseBlocks ?? this.CaseBlocks
                );
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four children, keyword and colon included, go through the context's Apply before
            // the node is rebuilt.
            return PyEmit.Instance.CreateMatch(
                ctx.Apply(this.Match),
                ctx.Apply(this.SubjectExpr),
                ctx.Apply(this.Colon),
                ctx.Apply(this.CaseBlocks)
                );
        }

        [ExcludeFromCodeCoverage]
        private class Factory404 : Factory<PyMatch, PyMatch.Builder>
        {
            protected override PyMatch CreateErrorNode(ref LocationInfo location)
            {
                return new PyMatch(ref location);
            }

            protected override PyMatch CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyMatch(text);
            }

            public override Builder CreateBuilder(PyMatch node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyMatch>
        {
            public override long Key
            { get { return uniqueKey; } }

            protected override void WriteChildren(PyMatch node, SerializerContext ctx)
            {
                ctx.Write(node.Match);
                ctx.Write(node.SubjectExpr);
                ctx.Write(node.Colon);
                node.CaseBlocks.Serialize(ctx);
            }

            protected override PyMatch CreateObject(SerializerContext ctx)
            {
                // Each read consumes the next child in the order WriteChildren wrote them; the
                // trailing 0 selects the non-validating storing constructor.
                return new PyMatch((PyKeyword)ctx.Read(), (PySubjectExpr)ctx.Read(), (PyPunctuator)ctx.Read(), Sequence<PyCaseBlock>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyMatch>
        {
            /// <summary>
            /// Both members are copied from the origin unconditionally, since neither is optional.
            /// </summary>
            public Builder(PyMatch origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.subjectExpr.Value = origin.SubjectExpr;
                    this.caseBlocks = origin.CaseBlocks;
                }
            }

            public override int TypeId
            { get { return PyConstants.Match; } }

            private Member<PySubjectExpr> subjectExpr;
            /// <summary>
            /// The setter rejects null, keeping the subject expression required just as the node's
            /// constructors do.
            /// </summary>
            public PySubjectExpr SubjectExpr { get { return this.subjectExpr.Value; } set { this.subjectExpr.SetValue(value ?? throw new ArgumentNullException("value", "SubjectExpr value can't be null."), this); } }
            public TBuilder GetSubjectExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PySubjectExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder(factory, ref this.subjectExpr); }

            public void SetSubjectExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySubjectExpr
            { this.subjectExpr.SetBuilder(builder, this); }

            public MemberProxy<PySubjectExpr> GetSubjectExprSlot()
            { return CreateMemberProxy(this, builder => ref builder.subjectExpr); }
            /// <summary>
            /// Created lazily from the current caseBlocks. Once it exists, BuildImpl prefers its
            /// result over the stored sequence.
            /// </summary>
            private SequenceBuilder<PyCaseBlock> caseBlocksBuilder;
            public SequenceBuilder<PyCaseBlock> CaseBlocksBuilder { get { return this.caseBlocksBuilder ?? (this.caseBlocksBuilder = this.CreateSequenceBuilder(this.caseBlocks)); } }
            private Sequence<PyCaseBlock> caseBlocks;
            /// <summary>
            /// Assigning a sequence discards any case-block builder, so stale edits cannot override
            /// the new value during BuildImpl.
            /// </summary>
            public Sequence<PyCaseBlock> CaseBlocks { get { return this.caseBlocks; } set { this.caseBlocks = value; SetModified(); this.caseBlocksBuilder = null; } }

            /// <summary>
            /// With an origin, the result goes through Origin.Copy so the keyword and colon are
            /// reused and the copy is tracked. Otherwise PyEmit.Match builds the node with the
            /// builder's comments.
            /// </summary>
            protected override PyMatch BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.subjectExpr.GetValue(),
                        this.caseBlocksBuilder?.Build() ?? this.caseBlocks,
                        this.CopyTrackerToken
                        );
                }
                try
                {
                    return PyEmit.Instance.Match(
                        this.subjectExpr.GetValue(),
                        this.caseBlocksBuilder?.Build() ?? this.caseBlocks,
                        this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException, for example from a subject expression that was
                    // never set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
