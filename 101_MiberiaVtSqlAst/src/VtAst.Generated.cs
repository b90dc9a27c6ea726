/*
 * Defines the syntax-tree node for a partition clause used as a create-table option: the PARTITION
 * and BY keywords, a partition expression, an optional group-by clause and an optional
 * active-partition-count expression. The internal constructors check the three required members,
 * and the protected ones store them or build error nodes. Tree walkers read the children through
 * GetSlot, and Replace and Copy rebuild the node through VtEmit. The nested Serializer writes and
 * reads the five members in one fixed order. The nested Builder edits the three expression members
 * and then produces a node, either as a copy of an origin node or as a new node from VtEmit.
 */
namespace Miberia.Vt.Sql.Ast
{
    using static Zenletia.Common.AST.UncheckedConversions ;

    /// <summary> VtPartitionClauseOption AST node </summary>
    public class VtPartitionClauseOption 
        : Miberia.AnsiSql.AST.SqlCompound
        , Miberia.AnsiSql.AST.ISqlCreateTableOption
        , IVtAst
    {
        /// <summary> Name of the grammar production node </summary>
        public const string NodeName = "PartitionClauseOption";

        /// <summary> Partition token </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Partition;
        /// <summary> By token </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword By;
        /// <summary> SqlExpr </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr PartitionExpr;
        /// <summary> VtGroupByClause </summary>
        public readonly Zenletia.Common.AST.Option<VtGroupByClause> GroupByClause;
        /// <summary> SqlExpr </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> ActivePartitionCountExpr;

        /// <summary>
        /// Checks the required members first, because MemberValidation runs inside the argument
        /// list of the chained call and throws before any field is set. It then forwards to the
        /// protected constructor, whose trailing int only makes that overload distinct from this
        /// one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtPartitionClauseOption(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<VtGroupByClause> groupByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> activePartitionCountExpr)
            : this(MemberValidation(partition, by, partitionExpr) ? partition : null, by, partitionExpr, groupByClause, activePartitionCountExpr, 0) { }

        /// <summary>
        /// Reports only the first null member, in the order Partition, By, PartitionExpr. For
        /// example, if both By and PartitionExpr are null, the exception names "By". It returns
        /// true so callers can use it inside a conditional in a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlExpr partitionExpr)
        {
            // The two Option members are not checked here, since an empty Option is a valid value
            // for them.
            string paramName = (partition is null) ? "Partition" : (by is null) ? "By" : (partitionExpr is null) ? "PartitionExpr" : null;
            if (paramName is { })
                throw new System.ArgumentNullException(paramName, "VtPartitionClauseOption must not contain null members.");

            // Reaching this line means all three required members are non-null, so the caller's
            // conditional always passes partition through unchanged.
            return true;
        }

        /// <summary>
        /// Stores the members without any null check. The Serializer uses this constructor, and the
        /// checked internal constructors reach it only after validation has passed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtPartitionClauseOption(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<VtGroupByClause> groupByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> activePartitionCountExpr, int __filler)
            : base(0)
        {
            // Reading InitToken makes sure the static initializer, which reads
            // VtLanguageServices.InitToken, has run before the node is built. Each constructor of
            // this class does the same.
            _ = InitToken;
            this.Partition = partition;
            this.By = by;
            this.PartitionExpr = partitionExpr;
            this.GroupByClause = groupByClause;
            this.ActivePartitionCountExpr = activePartitionCountExpr;
        }

        /// <summary>
        /// Works like the checked constructor above, but also passes source-location information to
        /// the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtPartitionClauseOption(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<VtGroupByClause> groupByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> activePartitionCountExpr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                 ref locationInfo
                ,MemberValidation(partition, by, partitionExpr) ? partition : null
                ,by
                ,partitionExpr
                ,groupByClause
                ,activePartitionCountExpr
            ) { }

        /// <summary>
        /// Passes false as the error flag to the base class, which marks this as a normal node, not
        /// an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtPartitionClauseOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlKeyword by, Miberia.AnsiSql.AST.SqlExpr partitionExpr, Zenletia.Common.AST.Option<VtGroupByClause> groupByClause, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> activePartitionCountExpr)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Partition = partition;
            this.By = by;
            this.PartitionExpr = partitionExpr;
            this.GroupByClause = groupByClause;
            this.ActivePartitionCountExpr = activePartitionCountExpr;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself and set no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtPartitionClauseOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Builds an error node from raw text. NodeFactory uses it when parsing cannot produce a
        /// well-formed clause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtPartitionClauseOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text )
            : base ( text ) { _ = InitToken; }

