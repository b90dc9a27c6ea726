/*
 * Defines a partitioned-table AST node whose single child is a Choice holding either an OraStoreIn
 * or an OraOnPartitionedTableSequence. The internal constructors reject a Choice whose Value is
 * null. The filler and location constructors assign the child without checks, and the error
 * constructors leave it unset. Copy and Replace rebuild through OraEmit, GetSlot exposes the child
 * as slot 0, and the nested Serializer writes and reads the Choice alone. The Builder keeps the
 * Choice as a value plus a lazily made ChoiceBuilder; setting the value drops that builder, and
 * BuildImpl builds it, if present, before copying the origin or emitting a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraOnHashPartitionedTable : OraPartitionedTable
    {
        /// <summary>
        /// Only the Choice's Value is checked, not which alternative it holds; either kind passes
        /// as long as it is not null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence)
        {
            string? p = null;
            if (listOrRangePartitionSequence.Value is null)
                p = nameof(ListOrRangePartitionSequence);
            if (p is not null)
                throw new ArgumentNullException(p, "OraOnHashPartitionedTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// Holds one of the two node types; on nodes made through the validating constructors, its
        /// Value is never null.
        /// </summary>
        public readonly Choice<OraStoreIn, OraOnPartitionedTableSequence> ListOrRangePartitionSequence;

        /// <summary>
        /// The conditional always yields the argument, since validation either returns true or
        /// throws, so the check runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnHashPartitionedTable(Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence) : this(MemberValidation(listOrRangePartitionSequence) ? listOrRangePartitionSequence : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraOnHashPartitionedTable(Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(listOrRangePartitionSequence) ? listOrRangePartitionSequence : default) { }

        /// <summary>
        /// The unused int only separates this overload. It skips validation and is the constructor
        /// the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnHashPartitionedTable(
            Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence,
            int __filler)
            : base(0)
        {
            this.ListOrRangePartitionSequence = listOrRangePartitionSequence;
        }

        /// <summary>
        /// Unvalidated non-error node with a location; false is passed as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOnHashPartitionedTable(
            ref LocationInfo locationInfo,
            Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence)
            : base(ref locationInfo, false)
        {
            this.ListOrRangePartitionSequence = listOrRangePartitionSequence;
        }

        [ExcludeFromCodeCoverage]
        protected OraOnHashPartitionedTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraOnHashPartitionedTable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location; true is passed as the error flag and the Choice keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOnHashPartitionedTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraOnHashPartitionedTable(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.OnHashPartitionedTable;

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; the Choice fills the slot itself,
        /// whichever alternative it holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return ListOrRangePartitionSequence.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        public const string NodeName = "OnHashPartitionedTable";

        /// <summary>
        /// Key for this node type, returned by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723779909576L;

        private static NodeFactory? factory;

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraOnHashPartitionedTable, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// An argument whose Kind is 0 keeps this node's current Choice; any other argument
        /// replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnHashPartitionedTable Copy(
            Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence = default,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateOnHashPartitionedTable(listOrRangePartitionSequence.Kind == 0 ? ListOrRangePartitionSequence : listOrRangePartitionSequence
            );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds with the one child passed through the replacer context.
            return OraEmit.Instance.CreateOnHashPartitionedTable(ctx.Apply(ListOrRangePartitionSequence));
        }

        /// <summary>
        /// Supplies the generic Factory with error nodes, built by the constructors that leave the
        /// child unset, and with builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOnHashPartitionedTable, Builder>
        {
            protected override OraOnHashPartitionedTable CreateErrorNode(ref LocationInfo location)
            {
                return new OraOnHashPartitionedTable(ref location);
            }
            protected override OraOnHashPartitionedTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOnHashPartitionedTable(text);
            }
            public override Builder CreateBuilder(OraOnHashPartitionedTable node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOnHashPartitionedTable>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The Choice writes itself and is the only child in the stream; CreateObject reads it
            /// back with Choice.Read.
            /// </summary>
            protected override void WriteChildren(OraOnHashPartitionedTable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.ListOrRangePartitionSequence.Serialize(ctx);
            }

            protected override OraOnHashPartitionedTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so the Choice read back is not validated.
                return new OraOnHashPartitionedTable(Zenletia.Common.AST.Choice<OraStoreIn, OraOnPartitionedTableSequence>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOnHashPartitionedTable>
        {
            public Builder(OraOnHashPartitionedTable? origin = null)
                : base(origin)
            {
                // Seeds the Choice from the origin; no ChoiceBuilder is made until
                // ListOrRangePartitionSequenceBuilder is first read.
                if (origin is not null)
                {
                    this.listOrRangePartitionSequence = origin.ListOrRangePartitionSequence;
                }
            }

            public override int TypeId => OraConstants.OnHashPartitionedTable;

            private ChoiceBuilder<OraStoreIn, OraOnPartitionedTableSequence>? listOrRangePartitionSequenceBuilder;

            /// <summary>
            /// Made on first read from the current Choice, then reused until the setter clears it.
            /// </summary>
            public ChoiceBuilder<OraStoreIn, OraOnPartitionedTableSequence> ListOrRangePartitionSequenceBuilder => listOrRangePartitionSequenceBuilder ??= CreateChoiceBuilder(this.listOrRangePartitionSequence);

            private Choice<OraStoreIn, OraOnPartitionedTableSequence> listOrRangePartitionSequence;

            public Choice<OraStoreIn, OraOnPartitionedTableSequence> ListOrRangePartitionSequence
            {
                get => this.listOrRangePartitionSequence;
                // A Choice with a null Value is refused only when there is no origin; with an
                // origin it is stored and later handed to Copy.
                set
                {
                    if (this.Origin is null && value.Value is null)
                        throw new ArgumentNullException(nameof(value), "ListOrRangePartitionSequence value can't be null.");
                    this.listOrRangePartitionSequence = value;
                    SetModified();
                    // Clearing the cached ChoiceBuilder stops a builder made from the old value
                    // from overriding the new one in BuildImpl.
                    listOrRangePartitionSequenceBuilder = null;
                }
            }

            /// <summary>
            /// If a ChoiceBuilder exists, its result wins and is written back into the field, so
            /// the stored Choice matches what was built. With an origin the result goes through
            /// Copy, where a Kind of 0 keeps the origin's child.
            /// </summary>
            protected override OraOnHashPartitionedTable BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                        listOrRangePartitionSequence: listOrRangePartitionSequenceBuilder is not null ? this.listOrRangePartitionSequence = listOrRangePartitionSequenceBuilder.Build() : listOrRangePartitionSequence,
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    // An ArgumentNullException raised while building the choice or emitting the
                    // node is turned into the builder's missing-member exception.
                    try
                    {
                        return OraEmit.Instance.OnHashPartitionedTable(
                            listOrRangePartitionSequence: listOrRangePartitionSequenceBuilder is not null ? this.listOrRangePartitionSequence = listOrRangePartitionSequenceBuilder.Build() : listOrRangePartitionSequence
                        );
                    }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }
        }
    }
}
