/*
 * Represents a DROP STATISTICS statement as an immutable syntax-tree node with five children: the
 * DROP keyword, a statistics clause, a comma-separated list of collect expressions, an optional ON
 * keyword and a temporary clause. The internal constructors null-check every child except On and
 * then hand off to protected constructors that only store the values. Error-node constructors
 * leave the children unset. Tree walkers reach the children by slot index 0 to 4, and the
 * serializer writes and reads them in that same order. Edits go through a Builder that either
 * copies an existing node through Copy or emits a new one through TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Also implements ISqlStatisticsStat, whose StatisticsOperation this node answers with a fixed
    /// value.
    /// </summary>
    public class TdDropStatistics : SqlDataDefinitionLanguage, IT12DataAst, ISqlStatisticsStat
    {
        public const string NodeName = "DropStatistics";
        /// <summary>
        /// Returned as the Serializer's Key, so this node type can be told apart from others in a
        /// serialized stream; changing it would stop earlier streams from matching this type.
        /// </summary>
        private const long uniqueKey = 639276723624278759L;
        public readonly SqlKeyword Drop;
        public readonly TdStatisticsStat Statistics;
        public readonly Sequence<TdCollectExpr, SqlComma> IndexAll;
        /// <summary>
        /// The only child that MemberValidation does not null-check; an empty option means the
        /// statement has no ON keyword.
        /// </summary>
        public readonly Option<SqlKeyword> On;
        public readonly TdTemporary CollectOnTemporary;
        /// <summary>
        /// Fixed at "DROP" whatever the children hold.
        /// </summary>
        public string StatisticsOperation
        {
            get
            {
                return "DROP";
            }
        }
        #region Base implementation
        /// <summary>
        /// Each constructor reads this field, so this class's static initializer, and with it the
        /// read of TdLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        /// <summary>
        /// MemberValidation either throws or returns true, so drop passes through unchanged. The
        /// trailing 0 only selects the protected storing overload by its extra int parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDropStatistics(SqlKeyword drop, TdStatisticsStat statistics, Sequence<TdCollectExpr, SqlComma> indexAll, Option<SqlKeyword> on, TdTemporary collectOnTemporary)
            : this(MemberValidation(drop, statistics, indexAll, collectOnTemporary) ? drop : null, statistics, indexAll, on, collectOnTemporary, 0)
        {
        }

        /// <summary>
        /// Checks drop, statistics, indexAll and collectOnTemporary in that order and throws
        /// ArgumentNullException naming the first null member. It returns a bool so that it can run
        /// inside a constructor-chain expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, TdStatisticsStat statistics, Sequence<TdCollectExpr, SqlComma> indexAll, TdTemporary collectOnTemporary)
        {
            if (drop == null)
                throw new System.ArgumentNullException("Drop", "TdDropStatistics must not contain null members.");
            if (statistics == null)
                throw new System.ArgumentNullException("Statistics", "TdDropStatistics must not contain null members.");
            if (indexAll == null)
                throw new System.ArgumentNullException("IndexAll", "TdDropStatistics must not contain null members.");
            if (collectOnTemporary == null)
                throw new System.ArgumentNullException("CollectOnTemporary", "TdDropStatistics must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without validation and passes 0 to the base. The Serializer calls it
        /// directly, so deserialized nodes skip the null checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropStatistics(SqlKeyword drop, TdStatisticsStat statistics, Sequence<TdCollectExpr, SqlComma> indexAll, Option<SqlKeyword> on, TdTemporary collectOnTemporary, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Drop = drop;
            this.Statistics = statistics;
            this.IndexAll = indexAll;
            this.On = on;
            this.CollectOnTemporary = collectOnTemporary;
        }
        /// <summary>
        /// Same validation as the location-free overload; the validated values are then forwarded
        /// to the protected constructor that records the source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDropStatistics(SqlKeyword drop, TdStatisticsStat statistics, Sequence<TdCollectExpr, SqlComma> indexAll, Option<SqlKeyword> on, TdTemporary collectOnTemporary, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, statistics, indexAll, collectOnTemporary) ? drop : null, statistics, indexAll, on, collectOnTemporary)
        {
        }

        /// <summary>
        /// Passes false as the base's error flag, unlike the location-only constructor, which
        /// passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropStatistics(ref LocationInfo locationInfo, SqlKeyword drop, TdStatisticsStat statistics, Sequence<TdCollectExpr, SqlComma> indexAll, Option<SqlKeyword> on, TdTemporary collectOnTemporary)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Drop = drop;
            this.Statistics = statistics;
            this.IndexAll = indexAll;
            this.On = on;
            this.CollectOnTemporary = collectOnTemporary;
        }

        /// <summary>
        /// Leaves every child unset, so slot access on such a node returns whatever the unset
        /// fields hold.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropStatistics(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; no children are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdDropStatistics(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// NodeFactory uses this to build an error node at a location; it passes true as the base's
        /// error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdDropStatistics(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropStatistics(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Matches Builder.TypeId, so a node and its builder report the same type constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.DropStatistics;
            }
        }
        /// <summary>
        /// Exposes the children in declaration order. The sequence and the option fill the slot
        /// themselves, while the other three are cast and passed to slot.Fill. Any index outside 0
        /// to 4 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Drop);
                case 1:
                    return slot.Fill((ICompound)this.Statistics);
                case 2:
                    return this.IndexAll.Fill(ref slot);
                case 3:
                    return this.On.Fill(ref slot);
                case 4:
                    return slot.Fill((ICompound)this.CollectOnTemporary);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        /// <summary>
        /// Created on first access of Factory and cached for later calls.
        /// </summary>
        private static TdDropStatistics.NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdDropStatistics, TdDropStatistics.Builder> Factory
        {
            get
            {
                return TdDropStatistics.factory ?? (TdDropStatistics.factory = new TdDropStatistics.NodeFactory());
            }
        }
        /// <summary>
        /// Creates error nodes from a location or from text, and creates builders seeded from an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdDropStatistics, TdDropStatistics.Builder>
        {
            protected override TdDropStatistics CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropStatistics(ref location);
            }
            protected override TdDropStatistics CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropStatistics(text);
            }
            public override TdDropStatistics.Builder CreateBuilder(TdDropStatistics node)
            {
                return new TdDropStatistics.Builder(node);
            }
        }
        /// <summary>
        /// The Export attribute publishes this as an ISerializerDelegate for MEF composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<TdDropStatistics>
        {
            public override long Key
            {
                get
                {
                    return TdDropStatistics.uniqueKey;
                }
            }
            /// <summary>
            /// The write order here must match the read order in CreateObject, or children would be
            /// read into the wrong members.
            /// </summary>
            protected override void WriteChildren(TdDropStatistics node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Statistics);
                SequenceExt.Serialize(node.IndexAll, ctx);
                node.On.Serialize(ctx);
                ctx.Write(node.CollectOnTemporary);
            }

            /// <summary>
            /// Reads the children back in write order and uses the non-validating constructor, so a
            /// null written out is restored as null.
            /// </summary>
            protected override TdDropStatistics CreateObject(SerializerContext ctx)
            {
                return new TdDropStatistics((SqlKeyword)ctx.Read(), (TdStatisticsStat)ctx.Read(), Sequence<TdCollectExpr, SqlComma>.Read(ctx), Option<SqlKeyword>.Read(ctx), (TdTemporary)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Holds editable values for every child except Drop. Copy always reuses the origin's
        /// keyword, and the emit path receives no keyword from here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropStatistics>
        {
            private BaseBuilder.Member<TdStatisticsStat> statistics;
            private Sequence<TdCollectExpr, SqlComma> indexAll;
            private SequenceBuilder<TdCollectExpr, SqlComma> indexAllBuilder;
            /// <summary>
            /// A three-state flag rather than a keyword: null means "leave as is", true means "add
            /// ON" and false means "remove ON".
            /// </summary>
            private bool? on;
            private BaseBuilder.Member<TdTemporary> collectOnTemporary;
            public Builder(TdDropStatistics origin = null)
                : base(origin)
            {
                if (origin == null)
                {
                    return;
                }
                this.statistics.Value = origin.Statistics;
                this.indexAll = origin.IndexAll;
                // An origin with an ON keyword sets on to true. An origin without one leaves on
                // null, which Copy reads as "keep the origin's empty On".
                if (origin.On.HasValue)
                {
                    // Always true inside this branch.
                    bool hasValue = origin.On.HasValue;
                    this.on = new bool?(hasValue);
                }
                this.collectOnTemporary.Value = origin.CollectOnTemporary;
            }

            public override int TypeId
            {
                get { return TdConstants.DropStatistics; }
            }
            public TdStatisticsStat Statistics
            {
                get { return this.statistics.Value; }
                set
                {
                    if (value == null)
                        throw new ArgumentNullException("value", "Statistics value can't be null.");
                    this.statistics.SetValue(value, this);
                }
            }
            public TBuilder GetStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdStatisticsStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdStatisticsStat, TNode, TBuilder>(factory, ref this.statistics);
            }
            public void SetStatisticsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdStatisticsStat
            {
                this.statistics.SetBuilder((IAstBuilder<TdStatisticsStat>)builder, this);
            }
            public MemberProxy<TdStatisticsStat> GetStatisticsSlot()
            {
                return BaseBuilder.CreateMemberProxy<TdDropStatistics.Builder, TdStatisticsStat>(this, (TdDropStatistics.Builder builder) => ref builder.statistics);
            }
            public SequenceBuilder<TdCollectExpr, SqlComma> IndexAllBuilder
            {
                get
                {
                    // Built on first access from the current indexAll. After that, BuildImpl uses
                    // this builder's result and ignores the indexAll field.
                    return this.indexAllBuilder ?? (this.indexAllBuilder = base.CreateSequenceBuilder<TdCollectExpr, SqlComma>(this.indexAll));
                }
            }
            public bool? On
            {
                get { return this.on; }
                set
                {
                    this.on = value;
                    // Marks the builder as changed through its base.
                    this.SetModified();
                }
            }
            /// <summary>
            /// Setting a new sequence also drops any sequence builder, so BuildImpl uses the new
            /// value and not stale builder content.
            /// </summary>
            public Sequence<TdCollectExpr, SqlComma> IndexAll
            {
                get { return this.indexAll; }
                set
                {
                    this.indexAll = value;
                    this.SetModified();
                    this.indexAllBuilder = null;
                }
            }
            public TdTemporary CollectOnTemporary
            {
                get { return this.collectOnTemporary.Value; }
                set
                {
                    // Rejects null here because Copy and the emit path both need a temporary
                    // clause.
                    if (value == null)
                        throw new ArgumentNullException("value", "CollectOnTemporary value can't be null.");
                    this.collectOnTemporary.SetValue(value, this);
                }
            }
            public TBuilder GetCollectOnTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTemporary where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdTemporary, TNode, TBuilder>(factory, ref this.collectOnTemporary);
            }
            public void SetCollectOnTemporaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTemporary
            {
                this.collectOnTemporary.SetBuilder((IAstBuilder<TdTemporary>)builder, this);
            }
            public MemberProxy<TdTemporary> GetCollectOnTemporarySlot()
            {
                return BaseBuilder.CreateMemberProxy<TdDropStatistics.Builder, TdTemporary>(this, (TdDropStatistics.Builder builder) => ref builder.collectOnTemporary);
            }
            /// <summary>
            /// With an origin, the node is rebuilt through Copy, and the builder's copy-tracker
            /// token links the copy to the original. Without one, a new node is emitted from the
            /// builder's values.
            /// </summary>
            protected override TdDropStatistics BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.statistics.GetValue(), this.indexAllBuilder != null ? this.indexAllBuilder.Build() : this.indexAll, this.on, this.collectOnTemporary.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    // The comments collected on the builder are passed to the emitter along with
                    // the children.
                    return TdEmit.Instance.DropStatistics(this.statistics.GetValue(), this.collectOnTemporary.GetValue(), this.indexAllBuilder != null ? this.indexAllBuilder.Build() : this.indexAll, this.on, base.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts a null child reported by the emitter into the builder's
                    // missing-member exception.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
        #endregion
        /// <summary>
        /// A null argument keeps the current child, and Drop is always kept. For on, null keeps
        /// this.On, true inserts Keyword.On and false gives an empty option. For example, Copy(on:
        /// false) on a node with ON returns a node without it. The copy is then registered with the
        /// tracker source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDropStatistics Copy(TdStatisticsStat statistics = null, Sequence<TdCollectExpr, SqlComma> indexAll = null, bool? on = null, TdTemporary collectOnTemporary = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDropStatistics tdDropStatistics = TdEmit.Instance.CreateDropStatistics(this.Drop, statistics ?? this.Statistics, indexAll ?? this.IndexAll, (!on.HasValue) ? this.On : (on.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.On : (Option<SqlKeyword>)Option.Empty), collectOnTemporary ?? this.CollectOnTemporary);
            base.TrackCopy(tdDropStatistics, trackerTokenSource);
            return tdDropStatistics;
        }
        /// <summary>
        /// Runs the replacer context over each child in slot order and emits a new node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDropStatistics(ctx.Apply(this.Drop), ctx.Apply(this.Statistics), ctx.Apply(this.IndexAll), ctx.Apply(this.On), ctx.Apply(this.CollectOnTemporary));
        }
        /// <summary>
        /// Links this node to the language services that own the TdConstants type ids and the
        /// InitToken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
    }
}
