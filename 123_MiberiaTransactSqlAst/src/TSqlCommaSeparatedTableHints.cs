/*
 * Models a comma-separated list of T-SQL table hints as an immutable syntax-tree node whose only
 * child is a sequence of TSqlTableHint items with SqlComma separators. Internal constructors
 * reject a null sequence before storing it. Protected constructors store whatever they are given,
 * and the remaining constructors build error nodes from a location or raw text. The node exposes
 * its child through one slot, makes altered copies through the shared TSqlEmit instance, and is
 * written and read back by a MEF-exported serializer. The nested Builder collects edits from
 * either a plain sequence or a lazily made sequence builder, then produces a new node or a tracked
 * copy of its origin.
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
    /// The <see cref="TSqlCommaSeparatedTableHints"/> class implements the <see cref="TSqlCompound"/> and <see cref="ITSqlTableHints"/> nodes.
    /// </summary>
    public class TSqlCommaSeparatedTableHints : TSqlCompound, ITSqlTableHints
    {
        /// <summary>
        /// Set only by the two non-error constructors; nodes made by the error and text
        /// constructors keep it null, since those never assign it.
        /// </summary>
        public readonly Sequence<TSqlTableHint, SqlComma> TableHints;
        public const string NodeName = "CommaSeparatedTableHints";
        private static TSqlCommaSeparatedTableHints.NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842690110L;

        [ExcludeFromCodeCoverage]
        internal TSqlCommaSeparatedTableHints(Sequence<TSqlTableHint, SqlComma> tableHints) : this(MemberValidation(tableHints) ? tableHints : default, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TSqlTableHint, SqlComma> tableHints)
        {
            var argumentNullException = tableHints == null ? "TableHints" : null;
            if (argumentNullException != null)
                throw new ArgumentNullException(argumentNullException, "TSqlCommaSeparatedTableHints must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlCommaSeparatedTableHints"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCommaSeparatedTableHints(Sequence<TSqlTableHint, SqlComma> tableHints, int __filler)
            : base(0)
        {
            // No check is made here; __filler only tells this overload apart from the validating
            // one with the same first parameter, which lets the serializer and subclasses build
            // nodes directly.
            this.TableHints = tableHints;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlCommaSeparatedTableHints"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCommaSeparatedTableHints(Sequence<TSqlTableHint, SqlComma> tableHints, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableHints) ? tableHints : default) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlCommaSeparatedTableHints"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCommaSeparatedTableHints(ref LocationInfo locationInfo, Sequence<TSqlTableHint, SqlComma> tableHints)
            : base(ref locationInfo, false)
        {
            // Reached from the validating location constructor, whose swapped parameter order
            // selects this overload; it passes isError false to the base.
            this.TableHints = tableHints;
        }

        /// <summary>
        /// Error-state constructors from here on leave TableHints unassigned; this one lets the
        /// caller choose the flag, while the location-only one always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCommaSeparatedTableHints(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlCommaSeparatedTableHints(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected TSqlCommaSeparatedTableHints(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlCommaSeparatedTableHints(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CommaSeparatedTableHints;

        /// <summary>
        /// Slot 0 is the only slot, matching SlotCount; the sequence fills the slot itself and its
        /// Fill result is returned. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return TableHints.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and kept in the static field; new hides the inherited Factory
        /// with one typed for this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlCommaSeparatedTableHints, Builder> Factory => factory ?? (factory = new TSqlCommaSeparatedTableHints.NodeFactory());

        /// <summary>
        /// A null argument, which is also the default, keeps the current TableHints, so Copy()
        /// rebuilds with the same list and Copy(s) with s. The new node goes through TrackCopy with
        /// the given token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCommaSeparatedTableHints Copy(Sequence<TSqlTableHint, SqlComma> tableHints = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateCommaSeparatedTableHints(tableHints ?? TableHints);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from whatever ctx.Apply yields for the sequence, without calling
            // TrackCopy.
            return TSqlEmit.Instance.CreateCommaSeparatedTableHints(ctx.Apply(TableHints));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCommaSeparatedTableHints, Builder>
        {
            /// <summary>
            /// Both error factories use constructors that leave TableHints unset; the location one
            /// passes isError true.
            /// </summary>
            protected override TSqlCommaSeparatedTableHints CreateErrorNode(ref LocationInfo location) { return new TSqlCommaSeparatedTableHints(ref location); }
            protected override TSqlCommaSeparatedTableHints CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlCommaSeparatedTableHints(text); }
            public override Builder CreateBuilder(TSqlCommaSeparatedTableHints node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlCommaSeparatedTableHints>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlCommaSeparatedTableHints node, SerializerContext ctx)
            {
                // Writes only the sequence; CreateObject must read the same data back in the same
                // order.
                node.TableHints.Serialize(ctx);
            }

            protected override TSqlCommaSeparatedTableHints CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips the null check.
                return new TSqlCommaSeparatedTableHints(Sequence<TSqlTableHint, SqlComma>.Read(ctx), __filler: 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCommaSeparatedTableHints>
        {
            /// <summary>
            /// At build time only one of these two fields counts: the sequence builder when it
            /// exists, otherwise the plain sequence.
            /// </summary>
            private Sequence<TSqlTableHint, SqlComma> tableHints;
            private SequenceBuilder<TSqlTableHint, SqlComma> tableHintsBuilder;

            public Builder(TSqlCommaSeparatedTableHints origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.tableHints = origin.TableHints;
                }
            }

            public override int TypeId => TSqlConstants.CommaSeparatedTableHints;

            /// <summary>
            /// Created on first access and seeded with the current tableHints; from then on its
            /// Build output replaces tableHints in BuildImpl.
            /// </summary>
            public SequenceBuilder<TSqlTableHint, SqlComma> TableHintsBuilder => tableHintsBuilder ?? (tableHintsBuilder = CreateSequenceBuilder<TSqlTableHint, SqlComma>(tableHints));

            public Sequence<TSqlTableHint, SqlComma> TableHints
            {
                get => tableHints;
                set
                {
                    tableHints = value;
                    SetModified();
                    // Dropping the sequence builder makes the assigned value win. For example,
                    // edit TableHintsBuilder, then set TableHints = x: BuildImpl uses x, and a
                    // later TableHintsBuilder access starts again from x.
                    tableHintsBuilder = null;
                }
            }

            protected override TSqlCommaSeparatedTableHints BuildImpl()
            {
                // With an origin, the result is a tracked copy of it; if both fields are null,
                // Copy falls back to the origin's own list.
                if (this.Origin != null)
                    return Origin.Copy(tableHintsBuilder?.Build() ?? tableHints, CopyTrackerToken);
                try
                {
                    // Any ArgumentNullException from the emitter is replaced by the exception
                    // GetMissingMemberException builds from it.
                    return TSqlEmit.Instance.CommaSeparatedTableHints(tableHintsBuilder?.Build() ?? tableHints);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
