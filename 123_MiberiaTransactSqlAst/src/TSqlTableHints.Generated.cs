/*
 * Wraps a sequence of T-SQL table hints in a single immutable syntax node. The public internal
 * constructors reject a null sequence before chaining to protected constructors that only assign
 * the field, while error-node constructors leave it unset. The sequence is exposed as one child
 * slot, rebuilt through TSqlEmit in Copy and Replace, and serialized by the sequence itself. The
 * nested Builder keeps either a whole replacement sequence or a lazily created sequence builder
 * and prefers the latter when building.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlTableHints : TSqlCompound, ITSqlTableHints
    {
        /// <summary> Name of the node next to this element in a generic textual representation of the AST tree.</summary>
        public new const string NodeName = "TableHints";

        /// <summary>
        /// Child slot 0; the only member.
        /// </summary>
        public readonly Sequence<TSqlTableHint> TableHints;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlTableHints(Sequence<TSqlTableHint> tableHints)
           : this(MemberValidation(tableHints) ? tableHints : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TSqlTableHint> tableHints)
        {
            // The exception's parameter name is NodeName, which equals "TableHints".
            var missingMember = tableHints == null ? NodeName
               : default;

            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "TSqlTableHints must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload; no validation happens here, and the
        /// Serializer creates nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableHints(Sequence<TSqlTableHint> tableHints, int __filler)
            : base(0)
        {
            TableHints = tableHints;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlTableHints(Sequence<TSqlTableHint> tableHints, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableHints) ? tableHints : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableHints(ref LocationInfo locationInfo, Sequence<TSqlTableHint> tableHints)
            :
            base(ref locationInfo, false)
        {
            TableHints = tableHints;
        }

        /// <summary>
        /// Leaves TableHints unassigned, so it stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableHints(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlTableHints(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node (isError true) with no sequence; NodeFactory uses it for a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlTableHints(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableHints(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage, System.Diagnostics.DebuggerHidden]
        protected override int AstType => TSqlConstants.TableHints;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage, System.Diagnostics.DebuggerHidden]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The sequence fills the slot itself; any index other than 0 throws, matching
                // SlotCount of 1.
                case 0: return TableHints.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Supplies error nodes for a location or raw text and builders seeded from an existing
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTableHints, Builder>
        {
            protected override TSqlTableHints CreateErrorNode(ref LocationInfo location) => new TSqlTableHints(ref location);

            protected override TSqlTableHints CreateErrorNode(Sequence<PlainAtom> text) => new TSqlTableHints(text);

            public override Builder CreateBuilder(TSqlTableHints node) => new Builder(node);
        }

        /// <summary>
        /// Created on first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>Gets the factory.</summary>
        /// <value>The factory.</value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<TSqlTableHints, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null tableHints keeps the current sequence; TrackCopy links the new node to this one
        /// through the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public TSqlTableHints Copy(Zenletia.Common.AST.Sequence<TSqlTableHint> tableHints = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateTableHints(tableHints ?? TableHints);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the sequence and a fresh node is emitted from the
            // result.
            return TSqlEmit.Instance.CreateTableHints(ctx.Apply(TableHints));
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842693659;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTableHints>
        {
            public override long Key => TSqlTableHints.uniqueKey;

            protected override void WriteChildren(TSqlTableHints node, SerializerContext ctx)
            {
                // The sequence writes itself; CreateObject reads it back with
                // Sequence<TSqlTableHint>.Read, so both must use the same sequence format.
                node.TableHints.Serialize(ctx);
            }
            protected override TSqlTableHints CreateObject(SerializerContext ctx)
            {
                return new TSqlTableHints(Sequence<TSqlTableHint>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<Ast.TSqlTableHints>
        {
            public Builder(Ast.TSqlTableHints origin = null) : base(origin)
            {
                if (origin == null)
                    return;


                // Only the origin's sequence is kept; a sequence builder is created later, on
                // demand.
                tableHints = origin.TableHints;
            }

            public override int TypeId => TSqlConstants.TableHints;

            private Zenletia.Common.AST.Sequence<TSqlTableHint> tableHints;

            private SequenceBuilder<TSqlTableHint> tableHintsBuilder;

            public SequenceBuilder<TSqlTableHint> TableHintsBuilder
            {
                // Created from the sequence current at first access and kept until TableHints is
                // set again.
                get { return tableHintsBuilder ?? (tableHintsBuilder = CreateSequenceBuilder(tableHints)); }
            }
            public Zenletia.Common.AST.Sequence<TSqlTableHint> TableHints
            {
                get { return tableHints; }
                set
                {
                    // Setting a sequence marks the builder modified and drops any sequence
                    // builder, so edits made through an earlier TableHintsBuilder are discarded;
                    // the next TableHintsBuilder read starts from this value.
                    tableHints = value;
                    SetModified();
                    tableHintsBuilder = null;
                }
            }
            protected override TSqlTableHints BuildImpl()
            {
                // If TableHintsBuilder was ever read its built sequence wins; otherwise the stored
                // sequence is used, which with an origin may be the origin's own sequence.
                if (Origin != null)
                    return Origin.Copy(this.tableHintsBuilder?.Build() ?? tableHints, CopyTrackerToken);

                try
                {
                    // A null sequence raises ArgumentNullException from emission, which is turned
                    // into a missing-member exception.
                    return TSqlEmit.Instance.TableHints(this.tableHintsBuilder?.Build() ?? tableHints);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
