/*
 * Represents the WITH part of a DBCC statement as an immutable syntax-tree node: the WITH keyword
 * followed by a comma-separated list of names. It follows the same pattern as the statement node:
 * validated internal constructors, error-node constructors for the factory, positional children
 * through GetSlot, and Copy and Replace through TSqlEmit. A serializer writes and reads the
 * children in slot order. Its Builder edits only the name list, either as a whole sequence or
 * through a sequence builder made on first use.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDbccWithClause : TSqlCompound
    {
        public readonly SqlKeyword With;
        public readonly Sequence<SqlName, SqlComma> WithElements;
        public const string NodeName = "DbccWithClause";

        /// <summary>
        /// Both members are null-checked, With first, before the chained constructor assigns them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal TSqlDbccWithClause(SqlKeyword @with, Sequence<SqlName, SqlComma> withElements) : this(MemberValidation(@with, withElements) ? @with : null, withElements, 0) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private static bool MemberValidation(SqlKeyword @with, Sequence<SqlName, SqlComma> withElements) { if (@with == null) { throw new ArgumentNullException("With", "TSqlDbccWithClause must not contain null members."); } if (withElements == null) { throw new ArgumentNullException("WithElements", "TSqlDbccWithClause must not contain null members."); } return true; }
        /// <summary>
        /// Unvalidated overload, set apart only by the unused int; the serializer and the validated
        /// overload above reach it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccWithClause(SqlKeyword @with, Sequence<SqlName, SqlComma> withElements, int __filler) : base(0) { With = @with; WithElements = withElements; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal TSqlDbccWithClause(SqlKeyword @with, Sequence<SqlName, SqlComma> withElements, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@with, withElements) ? @with : null, withElements) { }
        /// <summary>
        /// Passing false marks a well-formed node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccWithClause(ref LocationInfo locationInfo, SqlKeyword @with, Sequence<SqlName, SqlComma> withElements) : base(ref locationInfo, false) { With = @with; WithElements = withElements; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccWithClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal TSqlDbccWithClause(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node with a location: isError is true, and With and WithElements stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal TSqlDbccWithClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccWithClause(PlainAtom node) : base(node) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int AstType { get { return TSqlConstants.DbccWithClause; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and 1 the name list, matching a SlotCount of 2. The list
            // fills the slot through its own Fill.
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return WithElements.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int SlotCount { get { return 2; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private class NodeFactory : Factory<TSqlDbccWithClause, Builder> { protected override TSqlDbccWithClause CreateErrorNode(ref LocationInfo location) { return new TSqlDbccWithClause(ref location); } protected override TSqlDbccWithClause CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlDbccWithClause(text); } public override Builder CreateBuilder(TSqlDbccWithClause node) { return new Builder(node); } }

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public static Factory<TSqlDbccWithClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDbccWithClause Copy(Sequence<SqlName, SqlComma> withElements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Always keeps the keyword. A null argument keeps the current list, so only the names
            // can be changed through Copy.
            var copy = TSqlEmit.Instance.CreateDbccWithClause(this.With, withElements ?? this.WithElements);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes both children through the context, the keyword included.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return TSqlEmit.Instance.CreateDbccWithClause(ctx.Apply(this.With), ctx.Apply(this.WithElements)); }

        // Serialization
        private const long uniqueKey = 639276723842270946L;
        /// <summary>
        /// WriteChildren and CreateObject must agree on order: keyword first, then the sequence.
        /// Deserialization uses the unvalidated constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [Export(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<TSqlDbccWithClause> { public override long Key { get { return uniqueKey; } } protected override void WriteChildren(TSqlDbccWithClause node, SerializerContext ctx) { ctx.Write(node.With); node.WithElements.Serialize(ctx); } protected override TSqlDbccWithClause CreateObject(SerializerContext ctx) { return new TSqlDbccWithClause((SqlKeyword)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), 0); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDbccWithClause>
        {
            /// <summary>
            /// The plain sequence and its builder are alternative sources; when the builder exists,
            /// BuildImpl uses it instead of the sequence.
            /// </summary>
            private Sequence<SqlName, SqlComma> withElements;
            private SequenceBuilder<SqlName, SqlComma> withElementsBuilder;

            public Builder(TSqlDbccWithClause origin = null) : base(origin) { if (origin != null) { this.withElements = origin.WithElements; } }

            public override int TypeId { get { return TSqlConstants.DbccWithClause; } }

            /// <summary>
            /// Created from the current sequence on first access, so edits start from the origin's
            /// list or from the last one assigned.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> WithElementsBuilder { get { return withElementsBuilder ?? (withElementsBuilder = CreateSequenceBuilder(withElements)); } }
            /// <summary>
            /// Assigning a sequence discards any existing sequence builder, so earlier builder
            /// edits are lost and the new list wins at build time. SetModified flags the change.
            /// </summary>
            public Sequence<SqlName, SqlComma> WithElements { get { return withElements; } set { this.withElements = value; this.SetModified(); this.withElementsBuilder = null; } }
            
            protected override TSqlDbccWithClause BuildImpl()
            {
                // The builder does not hold the With keyword, so with an origin it is reused
                // through Copy. A null list here keeps the origin's names.
                if (Origin != null) { return Origin.Copy(withElementsBuilder?.Build() ?? withElements, this.CopyTrackerToken); }
                // If the emitter throws ArgumentNullException, it is rethrown as a missing-member
                // exception.
                try { return TSqlEmit.Instance.DbccWithClause(withElementsBuilder?.Build() ?? withElements, Comments); }
                catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
            }
        }
    }
}
