/*
 * Models an option node whose only child is a comma-separated sequence of TSqlKeywordEqualsExpr
 * items, as a concrete TSqlUpdateStatisticsWithValue. Internal constructors check the sequence for
 * null before storing it. Protected constructors store it unchecked, and the rest create error
 * nodes from a location or raw text. The node offers its child through one slot, copies and
 * replaces itself through the shared TSqlEmit instance, and is round-tripped by a MEF-exported
 * serializer. Its Builder keeps either a plain sequence or a lazily made sequence builder and
 * turns them into a tracked copy of its origin or a freshly emitted node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The <see cref="TSqlUpdateStatsStreamOption"/> class implements the <see cref="TSqlUpdateStatisticsWithValue"/> node.
    /// </summary>
    public class TSqlUpdateStatsStreamOption : TSqlUpdateStatisticsWithValue
    {
        public const string NodeName = "UpdateStatsStreamOption";
        private static TSqlUpdateStatsStreamOption.NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842688543L;

        /// <summary>
        /// Assigned only by the two non-error constructors; null otherwise.
        /// </summary>
        public readonly Sequence<TSqlKeywordEqualsExpr, SqlComma> KeywordEquals;

        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatsStreamOption(Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals) : this(MemberValidation(keywordEquals) ? keywordEquals : default, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals)
        {
            var argumentNullException = keywordEquals == null ? "KeywordEquals" : null;
            if (argumentNullException != null)
                throw new ArgumentNullException(argumentNullException, "TSqlUpdateStatsStreamOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlUpdateStatsStreamOption"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatsStreamOption(Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals, int __filler)
            : base(0)
        {
            // No check here; the __filler value is ignored and only tells this overload apart from
            // the validating one, which lets the serializer build nodes directly.
            this.KeywordEquals = keywordEquals;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlUpdateStatsStreamOption"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatsStreamOption(Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keywordEquals) ? keywordEquals : default) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlUpdateStatsStreamOption"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatsStreamOption(ref LocationInfo locationInfo, Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals)
            : base(ref locationInfo, false)
        {
            // Selected by the internal location constructor through its reversed parameter order;
            // passes isError false to the base.
            this.KeywordEquals = keywordEquals;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatsStreamOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlUpdateStatsStreamOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: always passes isError true and leaves KeywordEquals null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected TSqlUpdateStatsStreamOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatsStreamOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.UpdateStatsStreamOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                // A single slot, consistent with SlotCount; the sequence writes itself into the
                // slot and its Fill result is returned. Other indexes throw ArgumentException.
                case 0: return KeywordEquals.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Lazily created and cached in the static field; hides the inherited Factory with one
        /// typed for this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlUpdateStatsStreamOption, Builder> Factory => factory ?? (factory = new TSqlUpdateStatsStreamOption.NodeFactory());

        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatsStreamOption Copy(Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null keeps the current list: Copy() rebuilds with the same KeywordEquals, and
            // Copy(s) with s. The new node is then passed to TrackCopy with the token source.
            var copy = TSqlEmit.Instance.CreateUpdateStatsStreamOption(keywordEquals ?? KeywordEquals);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Replacement does not go through TrackCopy; it emits a new node from the sequence as
            // ctx.Apply returns it.
            return TSqlEmit.Instance.CreateUpdateStatsStreamOption(ctx.Apply(KeywordEquals));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUpdateStatsStreamOption, Builder>
        {
            /// <summary>
            /// The location overload produces an error node through isError true, and the text
            /// overload wraps raw PlainAtom text; neither sets KeywordEquals.
            /// </summary>
            protected override TSqlUpdateStatsStreamOption CreateErrorNode(ref LocationInfo location) { return new TSqlUpdateStatsStreamOption(ref location); }
            protected override TSqlUpdateStatsStreamOption CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlUpdateStatsStreamOption(text); }
            public override Builder CreateBuilder(TSqlUpdateStatsStreamOption node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlUpdateStatsStreamOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlUpdateStatsStreamOption node, SerializerContext ctx)
            {
                // The only child written; CreateObject reads exactly this sequence back, so the
                // two must change together.
                node.KeywordEquals.Serialize(ctx);
            }

            protected override TSqlUpdateStatsStreamOption CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so deserialized data is not null-checked.
                return new TSqlUpdateStatsStreamOption(Sequence<TSqlKeywordEqualsExpr, SqlComma>.Read(ctx), __filler: 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlUpdateStatsStreamOption>
        {
            private Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals;
            /// <summary>
            /// Created lazily by KeywordEqualsBuilder; while it exists, its Build result takes
            /// precedence over keywordEquals.
            /// </summary>
            private SequenceBuilder<TSqlKeywordEqualsExpr, SqlComma> keywordEqualsBuilder;

            public Builder(TSqlUpdateStatsStreamOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keywordEquals = origin.KeywordEquals;
                }
            }

            public override int TypeId => TSqlConstants.UpdateStatsStreamOption;

            /// <summary>
            /// Seeded with the current keywordEquals on first access, so edits made through it
            /// start from that list.
            /// </summary>
            public SequenceBuilder<TSqlKeywordEqualsExpr, SqlComma> KeywordEqualsBuilder => keywordEqualsBuilder ?? (keywordEqualsBuilder = CreateSequenceBuilder<TSqlKeywordEqualsExpr, SqlComma>(keywordEquals));

            public Sequence<TSqlKeywordEqualsExpr, SqlComma> KeywordEquals
            {
                get => keywordEquals;
                set
                {
                    keywordEquals = value;
                    SetModified();
                    // Discarding the sequence builder keeps a later direct assignment
                    // authoritative. For example, add items through KeywordEqualsBuilder, then set
                    // KeywordEquals = s: BuildImpl uses s and ignores the earlier edits.
                    keywordEqualsBuilder = null;
                }
            }

            protected override TSqlUpdateStatsStreamOption BuildImpl()
            {
                // An origin yields a tracked copy; if both fields are null, Copy falls back to the
                // origin's own list.
                if (this.Origin != null)
                    return Origin.Copy(keywordEqualsBuilder?.Build() ?? keywordEquals, CopyTrackerToken);
                try
                {
                    // Any ArgumentNullException raised while emitting a fresh node is rethrown as
                    // the exception GetMissingMemberException builds from it.
                    return TSqlEmit.Instance.UpdateStatsStreamOption(keywordEqualsBuilder?.Build() ?? keywordEquals);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
