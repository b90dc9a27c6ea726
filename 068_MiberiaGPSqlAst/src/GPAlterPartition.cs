/*
 * Holds an alter-partition construct in the GP SQL syntax tree as a node with readonly fields: two
 * keywords and a sequence of partition-choice values. New nodes come from the validating internal
 * constructors, from GPEmit, or from the nested Builder. Copy and Replace emit a new node instead
 * of changing this one. The children keep the fixed order Alter, Partition, SeqValue, and both
 * GetSlot and the nested Serializer rely on that order. Error nodes, made by the nested
 * NodeFactory from a location or from raw text, leave all three members null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.GP.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.GP.Sql.Ast
{

    public class GPAlterPartition : GPCompound
    {
        /// <summary>
        /// These are the children in slot order 0, 1 and 2. The validating constructors reject a
        /// null in any of them, but error nodes leave all three null.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Partition;
        public readonly Sequence<GPAlterPartitionChoiceValue> SeqValue;

        public const string NodeName = "AlterPartition";

        private static NodeFactory factory;

        /// <summary>
        /// The nested Serializer returns this as its Key. The new modifier hides the uniqueKey
        /// inherited from the base class.
        /// </summary>
        private new const long uniqueKey = 639276723827825275L;

        /// <summary>
        /// MemberValidation runs inside the constructor-chain argument, so a null member throws
        /// before any base constructor runs. Because validation either returns true or throws, the
        /// ternary always passes alter through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterPartition(SqlKeyword alter, SqlKeyword partition, Sequence<GPAlterPartitionChoiceValue> seqValue) : this(MemberValidation(alter, partition, seqValue) ? alter : default, partition, seqValue,0) { }

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, a null partition together with a null seqValue gives an ArgumentNullException
        /// whose parameter name is Partition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword partition, Sequence<GPAlterPartitionChoiceValue> seqValue)
        {
            string name =
            /*    */  alter == null ? "Alter" :
            /*    */  partition == null ? "Partition" :
            /*    */  seqValue == null ? "SeqValue" :
            /*    */  null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name, "GPAlterPartition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no validation. The __filler argument is not read; it only gives this constructor a
        /// signature distinct from the internal one, and the Serializer calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartition(SqlKeyword alter, SqlKeyword partition, Sequence<GPAlterPartitionChoiceValue> seqValue, int __filler) : base(0)
        {
            this.Alter = alter;
            this.Partition = partition;
            this.SeqValue = seqValue;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterPartition(SqlKeyword alter, SqlKeyword partition, Sequence<GPAlterPartitionChoiceValue> seqValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, partition, seqValue) ? alter : default, partition, seqValue) { }

        /// <summary>
        /// A located variant that, like the one above, stores the members unchecked, passing
        /// isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartition(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword partition, Sequence<GPAlterPartitionChoiceValue> seqValue) : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Partition = partition;
            this.SeqValue = seqValue;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterPartition(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location: the base receives isError true and every member
        /// stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartition(PlainAtom node) : base(node) { }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.AlterPartition;

        /// <summary>
        /// Indices 0 and 1 fill the slot with a keyword, while index 2 lets the sequence fill the
        /// slot itself. Any index other than 0 to 2 throws, so SlotCount must stay at 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Partition);
                case 2: return SeqValue.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<GPAlterPartition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Keeps Alter and Partition and swaps in seqValue only when it is not null. The new node
        /// is emitted through GPEmit and then recorded with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GPAlterPartition Copy(Sequence<GPAlterPartitionChoiceValue> seqValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            GPAlterPartition node = GPEmit.Instance.CreateAlterPartition(
            /*    */Alter, Partition, seqValue == null ? SeqValue : seqValue);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the replacer context over each child in slot order and emits a new node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateAlterPartition(ctx.Apply(Alter), ctx.Apply(Partition), ctx.Apply(SeqValue));
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPAlterPartition, Builder>
        {
            protected override GPAlterPartition CreateErrorNode(ref LocationInfo location)
            {
                return new GPAlterPartition(ref location);
            }

            protected override GPAlterPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPAlterPartition(text);
            }

            public override Builder CreateBuilder(GPAlterPartition node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPAlterPartition>
        {
            public override long Key => GPAlterPartition.uniqueKey;

            /// <summary>
            /// This write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(GPAlterPartition node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Partition);
                node.SeqValue.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the reads happen in the order written:
            /// Alter, Partition, then SeqValue. The filler constructor skips the null checks.
            /// </summary>
            protected override GPAlterPartition CreateObject(SerializerContext ctx)
            {
                return new GPAlterPartition((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<GPAlterPartitionChoiceValue>.Read(ctx), 0);
            }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAlterPartition>
        {
            public Builder(GPAlterPartition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.seqValue = origin.SeqValue;
                }
            }

            public override int TypeId => GPConstants.AlterPartition;

            private Sequence<GPAlterPartitionChoiceValue> seqValue;
            private SequenceBuilder<GPAlterPartitionChoiceValue> seqValueBuilder;
            /// <summary>
            /// The sequence builder is created lazily from the current seqValue. Setting SeqValue
            /// discards it, so later edits start from the new sequence.
            /// </summary>
            public SequenceBuilder<GPAlterPartitionChoiceValue> SeqValueBuilder => seqValueBuilder ?? (seqValueBuilder = CreateSequenceBuilder(seqValue));
            public Sequence<GPAlterPartitionChoiceValue> SeqValue { get { return this.seqValue; } set { this.seqValue = value; this.SetModified(); this.seqValueBuilder = null; } }

            /// <summary>
            /// Uses the sequence builder's result when a builder exists and its result is not null;
            /// otherwise it uses the stored sequence. With an origin, the node is copied and keeps
            /// the origin's keywords. Without one, GPEmit creates the node together with the
            /// builder's Comments, and an ArgumentNullException is rethrown as the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override GPAlterPartition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(seqValue: this.seqValueBuilder?.Build() ?? this.seqValue
                        , trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return GPEmit.Instance.AlterPartition(
                    /*    */seqValue: (this.seqValueBuilder?.Build() ?? this.seqValue), comments: this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
