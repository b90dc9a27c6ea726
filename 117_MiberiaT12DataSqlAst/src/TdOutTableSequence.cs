/*
 * Models a syntax-tree node that holds exactly one child: a sequence of TdOutTable nodes. Public
 * construction rejects a null sequence, while an empty one passes. Slot reflection exposes the
 * sequence as slot 0 and lets the sequence fill the slot itself. Serialization delegates to the
 * sequence's own Serialize and Read. The Builder keeps either a plain sequence or a lazily created
 * sequence builder and prefers the builder's output when building.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdOutTableSequence : TdCompound
    {
        /// <summary>
        /// Readonly, and the only child, so every change produces a new node through Copy, Replace
        /// or Builder.
        /// </summary>
        public readonly Sequence<TdOutTable> TableSequence;

        public const string NodeName = "OutTableSequence";
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723623602904L;
        
        //--------------------------- Constructors ---------------------------//

        [ExcludeFromCodeCoverage]
        internal TdOutTableSequence(Sequence<TdOutTable> tableSequence)
            : this(MemberValidation(tableSequence) ? tableSequence : default(Sequence<TdOutTable>), 0)
        { }

        /// <summary>
        /// Evaluated inside the constructor initializer, where it throws for a null sequence before
        /// the field is set. An empty sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TdOutTable> tableSequence)
        {
            var __err__ = tableSequence == null ? "TableSequence" :
                          null;
            if (__err__ != null) throw new ArgumentNullException(__err__, "TdOutTableSequence must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only makes the signature distinct. This constructor skips validation, and
        /// CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOutTableSequence(Sequence<TdOutTable> tableSequence, int __filler)
            : base(0)
        {
            this.TableSequence = tableSequence;
        }

        [ExcludeFromCodeCoverage]
        internal TdOutTableSequence(Sequence<TdOutTable> tableSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableSequence) ? tableSequence : default(Sequence<TdOutTable>))
        { }

        /// <summary>
        /// Stores the sequence with isError false after the internal location-aware constructor has
        /// validated it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOutTableSequence(ref LocationInfo locationInfo, Sequence<TdOutTable> tableSequence)
            : base(ref locationInfo, isError: false)
        {
            this.TableSequence = tableSequence;
        }

        //------------------------ Nullable Constructor ----------------------//

        [ExcludeFromCodeCoverage]
        protected TdOutTableSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error-node constructors leave TableSequence null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOutTableSequence(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal TdOutTableSequence(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected TdOutTableSequence(PlainAtom node) : base(node) { }

        //------------------------ Reflection Data ---------------------------//

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.OutTableSequence; }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The sequence fills the slot itself rather than through slot.Fill.
                case 0: return this.TableSequence.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 1; }

        //----------------------------- Factory ------------------------------//

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdOutTableSequence, TdOutTableSequence.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOutTableSequence, TdOutTableSequence.Builder>
        {
            protected override TdOutTableSequence CreateErrorNode(ref LocationInfo location) => new(ref location);
            protected override TdOutTableSequence CreateErrorNode(Sequence<PlainAtom> text) => new(text);
            public override TdOutTableSequence.Builder CreateBuilder(TdOutTableSequence node) => new(node);
        }

        //--------------------------- Copy Method----------------------------//

        [ExcludeFromCodeCoverage]
        public TdOutTableSequence Copy(Sequence<TdOutTable> tableSequence = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null keeps the current sequence. An empty sequence is not null, so Copy(empty) does
            // replace the current one.
            var __copy__ = TdEmit.Instance.CreateOutTableSequence(
                tableSequence ?? this.TableSequence
            );
            this.TrackCopy(__copy__, trackerTokenSource);
            return __copy__;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The replacement context is applied to the sequence as a whole.
            return TdEmit.Instance.CreateOutTableSequence(
                ctx.Apply(this.TableSequence)
            );
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOutTableSequence>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdOutTableSequence node, SerializerContext ctx)
            {
                // Writes only the sequence. CreateObject reads it back with Sequence.Read in the
                // same position.
                node.TableSequence.Serialize(ctx);
            }
            protected override TdOutTableSequence CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized sequence is not null-checked.
                return new(
                    Sequence<TdOutTable>.Read(ctx)
                , 0);
            }
        }

        //----------------------------- Builder ------------------------------//
        //----->  Test Node Flavour: COPY--------------------------------------//

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOutTableSequence>
        {
            /// <summary>
            /// The plain sequence value. It is seeded from origin and replaced wholesale by the
            /// TableSequence setter.
            /// </summary>
            private Sequence<TdOutTable> tableSequence;
            /// <summary>
            /// Created only when TableSequenceBuilder is first read. Until then, edits are
            /// whole-sequence assignments.
            /// </summary>
            private SequenceBuilder<TdOutTable> tableSequenceBuilder;

            public Builder(TdOutTableSequence origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.tableSequence = origin.TableSequence;
                }
            }

            public override int TypeId => TdConstants.OutTableSequence;

            //--------- node members ---------
            public SequenceBuilder<TdOutTable> TableSequenceBuilder
            {
                // Starts from whatever tableSequence holds at that moment, so a later setter call
                // discards this builder.
                get => tableSequenceBuilder ?? (tableSequenceBuilder = CreateSequenceBuilder(tableSequence));
            }

            public Sequence<TdOutTable> TableSequence
            {
                get => tableSequence;
                set
                {
                    // Sets the value, marks the builder modified, then drops any pending sequence
                    // builder so that the new value wins at build time.
                    tableSequence = value;
                    SetModified();
                    tableSequenceBuilder = null;
                }
            }

            protected override TdOutTableSequence BuildImpl()
            {
                // Prefers the sequence builder's output and falls back to tableSequence. When both
                // are null and an origin exists, Copy receives null and keeps the origin's
                // sequence.
                if (this.Origin != null)
                {
                    return (this.Origin as TdOutTableSequence).Copy(
                        tableSequenceBuilder?.Build() ?? tableSequence,
                        this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a null sequence is passed on to TdEmit. Any
                    // ArgumentNullException it raises is rethrown below as a missing-member
                    // exception.
                    return TdEmit.Instance.OutTableSequence(
                        tableSequenceBuilder?.Build() ?? tableSequence);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
