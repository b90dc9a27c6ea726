/*
 * A syntax-tree node, derived from SqlAlterIndexAction and marked ITSqlAst, with a required
 * TSqlKeyword and two optional children: an index partition and an index WITH option, each held in
 * an Option. The validating constructors check only the keyword, and the error constructors create
 * placeholder nodes through NodeFactory. Tree walkers see the three children as slots 0 to 2. Copy
 * and Replace rebuild the node through TSqlEmit, and the nested Serializer writes and reads the
 * keyword, partition and with in that order. The nested Builder edits only the two optional
 * children; it copies its origin node when one exists and otherwise emits a new node.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;    
    using Miberia.AnsiSql.AST;    
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;


    public class TSqlReorganizeAlterAction : SqlAlterIndexAction, ITSqlAst
    {
        /// <summary>
        /// Every constructor reads this field, which forces the static initializer, and with it the
        /// read of TSqlLanguageServices.InitToken, to run first.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value. Data written under it is expected in WriteChildren's
        /// keyword, partition, with layout.
        /// </summary>
        private const long uniqueKey = 639276723841894109L;

        #region Nodes

        /// <summary>
        /// Required child. Nodes from the validating constructors never hold null here.
        /// </summary>
        public readonly TSqlKeyword Reorganize;
        /// <summary>
        /// An absent Option still keeps its slot index and is still written by the Serializer.
        /// </summary>
        public readonly Option<TSqlIndexPartition> Partition;
        public readonly Option<TSqlWithIndexOption> With;

        #endregion

        public const string NodeName = "ReorganizeAlterAction";

        #region Constructors

        /// <summary>
        /// Only the keyword is checked. Partition and with pass through as given, whether present
        /// or absent.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlReorganizeAlterAction(
            TSqlKeyword reorganize,
            Option<TSqlIndexPartition> partition,
            Option<TSqlWithIndexOption> with)
             : this(MemberValidation(reorganize) ? reorganize : default, partition, with, default(int)) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TSqlKeyword reorganize)
        {
            if (null == reorganize)
                throw new ArgumentNullException("Reorganize", "TSqlReorganizeAlterAction must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int parameter only makes the signature distinct. The
        /// Serializer calls it, so a null keyword read from data is not rejected.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlReorganizeAlterAction(
            TSqlKeyword reorganize,
            Option<TSqlIndexPartition> partition,
            Option<TSqlWithIndexOption> with,
            int __filler)
             : base(0)
        {
            _ = InitToken;
            Reorganize = reorganize;
            Partition = partition;
            With = with;
        }

#nullable disable
        /// <summary>
        /// Applies the same keyword check as above and also passes the source location to the base,
        /// marking the node as not being an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlReorganizeAlterAction(
            TSqlKeyword reorganize,
            Option<TSqlIndexPartition> partition,
            Option<TSqlWithIndexOption> with, ref LocationInfo locationInfo)
             : this(ref locationInfo, MemberValidation(reorganize) ? reorganize : default, partition, with) { }

        /// <summary>
        /// Receives the keyword already checked by the internal overload and records the location
        /// through the base with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlReorganizeAlterAction(
            ref LocationInfo locationInfo,
            TSqlKeyword reorganize,
            Option<TSqlIndexPartition> partition,
            Option<TSqlWithIndexOption> with)
             : base(ref locationInfo, false)
        {
            _ = InitToken;
            Reorganize = reorganize;
            Partition = partition;
            With = with;
        }
#nullable restore

        /// <summary>
        /// The three children stay unset; only the base learns the location and the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlReorganizeAlterAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlReorganizeAlterAction(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// NodeFactory's location error node: isError is true and all children keep their default
        /// values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlReorganizeAlterAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlReorganizeAlterAction(PlainAtom node)
             : base(node) { _ = InitToken; }

        #endregion

        #region Overridden Methods
        protected override int AstType {[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return TSqlConstants.ReorganizeAlterAction; } }
        /// <summary>
        /// Slot 0 always holds the keyword. Slots 1 and 2 hand the slot to the Option, which
        /// decides how an absent value fills it. Any other index falls out of the switch and
        /// throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Reorganize);
                case 1: return Partition.Fill(ref slot);
                case 2: return With.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        protected override int SlotCount {[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlReorganizeAlterAction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Each Option? parameter defaults to null, which means keeping the current child. Passing
        /// any Option replaces that child, so Copy(with: x) keeps Partition and swaps only With.
        /// The keyword is always carried over unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlReorganizeAlterAction Copy(
            Option<TSqlIndexPartition>? partition = default,
            Option<TSqlWithIndexOption>? with = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateReorganizeAlterAction(
                Reorganize,
                partition ?? Partition,
                with ?? With);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to all three children, including the options, and emits a new node
        /// from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateReorganizeAlterAction(
                ctx.Apply(Reorganize),
                ctx.Apply(Partition),
                ctx.Apply(With));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        #endregion

        #region NodeFactory

        /// <summary>
        /// Supplies error nodes and builders to the generic factory using this type's non-public
        /// constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlReorganizeAlterAction, Builder>
        {
            protected override TSqlReorganizeAlterAction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlReorganizeAlterAction(ref location);
            }

            protected override TSqlReorganizeAlterAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlReorganizeAlterAction(text);
            }

            public override Builder CreateBuilder(TSqlReorganizeAlterAction node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        /// <summary>
        /// Writes the keyword, then each Option through its own Serialize. CreateObject reads in
        /// exactly that order, so changing one side alone breaks round-tripping.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlReorganizeAlterAction>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlReorganizeAlterAction node, SerializerContext ctx)
            {
                ctx.Write(node.Reorganize);
                node.Partition.Serialize(ctx);
                node.With.Serialize(ctx);
            }

            protected override TSqlReorganizeAlterAction CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, which keeps these three reads in the order
                // they were written.
                return new TSqlReorganizeAlterAction((TSqlKeyword)ctx.Read(), Option<TSqlIndexPartition>.Read(ctx), Option<TSqlWithIndexOption>.Read(ctx), default(int));
            }

        }

        /// <summary>
        /// Builder for TSqlReorganizeAlterAction class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlReorganizeAlterAction>
        {
            /// <summary>
            /// There is no member for the keyword. BuildImpl takes it from Origin when one exists,
            /// and otherwise the emit call receives no keyword argument.
            /// </summary>
            private Member<TSqlIndexPartition> partition;
            private Member<TSqlWithIndexOption> @with;

            /// <summary>
            /// Copies only the options present on the origin; absent ones stay unset in the
            /// builder.
            /// </summary>
            public Builder(TSqlReorganizeAlterAction origin = default)
            : base(origin)
            {
                if (null != origin)
                {
                    if (origin.Partition.HasValue) { this.partition.Value = origin.Partition.Value; }
                    if (origin.With.HasValue) { this.with.Value = origin.With.Value; }
                }
            }

            public override int TypeId { get { return TSqlConstants.ReorganizeAlterAction; } }

            #region Properties


            #region Partition

            /// <summary>
            /// Unlike the keyword, this child is optional, so the setter accepts null.
            /// </summary>
            public TSqlIndexPartition Partition
            {
                get { return this.partition.Value; }
                set { this.partition.SetValue(value, this); }
            }

            public TBuilder GetPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlIndexPartition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.partition);
            }
            /// <summary>
            /// Shortcut for the generic overload, using TSqlIndexPartition.Factory and its standard
            /// builder type.
            /// </summary>
            public TSqlIndexPartition.Builder GetPartitionBuilder()
            {
                return GetPartitionBuilder<TSqlIndexPartition, TSqlIndexPartition.Builder>(TSqlIndexPartition.Factory);
            }

            public void SetPartitionBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : TSqlIndexPartition
            {
                this.partition.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlIndexPartition> GetPartitionSlot()
            {
                // The accessor is created once and cached. The static lambda returns a reference
                // to the member, so the proxy edits the builder's own field.
                return CreateMemberProxy(this, Accessors.PartitionAccessor ??= new(static builder => ref builder.partition));
            }

            #endregion

            #region With

            public TSqlWithIndexOption With
            {
                get { return this.with.Value; }
                set { this.with.SetValue(value, this); }
            }

            public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlWithIndexOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.with);
            }
            /// <summary>
            /// Shortcut for the generic overload, using TSqlWithIndexOption.Factory and its
            /// standard builder type.
            /// </summary>
            public TSqlWithIndexOption.Builder GetWithBuilder()
            {
                return GetWithBuilder<TSqlWithIndexOption, TSqlWithIndexOption.Builder>(TSqlWithIndexOption.Factory);
            }

            public void SetWithBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : TSqlWithIndexOption
            {
                this.with.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlWithIndexOption> GetWithSlot()
            {
                // Same cached-accessor pattern as the partition slot, but it returns a reference
                // to the with member.
                return CreateMemberProxy(this, Accessors.WithAccessor ??= new(static builder => ref builder.with));
            }

            [System.Serializable]
            static class Accessors
            {
                public static MemberAccessor<TSqlIndexPartition, Builder> PartitionAccessor;
                public static MemberAccessor<TSqlWithIndexOption, Builder> WithAccessor;
            }
            #endregion

            #endregion

            #region Methods

            /// <summary>
            /// With an origin, the node is rebuilt through Origin.Copy. Both options are passed as
            /// non-null Option values, so the builder's current values always replace the origin's
            /// rather than falling back to them. The keyword comes from the origin, and copy
            /// tracking uses CopyTrackerToken. This path sits outside the try, so an
            /// ArgumentNullException here is not converted.
            /// </summary>
            protected override TSqlReorganizeAlterAction BuildImpl()
            {
                if (null != Origin)
                {
                    return Origin.Copy(
                        partition: Option.New<TSqlIndexPartition>(
                            this.partition.Builder?.Build() ?? this.partition.Value),
                        with: Option.New<TSqlWithIndexOption>(
                            this.with.Builder?.Build() ?? this.with.Value),
                        trackerTokenSource: CopyTrackerToken);
                }
                // Without an origin, a new node is emitted from the two values and the builder's
                // Comments. A nested builder again takes priority over a stored value, and an
                // ArgumentNullException becomes the missing-member exception.
                try
                {
                    return TSqlEmit.Instance.ReorganizeAlterAction(
                        this.partition.Builder?.Build() ?? this.partition.Value,
                        this.with.Builder?.Build() ?? this.with.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

    }
}
