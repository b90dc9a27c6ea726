/*
 * Wraps one entry of an alter-partition value sequence as a syntax-tree node whose only child is a
 * choice between a GPForExpr and a SqlName. The internal constructors validate the choice before
 * delegating to protected constructors that just store it. The nested Serializer uses the
 * unvalidated filler constructor, and NodeFactory uses the error-node constructors. Copy and
 * Replace emit new nodes through GPEmit rather than changing this one. The nested Builder keeps
 * its own copy of the choice, or a ChoiceBuilder for it, and applies it to an origin node or to a
 * fresh one when Build runs.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.GP.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.GP.Sql.Ast
{

    public class GPAlterPartitionChoiceValue : GPCompound
    {
        /// <summary>
        /// Validated nodes hold a choice whose inner Value is not null. Error nodes never assign
        /// this field.
        /// </summary>
        public readonly Choice<GPForExpr, SqlName> Value;

        public const string NodeName = "AlterPartitionChoiceValue";

        private static NodeFactory factory;

        private new const long uniqueKey = 639276723827827239L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<GPForExpr, SqlName> value)
        {
            string name =
            /*    */  value.Value == null ? "Value" :
            /*    */  null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name, "GPAlterPartitionChoiceValue must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs in the chain argument, so a null inner value throws before the base
        /// constructor runs. Otherwise the ternary passes value through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterPartitionChoiceValue(Choice<GPForExpr, SqlName> value) : this(MemberValidation(value) ? value : default, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPAlterPartitionChoiceValue(Choice<GPForExpr, SqlName> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default) { }

        /// <summary>
        /// Stores the choice without validation. The __filler argument only makes this signature
        /// distinct, and the Serializer passes 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartitionChoiceValue(Choice<GPForExpr, SqlName> value, int __filler) : base(0)
        {
            this.Value = value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartitionChoiceValue(ref LocationInfo locationInfo, Choice<GPForExpr, SqlName> value) : base(ref locationInfo, false)
        {
            this.Value = value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartitionChoiceValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterPartitionChoiceValue(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location: the base receives isError true and Value is left
        /// unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPAlterPartitionChoiceValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPAlterPartitionChoiceValue(PlainAtom node) : base(node) { }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.AlterPartitionChoiceValue;

        /// <summary>
        /// Index 0 is the only slot, and the choice fills it itself. Any other index throws, which
        /// matches SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Value.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<GPAlterPartitionChoiceValue, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The Kind of the passed choice decides the result: a Kind of 0 keeps the current Value,
        /// and any other Kind uses the passed choice. The new node is emitted through GPEmit and
        /// then recorded with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GPAlterPartitionChoiceValue Copy(Choice<GPForExpr, SqlName> value = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            GPAlterPartitionChoiceValue node = GPEmit.Instance.CreateAlterPartitionChoiceValue(
            /*    */value.Kind == 0 ? Value : value);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateAlterPartitionChoiceValue(ctx.Apply(Value));
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPAlterPartitionChoiceValue, Builder>
        {
            protected override GPAlterPartitionChoiceValue CreateErrorNode(ref LocationInfo location)
            {
                return new GPAlterPartitionChoiceValue(ref location);
            }

            protected override GPAlterPartitionChoiceValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPAlterPartitionChoiceValue(text);
            }

            public override Builder CreateBuilder(GPAlterPartitionChoiceValue node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPAlterPartitionChoiceValue>
        {
            public override long Key => GPAlterPartitionChoiceValue.uniqueKey;

            /// <summary>
            /// The choice writes itself, and CreateObject reads it back with Choice.Read in the
            /// same layout.
            /// </summary>
            protected override void WriteChildren(GPAlterPartitionChoiceValue node, SerializerContext ctx)
            {
                node.Value.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so a choice read from the stream is not null-checked.
            /// </summary>
            protected override GPAlterPartitionChoiceValue CreateObject(SerializerContext ctx)
            {
                return new GPAlterPartitionChoiceValue(Choice<GPForExpr, SqlName>.Read(ctx), 0);
            }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPAlterPartitionChoiceValue>
        {
            /// <summary>
            /// With an origin, the builder starts from its choice, so a build without edits reuses
            /// that choice.
            /// </summary>
            public Builder(GPAlterPartitionChoiceValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.value = origin.Value;
                }
            }

            public override int TypeId => GPConstants.AlterPartitionChoiceValue;

            private Choice<GPForExpr, SqlName> value;
            private ChoiceBuilder<GPForExpr, SqlName> valueBuilder;
            /// <summary>
            /// The choice builder is created lazily from the current value. Setting Value discards
            /// it.
            /// </summary>
            public ChoiceBuilder<GPForExpr, SqlName> ValueBuilder => valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));
            /// <summary>
            /// Without an origin, a null inner value throws at once. With an origin it is accepted.
            /// Each assignment marks the builder modified and drops ValueBuilder.
            /// </summary>
            public Choice<GPForExpr, SqlName> Value { get { return this.value; } set { if (this.Origin == null && value.Value == null) { throw new System.ArgumentNullException(nameof(value), "Value value can't be null."); } this.value = value; this.SetModified(); this.valueBuilder = null; } }

            /// <summary>
            /// When a ValueBuilder exists, its result is written back into the stored value before
            /// use, so later builds and the Value getter return it. With an origin, that choice
            /// goes through Copy, where its Kind decides whether it replaces the old one. Without
            /// an origin, GPEmit builds a fresh node, no Comments are passed, and an
            /// ArgumentNullException is rethrown as the exception from GetMissingMemberException.
            /// </summary>
            protected override GPAlterPartitionChoiceValue BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(value: valueBuilder == null ? this.value : (this.value = this.valueBuilder.Build())
                        , trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return GPEmit.Instance.AlterPartitionChoiceValue(
                    /*    */value: (this.valueBuilder == null ? this.value : (this.value = this.valueBuilder.Build())));
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