        /// <summary>
        /// Builds an error node for a location. All five members stay unset, so they are null or
        /// empty Options.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtPartitionClauseOption( ref Zenletia.Common.AST.LocationInfo locationInfo )
            : base(ref locationInfo, true) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtPartitionClauseOption(Zenletia.Common.AST.PlainAtom node)
            : base(node) { _ = InitToken; }

        /// <summary>
        /// The type id returned here must equal the one in Builder.TypeId, so that a node and its
        /// builder report the same kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.PartitionClauseOption;

        /// <summary>
        /// Exposes the children in source order. Slots 0 to 2 always hold a node. Slots 3 and 4 are
        /// filled by the Option, which decides what an empty value puts in the slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
                case 0:  return slot.Fill(Cast (this.Partition));
                case 1:  return slot.Fill(Cast (this.By));
                case 2:  return slot.Fill(Cast (this.PartitionExpr));
                case 3:  return this.GroupByClause.Fill(ref slot);
                case 4:  return this.ActivePartitionCountExpr.Fill(ref slot);
                // Valid indexes are 0 through SlotCount - 1. Any other index throws.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery. Both kinds of error
        /// node go through the error-node constructors above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<VtPartitionClauseOption, Builder>
        {
            protected override VtPartitionClauseOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new VtPartitionClauseOption(ref location);
            protected override VtPartitionClauseOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new VtPartitionClauseOption(text);
            public override Builder CreateBuilder(VtPartitionClauseOption node) => new Builder(node);
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static Nodefactory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<VtPartitionClauseOption, Builder> Factory => Nodefactory ?? (Nodefactory = new NodeFactory());

        /// <summary>
        /// Keeps Partition and By from this node. For partitionExpr, null means keep the current
        /// one. The Option members are wrapped in Nullable, so null means "not given". Any Option
        /// passed explicitly, including one without a value, replaces the current member, which is
        /// how an optional part can be cleared.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public VtPartitionClauseOption Copy(
             Miberia.AnsiSql.AST.SqlExpr partitionExpr = default
            ,System.Nullable<Zenletia.Common.AST.Option<VtGroupByClause>> groupByClause = default
            ,System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>> activePartitionCountExpr = default
            ,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            // Goes through VtEmit rather than a constructor, so the copy is built the same way as
            // other emitted nodes.
            var res = VtEmit.Instance.CreatePartitionClauseOption(
                this.Partition
                ,this.By
                ,partitionExpr ?? this.PartitionExpr
                ,groupByClause is {HasValue: true, Value : var groupByClause_value} ? groupByClause_value : this.GroupByClause
                ,activePartitionCountExpr is {HasValue: true, Value : var activePartitionCountExpr_value} ? activePartitionCountExpr_value : this.ActivePartitionCountExpr
            );

            // Records the link between this node and its copy in the given tracker token source.
            this.TrackCopy(res, trackerTokenSource);

            return res;
        }

