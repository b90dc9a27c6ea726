/*
 * Represents a Db2 partitioning clause as an immutable node with four children in a fixed order:
 * the partition keyword, BY, an optional RANGE keyword and the range partition spec. Copy, Replace
 * and the nested Builder never change a node; they emit a new one through Db2Emit. The internal
 * constructors reject a null Partition, By or RangePartitionSpec. The serializer rebuilds nodes
 * through the filler constructor, which does no checks. GetSlot and SlotCount expose the same four
 * children by index for generic tree walks.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2PartitioningClause : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, IDb2Ast
    {
        public readonly Db2PartitionKeyword Partition;
        public readonly SqlKeyword By;
        /// <summary>
        /// This is the only child allowed to be absent: an empty Option means the clause has no
        /// RANGE keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Range;
        public readonly Db2RangePartitionSpec RangePartitionSpec;

        public const string NodeName = "PartitioningClause";

        private static readonly Nil InitToken;
        /// <summary>
        /// Identifies this node type in serialized data through Serializer.Key, so changing it
        /// would stop existing data from matching this serializer.
        /// </summary>
        private const long uniqueKey = 639276723740177622L;

        /// <summary>
        /// Runs once, before the first instance or static member use, and caches
        /// Db2LanguageServices.InitToken.
        /// </summary>
        static Db2PartitioningClause()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        private static Db2PartitioningClause.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2PartitioningClause, Db2PartitioningClause.Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2PartitioningClause, Db2PartitioningClause.Builder>
        {
            /// <summary>
            /// Error nodes carry only a location or raw text, and their child fields keep their
            /// defaults.
            /// </summary>
            protected override Db2PartitioningClause CreateErrorNode(ref LocationInfo location) => new Db2PartitioningClause(ref location);

            protected override Db2PartitioningClause CreateErrorNode(Sequence<PlainAtom> text) => new Db2PartitioningClause(text);

            public override Db2PartitioningClause.Builder CreateBuilder(Db2PartitioningClause node) => new Db2PartitioningClause.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2PartitioningClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: Partition, By, Range,
            /// RangePartitionSpec. Range serializes itself, so an empty option is written too.
            /// </summary>
            protected override void WriteChildren(Db2PartitioningClause node, SerializerContext ctx)
            {
                ctx.Write<Db2PartitionKeyword>(node.Partition);
                ctx.Write<SqlKeyword>(node.By);
                node.Range.Serialize(ctx);
                ctx.Write<Db2RangePartitionSpec>(node.RangePartitionSpec);
            }

            /// <summary>
            /// The trailing 0 selects the filler constructor, so deserialized nodes skip
            /// MemberValidation.
            /// </summary>
            protected override Db2PartitioningClause CreateObject(SerializerContext ctx) => new(
                (Db2PartitionKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                Option<SqlKeyword>.Read(ctx),
                (Db2RangePartitionSpec)ctx.Read(),
                0);
        }

        [ExcludeFromCodeCoverage]
        public Db2PartitioningClause Copy(Db2PartitionKeyword partition = null, bool? range = null, Db2RangePartitionSpec rangePartitionSpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var t = Db2Emit.Instance.CreatePartitioningClause((partition == null) ? this.Partition : partition,
                                           By,
                                           (range == null) ? Range : (range.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Range : Option.Empty),
                                           (rangePartitionSpec == null) ? RangePartitionSpec : rangePartitionSpec);
            TrackCopy(t, trackerTokenSource);
            return t;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => Db2Emit.Instance.CreatePartitioningClause(ctx.Apply(this.Partition), ctx.Apply(By), ctx.Apply(Range), ctx.Apply(RangePartitionSpec));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;


        // Eclipse Formatter Tag OFF
        #region Copy Ctors

        [ExcludeFromCodeCoverage]
        internal Db2PartitioningClause(Db2PartitionKeyword partition, SqlKeyword by, Option<SqlKeyword> range, Db2RangePartitionSpec rangePartitionSpec)
            : this(MemberValidation(partition, by, rangePartitionSpec) ? partition : default, by, range, rangePartitionSpec, 0)
        { }

        /// <summary>
        /// Checks Partition, By, then RangePartitionSpec, and throws ArgumentNullException naming
        /// the first null one; Range is an Option and is not checked. It returns true only so it
        /// can run inside a constructor initializer, where the ternary then passes partition on
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2PartitionKeyword partition, SqlKeyword by, Db2RangePartitionSpec rangePartitionSpec)
        {
            var p = partition == null ? "Partition" : by == null ? "By" : rangePartitionSpec == null ? "RangePartitionSpec" : default(string);
            if (p != null) throw new ArgumentNullException(p, "Db2PartitioningClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children exactly as given, with no null checks; the int only distinguishes
        /// this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitioningClause(Db2PartitionKeyword partition, SqlKeyword by, Option<SqlKeyword> range, Db2RangePartitionSpec rangePartitionSpec, int __filler)
            : base(default(int))
        {
            _ = InitToken;
            Partition = partition;
            By = by;
            Range = range;
            RangePartitionSpec = rangePartitionSpec;
        }

        /// <summary>
        /// Like the unlocated internal constructor, it validates first, but it also keeps the
        /// source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2PartitioningClause(Db2PartitionKeyword partition, SqlKeyword by, Option<SqlKeyword> range, Db2RangePartitionSpec rangePartitionSpec, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition, by, rangePartitionSpec) ? partition : default, by, range, rangePartitionSpec)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2PartitioningClause(ref LocationInfo locationInfo, Db2PartitionKeyword partition, SqlKeyword by, Option<SqlKeyword> range, Db2RangePartitionSpec rangePartitionSpec)
            : base (ref locationInfo, false)
        {
            _ = InitToken;
            Partition = partition;
            By = by;
            Range = range;
            RangePartitionSpec = rangePartitionSpec;
        }

        /// <summary>
        /// Sets only the location and error flag; the child fields keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitioningClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        #endregion Copy Ctors

        #region Error Ctors

        /// <summary>
        /// Builds an error node from raw text whose child fields keep their defaults, so code
        /// reading one must not assume Partition or By is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2PartitioningClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2PartitioningClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        #endregion Error Ctors

        #region Wild Card Ctors

        /// <summary>
        /// Wraps a PlainAtom as a wildcard node; the child fields keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitioningClause(PlainAtom node) : base(node) { _ = InitToken;}

        #endregion Wild Card Ctors

        // Eclipse Formatter Tag ON

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.PartitioningClause;

        /// <summary>
        /// Maps index 0 to 3 to the children in the same order used for serialization. Index 2 lets
        /// the Option fill the slot itself, which covers an empty Range. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Partition);
                case 1: return slot.Fill(By);
                case 2: return Range.Fill(ref slot);
                case 3: return slot.Fill(RangePartitionSpec);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Mutable staging area for a new or changed clause. When Origin is set, an unset or null
        /// member means the origin's child is kept. BY has no property here, so Build never
        /// receives a value for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2PartitioningClause>
        {
            private Db2PartitionKeyword partition;
            public Db2PartitionKeyword Partition
            {
                get => partition;
                set
                {
                    // Null is accepted only when editing an Origin, where Copy reads it as keeping
                    // the origin's Partition.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Partition value can't be null.");
                    partition = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Has the same three states as Copy's range: null keeps the origin's Range, true adds
            /// RANGE and false removes it.
            /// </summary>
            private bool? range;
            public bool? Range
            {
                get => range;
                set
                {
                    range = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Holds either a finished spec or a nested builder; BuildImpl uses the builder's Build
            /// result when a builder is present and otherwise uses Value.
            /// </summary>
            private Member<Db2RangePartitionSpec> rangePartitionSpec;

            public Db2RangePartitionSpec RangePartitionSpec
            {
                get => rangePartitionSpec.Value;
                // Null is always rejected, even when editing an Origin.
                set => rangePartitionSpec.SetValue(value ?? throw new ArgumentNullException("value", "RangePartitionSpec value can't be null."), this);
            }

            public TBuilder GetRangePartitionSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Db2RangePartitionSpec
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
             => ((IBaseBuilder)this).GetBuilder(factory, ref rangePartitionSpec);
            public Db2RangePartitionSpec.Builder GetRangePartitionSpecBuilder()
        => GetRangePartitionSpecBuilder<Db2RangePartitionSpec, Db2RangePartitionSpec.Builder>(Db2RangePartitionSpec.Factory);

            public void SetRangePartitionSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2RangePartitionSpec
                => rangePartitionSpec.SetBuilder(builder, this);

            /// <summary>
            /// Gives generic slot-editing code by-reference access to the rangePartitionSpec
            /// member.
            /// </summary>
            public MemberProxy<Db2RangePartitionSpec> GetRangePartitionSpecSlot()
                => BaseBuilder.CreateMemberProxy(this, builder => ref builder.rangePartitionSpec);

            public Builder(Db2PartitioningClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    partition = origin.Partition;
                    // range becomes true only when the origin has a RANGE keyword. Otherwise it
                    // stays null, which Copy reads as keeping the origin's empty Range.
                    if (origin.Range.HasValue) range = origin.Range.HasValue;
                    this.rangePartitionSpec.Value = origin.RangePartitionSpec;
                }
            }

            public override int TypeId => Db2Constants.PartitioningClause;

            protected override Db2PartitioningClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Hands the staged values to Copy; a null partition or range keeps the
                    // origin's value, and By always comes from the origin.
                    return Origin.Copy(partition, range: this.range, rangePartitionSpec: this.rangePartitionSpec.Builder?.Build() ?? this.rangePartitionSpec.Value, trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // With no origin there is nothing to fall back on, so any
                    // ArgumentNullException raised while emitting is rethrown as the exception
                    // GetMissingMemberException builds.
                    return Db2Emit.Instance.PartitioningClause(partition, this.range, this.rangePartitionSpec.Builder?.Build() ?? this.rangePartitionSpec.Value, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
