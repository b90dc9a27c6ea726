/*
 * Holds an immutable syntax-tree node made of a truncate keyword, an optional default keyword, a
 * partition keyword and an optional choice value. Internal constructors check the two required
 * keywords and chain to protected constructors that only assign fields, while the error-node
 * constructors leave the children unassigned. GetSlot, SlotCount and the nested Serializer all
 * walk the four children in the same order. Copy and Replace rebuild the node through GPEmit. The
 * nested Builder models the optional keyword as a nullable bool and the value as a Member, and
 * turns them back into a node on Build.
 */
namespace Miberia.GP.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    public class GPTruncatePartition : GPPartitionAction
    {
        public readonly SqlKeyword Truncate;
        /// <summary>
        /// Optional children; MemberValidation does not check them, and an empty Option is a valid
        /// state.
        /// </summary>
        public readonly Option<SqlKeyword> Default;
        public readonly SqlKeyword Partition;
        public readonly Option<GPAlterPartitionChoiceValue> Value;

        public const string NodeName = "TruncatePartition";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723827864380L;

        /// <summary>
        /// Validation runs in the constructor initializer, before any field is set; the trailing 0
        /// selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPTruncatePartition(
            SqlKeyword truncate
            , Option<SqlKeyword> @default
            , SqlKeyword partition
            , Option<GPAlterPartitionChoiceValue> value)
            : this(
            MemberValidation(truncate, partition) ? truncate : null
            , @default
            , partition
            , value
            , 0)
        {
        }

        /// <summary>
        /// Only Truncate and Partition are required, and the first null in that order is reported,
        /// so both null gives "Truncate".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword truncate
            , SqlKeyword partition)
        {
            string param = truncate == null ? "Truncate" : partition == null ? "Partition" : null;
            if (param != null)
            {
                throw new ArgumentNullException(param, "GPTruncatePartition must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without checks and is also used by Serializer.CreateObject. The int is never
        /// read and only separates this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPTruncatePartition(
            SqlKeyword truncate
            , Option<SqlKeyword> @default
            , SqlKeyword partition
            , Option<GPAlterPartitionChoiceValue> value
            , int __filler)
            : base(0)
        {
            this.Truncate = truncate;
            this.Default = @default;
            this.Partition = partition;
            this.Value = value;
        }

        /// <summary>
        /// Validates like the four-argument constructor and records the location, which is passed
        /// to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPTruncatePartition(
            SqlKeyword truncate
            , Option<SqlKeyword> @default
            , SqlKeyword partition
            , Option<GPAlterPartitionChoiceValue> value
            , ref LocationInfo locationInfo)
            : this(
            ref locationInfo
            , MemberValidation(truncate, partition) ? truncate : null
            , @default
            , partition
            , value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPTruncatePartition(
            ref LocationInfo locationInfo
            , SqlKeyword truncate
            , Option<SqlKeyword> @default
            , SqlKeyword partition
            , Option<GPAlterPartitionChoiceValue> value)
            : base(ref locationInfo, false)
        {
            this.Truncate = truncate;
            this.Default = @default;
            this.Partition = partition;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected GPTruncatePartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal GPTruncatePartition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError true; NodeFactory uses this overload and the text
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPTruncatePartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPTruncatePartition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.TruncatePartition; }
        }

        /// <summary>
        /// Slots 0 to 3 follow field order and WriteChildren order. The two optional children fill
        /// through Option.Fill, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Truncate);
                case 1:
                    return this.Default.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Partition);
                case 3:
                    return this.Value.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Created lazily on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPTruncatePartition, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public GPTruncatePartition Copy(
            bool? @default = null
            , Option<GPAlterPartitionChoiceValue>? value = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var emitResult = GPEmit.Instance.CreateTruncatePartition(
                this.Truncate
                , @default.HasValue ? @default.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Default : (Option<SqlKeyword>)Option.Empty : this.Default
                , this.Partition
                , value.HasValue ? value.Value : this.Value);

            this.TrackCopy(emitResult, trackerTokenSource);
            return emitResult;
        }

        /// <summary>
        /// Applies ctx to every child, optional ones included, and rebuilds the node through
        /// GPEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateTruncatePartition(
                ctx.Apply(this.Truncate)
                , ctx.Apply(this.Default)
                , ctx.Apply(this.Partition)
                , ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPTruncatePartition, Builder>
        {
            protected override GPTruncatePartition CreateErrorNode(
                ref LocationInfo location)
            {
                return new GPTruncatePartition(ref location);
            }

            protected override GPTruncatePartition CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new GPTruncatePartition(text);
            }

            public override Builder CreateBuilder(GPTruncatePartition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF so that composition can find it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPTruncatePartition>
        {
            public override long Key
            {
                get { return GPTruncatePartition.uniqueKey; }
            }

            protected override void WriteChildren(
                GPTruncatePartition node
                , SerializerContext ctx)
            {
                ctx.Write(node.Truncate);
                node.Default.Serialize(ctx);
                ctx.Write(node.Partition);
                node.Value.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them, using Option.Read for the
            /// optional ones, then calls the unchecked constructor.
            /// </summary>
            protected override GPTruncatePartition CreateObject(
                SerializerContext ctx)
            {
                return new GPTruncatePartition(
                    (SqlKeyword)ctx.Read()
                    , Option<SqlKeyword>.Read(ctx)
                    , (SqlKeyword)ctx.Read()
                    , Option<GPAlterPartitionChoiceValue>.Read(ctx)
                    , 0);
            }
        }

        /// <summary>
        /// Holds only the optional parts: the default keyword as a bool? and the value as a Member.
        /// The required keywords come from the origin on a copy, or from GPEmit on a fresh build.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPTruncatePartition>
        {

            private bool? @default;
            private BaseBuilder.Member<GPAlterPartitionChoiceValue> value;

            public Builder(GPTruncatePartition origin = null)
                : base(origin)
            {
                // Sets @default to true only when the origin has the keyword. Otherwise it stays
                // null, which Copy reads as keep; keeping an absent keyword leaves it absent.
                if (origin != null)
                {
                    if (origin.Default.HasValue)
                    {
                        this.@default = origin.Default.HasValue;
                    }
                    if (origin.Value.HasValue)
                    {
                        this.value.Value = origin.Value.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return GPConstants.TruncatePartition; }
            }

            public bool? Default
            {
                get { return this.@default; }
                // This is a plain field rather than a Member, so the change is reported through
                // SetModified.
                set
                {
                    this.@default = value;
                    this.SetModified();
                }
            }

            public GPAlterPartitionChoiceValue Value
            {
                get { return this.value.Value; }
                // Accepts null, since Value is optional.
                set { this.value.SetValue(value, this); }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPAlterPartitionChoiceValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.value);
            }

            public GPAlterPartitionChoiceValue.Builder GetValueBuilder()
            {
                return this.GetValueBuilder(GPAlterPartitionChoiceValue.Factory);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPAlterPartitionChoiceValue
            {
                this.value.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda gives the proxy the builder's own field rather than a copy.
            /// </summary>
            public MemberProxy<GPAlterPartitionChoiceValue> GetValueSlot()
            {
                return CreateMemberProxy(
                    this,
                    b => ref b.value);
            }

            protected override GPTruncatePartition BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(@default, Option.New(this.value.Builder?.Build() ?? this.value.Value), CopyTrackerToken);
                }
                try
                {
                    return GPEmit.Instance.TruncatePartition(@default, this.value.Builder?.Build() ?? this.value.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