        /// <summary>
        /// Passes each of the five members through the replacer context and builds a new node from
        /// the results. A replacement that comes back null for a required member is handled by what
        /// VtEmit does with null arguments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return VtEmit.Instance.CreatePartitionClauseOption(ctx.Apply(this.Partition), ctx.Apply(this.By), ctx.Apply(this.PartitionExpr), ctx.Apply(this.GroupByClause), ctx.Apply(this.ActivePartitionCountExpr));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so serialization infrastructure can
        /// discover it. It is matched to this node type by Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<VtPartitionClauseOption>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject exactly. Swapping two
            /// lines would load members into the wrong fields.
            /// </summary>
            protected override void WriteChildren(VtPartitionClauseOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(Cast (node.Partition));
                ctx.Write(Cast (node.By));
                ctx.Write(Cast (node.PartitionExpr));
                node.GroupByClause.Serialize(ctx);
                node.ActivePartitionCountExpr.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unchecked constructor with the filler argument, so deserialized members are
            /// stored without the null check.
            /// </summary>
            protected override VtPartitionClauseOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new VtPartitionClauseOption(
                    Cast (ctx.Read())
                    ,Cast (ctx.Read())
                    ,Cast (ctx.Read())
                    ,Zenletia.Common.AST.Option<VtGroupByClause>.Read(ctx)
                    ,Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx)
                    , 0
                );
        }

        /// <summary>
        /// Tracks only the three expression members. Partition and By are not editable here: when
        /// there is an origin, BuildImpl takes them from it through Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<VtPartitionClauseOption>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> partitionExpr;
            private Zenletia.Common.AST.BaseBuilder.Member<VtGroupByClause> groupByClause;
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> activePartitionCountExpr;

            public Builder(VtPartitionClauseOption origin = default)
                : base(origin)
            {
                // With no origin, all three members start unset. Optional members are copied only
                // when the origin has a value, so an empty Option stays unset.
                if (origin is { })
                {
                    partitionExpr.Value = origin.PartitionExpr;
                    if (origin.GroupByClause.HasValue)
                    {
                        groupByClause.Value = origin.GroupByClause.Value;
                    }
                    if (origin.ActivePartitionCountExpr.HasValue)
                    {
                        activePartitionCountExpr.Value = origin.ActivePartitionCountExpr.Value;
                    }
                }
            }

            public override int TypeId => VtConstants.PartitionClauseOption;

            public Miberia.AnsiSql.AST.SqlExpr PartitionExpr
            {
                get => this.partitionExpr.Value;
                set
                {
                    // PartitionExpr is required, so a null value is rejected here. The optional
                    // members below accept null.
                    this.partitionExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PartitionExpr value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a child builder for PartitionExpr made by the given factory. GetBuilder
            /// receives the member by ref so it can attach that builder to this member.
            /// </summary>
            public TBuilder GetPartitionExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.partitionExpr);
            }
            /// <summary>
            /// Attaches an existing child builder to this member.
            /// </summary>
            public void SetPartitionExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.partitionExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns the field by ref, so the proxy reads and writes the
            /// builder's own member, not a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetPartitionExprSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static builder => ref builder.partitionExpr);
            }
            public VtGroupByClause GroupByClause
            {
                get => this.groupByClause.Value;
                set
                {
                    // Null is passed through without a check, because this member is optional.
                    this.groupByClause.SetValue(value, this);
                }
            }
            public TBuilder GetGroupByClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : VtGroupByClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<VtGroupByClause, TNode, TBuilder>(factory, ref this.groupByClause);
            }
            public void SetGroupByClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : VtGroupByClause
            {
                this.groupByClause.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<VtGroupByClause> GetGroupByClauseSlot()
            {
                return CreateMemberProxy<Builder, VtGroupByClause>(this, static builder => ref builder.groupByClause);
            }
            public Miberia.AnsiSql.AST.SqlExpr ActivePartitionCountExpr
            {
                get => this.activePartitionCountExpr.Value;
                set
                {
                    // Null is allowed here as well, since this member is optional too.
                    this.activePartitionCountExpr.SetValue(value, this);
                }
            }
            public TBuilder GetActivePartitionCountExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.activePartitionCountExpr);
            }
            public void SetActivePartitionCountExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.activePartitionCountExpr.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetActivePartitionCountExprSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static builder => ref builder.activePartitionCountExpr);
            }
            /// <summary>
            /// For each optional member, a built child builder takes precedence over the stored
            /// Value. Each result is cast to an Option and wrapped in a Nullable that has a value,
            /// so Copy replaces both optional members, even when the result is empty.
            /// </summary>
            protected override VtPartitionClauseOption BuildImpl()
            {
                // When the builder came from an existing node, it copies that node, which keeps
                // its Partition and By keywords, and passes CopyTrackerToken so the copy is
                // tracked.
                if (this.Origin is { })
                    return this.Origin.Copy(
                        this.partitionExpr.GetValue()
                        ,new System.Nullable<Zenletia.Common.AST.Option<VtGroupByClause>>((Zenletia.Common.AST.Option<VtGroupByClause>)(((Zenletia.Common.AST.IBuilder<VtGroupByClause>)this.groupByClause.Builder)?.Build() ?? this.groupByClause.Value))
                        ,new System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>>((Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>)(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlExpr>)this.activePartitionCountExpr.Builder)?.Build() ?? this.activePartitionCountExpr.Value))
                        ,this.CopyTrackerToken
                    );

                // With no origin, the node is created new and the builder's Comments are passed
                // along.
                try
                {
                    return VtEmit.Instance.PartitionClauseOption(
                        this.partitionExpr.GetValue()
                        ,((Zenletia.Common.AST.IBuilder<VtGroupByClause>)this.groupByClause.Builder)?.Build() ?? this.groupByClause.Value
                        ,((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlExpr>)this.activePartitionCountExpr.Builder)?.Build() ?? this.activePartitionCountExpr.Value
                        ,this.Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException here usually means a required member, such as
                    // PartitionExpr, was never set. It is turned into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// The key that Serializer reports to identify this node type. It must stay the same for
        /// data written with it to be read back.
        /// </summary>
        private const long uniqueKey = 639276723730590401L;

        private static readonly Zenletia.Common.Nil InitToken = VtLanguageServices.InitToken;
        private static NodeFactory Nodefactory;
        /// <summary>
        /// Links this node to the Vt language services, which are shared by every Vt node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => VtLanguageServices.Instance;
    }
}
