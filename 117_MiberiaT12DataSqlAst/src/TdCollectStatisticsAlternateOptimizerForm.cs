/*
 * Represents one COLLECT STATISTICS statement as a syntax-tree node with nine ordered children in
 * readonly fields: the COLLECT keyword, an optional SUMMARY keyword, the statistics part, an
 * optional USING part, an optional ON keyword, an optional temporary/volatile marker, the table or
 * index name, an optional column-or-index expression and an optional FROM option. Nodes come from
 * the validating internal constructors, from Copy, from the nested Builder or from the Serializer,
 * and NodeFactory gives generic tooling error nodes and builders. GetSlot, WriteChildren and
 * CreateObject all walk the children in the same 0 to 8 order, so that order is shared by all
 * three.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    
    [Category("DDL", true)]
    [GrammarElement("COLLECT STATISTICS", true)]
    public class TdCollectStatisticsAlternateOptimizerForm : SqlStat, ISqlTopLevelStatement, IT12DataAst, ISqlStatisticsStat
    {
        /// <summary>
        /// Required member: MemberValidation rejects a null value, and Copy always reuses this
        /// keyword rather than taking a replacement.
        /// </summary>
        public readonly SqlKeyword Collect;
        
        /// <summary>
        /// Empty when the statement has no SUMMARY keyword; Copy and Builder expose it as a bool?
        /// where true means the keyword is present.
        /// </summary>
        public readonly Option<TdKeyword> Summary;
        
        /// <summary>
        /// Required member, rejected by MemberValidation and by the Builder setter when null.
        /// </summary>
        public readonly TdStatisticsStat Statistics;
        
        public readonly Option<TdCollectUsing> CollectUsing;
        
        public readonly Option<SqlKeyword> On;
        
        /// <summary>
        /// Builder converts this into a TemporaryVolatileKeyword through its Kind, and Copy
        /// converts such a value back.
        /// </summary>
        public readonly Option<TdTemporaryVolatileKeyword> TemporaryOrVolatile;
        
        /// <summary>
        /// Required member, checked last by MemberValidation, after Collect and Statistics.
        /// </summary>
        public readonly SqlName TableOrIndexName;
        
        public readonly Option<TdCollectExpr> ColumnOrIndex;
        
        public readonly Option<TdCollectFromOption> FromOption;
        
        public const string NodeName = "CollectStatisticsAlternateOptimizerForm";
        
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken, and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Cache behind the Factory property; it stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returns the fixed text "COLLECT" whatever the node's members hold, including when
        /// Summary is present.
        /// </summary>
        public string StatisticsOperation {
            get {
                return "COLLECT";
            }
        }
        
        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so it finishes before any
        /// field is assigned. The trailing 0 selects the protected overload, which does no checks
        /// of its own.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdCollectStatisticsAlternateOptimizerForm(SqlKeyword collect, Option<TdKeyword> summary, TdStatisticsStat statistics, Option<TdCollectUsing> collectUsing, Option<SqlKeyword> on, Option<TdTemporaryVolatileKeyword> temporaryOrVolatile, SqlName tableOrIndexName, Option<TdCollectExpr> columnOrIndex, Option<TdCollectFromOption> fromOption) : 
                this(MemberValidation(collect, statistics, tableOrIndexName) ? collect : null, summary, statistics, collectUsing, on, temporaryOrVolatile, tableOrIndexName, columnOrIndex, fromOption, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword collect, TdStatisticsStat statistics, SqlName tableOrIndexName)
        {
            // The checks run in field order and only the first null is reported; for example, with
            // both collect and statistics null the exception names "Collect".
            string parameterName =
                collect == null ? "Collect" :
                statistics == null ? "Statistics" :
                tableOrIndexName == null ? "TableOrIndexName" :
                    null;
            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, "TdCollectStatisticsAlternateOptimizerForm must not contain null members.");
            }
            // Always true once no exception is thrown, so the caller's ternary always passes
            // collect through and its null branch is never used.
            return true;
        }
        
        /// <summary>
        /// Assigns the members without validation. Serializer.CreateObject calls it directly, and
        /// the int parameter exists only to give it a different signature from the validating
        /// internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdCollectStatisticsAlternateOptimizerForm(SqlKeyword collect, Option<TdKeyword> summary, TdStatisticsStat statistics, Option<TdCollectUsing> collectUsing, Option<SqlKeyword> on, Option<TdTemporaryVolatileKeyword> temporaryOrVolatile, SqlName tableOrIndexName, Option<TdCollectExpr> columnOrIndex, Option<TdCollectFromOption> fromOption, int __filler) : 
                base(0)
        {
            // Reading the static field ties every construction path to the value that the static
            // constructor stored.
            _ = InitToken;
            this.Collect = collect;
            this.Summary = summary;
            this.Statistics = statistics;
            this.CollectUsing = collectUsing;
            this.On = on;
            this.TemporaryOrVolatile = temporaryOrVolatile;
            this.TableOrIndexName = tableOrIndexName;
            this.ColumnOrIndex = columnOrIndex;
            this.FromOption = fromOption;
        }
        
        /// <summary>
        /// Same validation as the other internal constructor, with the parse location passed on to
        /// the base class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdCollectStatisticsAlternateOptimizerForm(SqlKeyword collect, Option<TdKeyword> summary, TdStatisticsStat statistics, Option<TdCollectUsing> collectUsing, Option<SqlKeyword> on, Option<TdTemporaryVolatileKeyword> temporaryOrVolatile, SqlName tableOrIndexName, Option<TdCollectExpr> columnOrIndex, Option<TdCollectFromOption> fromOption, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(collect, statistics, tableOrIndexName) ? collect : null, summary, statistics, collectUsing, on, temporaryOrVolatile, tableOrIndexName, columnOrIndex, fromOption)
        {
        }
        
        /// <summary>
        /// The false argument tells the base class that this is a normal node, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdCollectStatisticsAlternateOptimizerForm(ref LocationInfo locationInfo, SqlKeyword collect, Option<TdKeyword> summary, TdStatisticsStat statistics, Option<TdCollectUsing> collectUsing, Option<SqlKeyword> on, Option<TdTemporaryVolatileKeyword> temporaryOrVolatile, SqlName tableOrIndexName, Option<TdCollectExpr> columnOrIndex, Option<TdCollectFromOption> fromOption) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Collect = collect;
            this.Summary = summary;
            this.Statistics = statistics;
            this.CollectUsing = collectUsing;
            this.On = on;
            this.TemporaryOrVolatile = temporaryOrVolatile;
            this.TableOrIndexName = tableOrIndexName;
            this.ColumnOrIndex = columnOrIndex;
            this.FromOption = fromOption;
        }
        
        /// <summary>
        /// Lets derived types choose the error flag themselves; the fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdCollectStatisticsAlternateOptimizerForm(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds a node from raw text only; NodeFactory uses it for error nodes, and no members
        /// are set.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdCollectStatisticsAlternateOptimizerForm(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Passes true as the base error flag; NodeFactory.CreateErrorNode(ref LocationInfo) uses
        /// it, leaving every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdCollectStatisticsAlternateOptimizerForm(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdCollectStatisticsAlternateOptimizerForm(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        static TdCollectStatisticsAlternateOptimizerForm()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Uses the same TdConstants value that Builder.TypeId returns, so a node and its builder
        /// report the same type id.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return TdConstants.CollectStatisticsAlternateOptimizerForm;
            }
        }
        
        /// <summary>
        /// Maps a child index to a member in field order. Required members fill the slot directly,
        /// and optional ones go through their Option's Fill. Any index outside 0 to 8 throws
        /// ArgumentException, so the cases must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Collect);
                case 1:
                    return Summary.Fill(ref slot);
                case 2:
                    return slot.Fill(Statistics);
                case 3:
                    return CollectUsing.Fill(ref slot);
                case 4:
                    return On.Fill(ref slot);
                case 5:
                    return TemporaryOrVolatile.Fill(ref slot);
                case 6:
                    return slot.Fill(TableOrIndexName);
                case 7:
                    return ColumnOrIndex.Fill(ref slot);
                case 8:
                    return FromOption.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a member means updating both, plus the
        /// Serializer's read and write order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 9;
            }
        }
        
        /// <summary>
        /// Connects the generic factory interface to this type's error-node constructors and to
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdCollectStatisticsAlternateOptimizerForm, Builder>
        {
            protected override TdCollectStatisticsAlternateOptimizerForm CreateErrorNode(ref LocationInfo location)
            {
                return new TdCollectStatisticsAlternateOptimizerForm(ref location);
            }
            
            protected override TdCollectStatisticsAlternateOptimizerForm CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCollectStatisticsAlternateOptimizerForm(text);
            }
            
            public override Builder CreateBuilder(TdCollectStatisticsAlternateOptimizerForm node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Created on first access and then reused from the factory field.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<TdCollectStatisticsAlternateOptimizerForm, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current member. For summary and on, true inserts the keyword
        /// and false removes it. temporaryOrVolatile can only be replaced, never cleared. Each
        /// Option? argument replaces the member with its Value, and that Value may itself be empty.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCollectStatisticsAlternateOptimizerForm Copy(bool? summary = null, TdStatisticsStat statistics = null, Option<TdCollectUsing>? collectUsing = null, bool? on = null, TemporaryVolatileKeyword? temporaryOrVolatile = null, SqlName tableOrIndexName = null, Option<TdCollectExpr>? columnOrIndex = null, Option<TdCollectFromOption>? fromOption = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Worked example: Copy(summary: false) on a node with SUMMARY gives Option.Empty for
            // Summary and keeps every other member; Copy(summary: null) keeps the SUMMARY keyword.
            // Collect is always passed through unchanged.
            TdCollectStatisticsAlternateOptimizerForm newNode = TdEmit.Instance.CreateCollectStatisticsAlternateOptimizerForm(Collect, summary.HasValue ? summary.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Summary : Option.Empty : Summary, statistics ?? Statistics, collectUsing != null ? collectUsing.Value : CollectUsing, on.HasValue ? on.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.On : Option.Empty : On, temporaryOrVolatile.HasValue ? (Option<TdTemporaryVolatileKeyword>)(TdTemporaryVolatileKeyword)temporaryOrVolatile.Value : TemporaryOrVolatile, tableOrIndexName ?? TableOrIndexName, columnOrIndex != null ? columnOrIndex.Value : ColumnOrIndex, fromOption != null ? fromOption.Value : FromOption);
            // Registers the new node against this one under the given tracker token source before
            // it is returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Rebuilds the node after passing each of the nine members through the replacer context,
        /// in the same order as the fields.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCollectStatisticsAlternateOptimizerForm(ctx.Apply(Collect), ctx.Apply(Summary), ctx.Apply(Statistics), ctx.Apply(CollectUsing), ctx.Apply(On), ctx.Apply(TemporaryOrVolatile), ctx.Apply(TableOrIndexName), ctx.Apply(ColumnOrIndex), ctx.Apply(FromOption));
        }
        
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723623963541L;
        
        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate through
        /// System.ComponentModel.Composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage()]
        internal class Serializer : CompoundSerializer<TdCollectStatisticsAlternateOptimizerForm>
        {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Required members are written through ctx.Write and optional ones serialize
            /// themselves; the order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdCollectStatisticsAlternateOptimizerForm node, SerializerContext ctx)
            {
                ctx.Write(node.Collect);
                node.Summary.Serialize( ctx);
                ctx.Write(node.Statistics);
                node.CollectUsing.Serialize( ctx);
                node.On.Serialize( ctx);
                node.TemporaryOrVolatile.Serialize( ctx);
                ctx.Write(node.TableOrIndexName);
                node.ColumnOrIndex.Serialize( ctx);
                node.FromOption.Serialize( ctx);
            }
            
            protected override TdCollectStatisticsAlternateOptimizerForm CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order WriteChildren wrote them. The trailing 0
                // picks the unvalidated protected constructor, so null required members coming
                // from the stream are not rejected here.
                return new TdCollectStatisticsAlternateOptimizerForm(((SqlKeyword)(ctx.Read())), Option<TdKeyword>.Read( ctx), ((TdStatisticsStat)(ctx.Read())), Option<TdCollectUsing>.Read( ctx), Option<SqlKeyword>.Read( ctx), Option<TdTemporaryVolatileKeyword>.Read( ctx), ((SqlName)(ctx.Read())), Option<TdCollectExpr>.Read( ctx), Option<TdCollectFromOption>.Read( ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services {
            get {
                return TdLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Holds editable members. Optional keywords are kept as nullable flags or enums, and node
        /// members are kept in Member&lt;T&gt; slots, which hold either a value or a nested
        /// builder. BuildImpl turns these back into a node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdCollectStatisticsAlternateOptimizerForm>
        {
            /// <summary>
            /// Null means not set; when the builder is based on an origin, BuildImpl then keeps the
            /// origin's Summary.
            /// </summary>
            private bool? summary;
            
            /// <summary>
            /// May hold a value or a nested builder; BuildImpl reads it through GetValue.
            /// </summary>
            private Member<TdStatisticsStat> statistics;
            
            private Member<TdCollectUsing> collectUsing;
            
            private bool? on;
            
            /// <summary>
            /// Null means not set; when the builder is based on an origin, the origin's keyword is
            /// kept, so this field cannot clear it.
            /// </summary>
            private TemporaryVolatileKeyword? temporaryOrVolatile;
            
            private Member<SqlName> tableOrIndexName;

            private Member<TdCollectExpr> columnOrIndex;

            private Member<TdCollectFromOption> fromOption;
            
            /// <summary>
            /// Copies the origin's members. Optional members are only copied when present, so their
            /// fields stay null or unset otherwise.
            /// </summary>
            public Builder(TdCollectStatisticsAlternateOptimizerForm origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    if (origin.Summary.HasValue)
                    {
                        // HasValue is true inside this branch, so summary becomes true; a missing
                        // SUMMARY leaves the field null rather than false.
                        this.summary = origin.Summary.HasValue;
                    }
                    this.statistics.Value = origin.Statistics;
                    if (origin.CollectUsing.HasValue)
                    {
                        this.collectUsing.Value = origin.CollectUsing.Value;
                    }
                    if (origin.On.HasValue)
                    {
                        this.on = origin.On.HasValue;
                    }
                    if (origin.TemporaryOrVolatile.HasValue)
                    {
                        // Stores the keyword's Kind as the enum value, which Copy later turns back
                        // into a keyword.
                        this.temporaryOrVolatile = (TemporaryVolatileKeyword)origin.TemporaryOrVolatile.Value.Kind;
                    }
                    this.tableOrIndexName.Value = origin.TableOrIndexName;
                    if (origin.ColumnOrIndex.HasValue)
                    {
                        this.columnOrIndex.Value = origin.ColumnOrIndex.Value;
                    }
                    if (origin.FromOption.HasValue)
                    {
                        this.fromOption.Value = origin.FromOption.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return TdConstants.CollectStatisticsAlternateOptimizerForm;
                }
            }
            
            /// <summary>
            /// Setting false removes SUMMARY on build, while null keeps whatever the origin has;
            /// for example, a builder from a node with SUMMARY and Summary set to null still builds
            /// with SUMMARY.
            /// </summary>
            public bool? Summary {
                get {
                    return this.summary;
                }
                set {
                    this.summary = value;
                    SetModified();
                }
            }
            
            public TdStatisticsStat Statistics {
                get {
                    return this.statistics.Value;
                }
                set {
                    // Rejects null at once, because Statistics is required by MemberValidation.
                    this.statistics.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statistics value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for this member, so the statistics part can be edited in
            /// place and built as part of BuildImpl.
            /// </summary>
            public TBuilder GetStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdStatisticsStat where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.statistics);
            }
            
            public void SetStatisticsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdStatisticsStat {
                this.statistics.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's slot directly.
            /// </summary>
            public MemberProxy<TdStatisticsStat> GetStatisticsSlot() {
                return CreateMemberProxy(this, static (builder) => ref builder.statistics);
            }
            
            public TdCollectUsing CollectUsing {
                get {
                    return this.collectUsing.Value;
                }
                // Null is accepted because the member is optional; it produces an empty USING part
                // on build.
                set {
                    this.collectUsing.SetValue(value, this);
                }
            }
            
            public TBuilder GetCollectUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCollectUsing where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.collectUsing);
            }
            
            /// <summary>
            /// Shortcut that uses TdCollectUsing's own factory for the builder type.
            /// </summary>
            public TdCollectUsing.Builder GetCollectUsingBuilder() {
                return GetCollectUsingBuilder(TdCollectUsing.Factory);
            }
            
            public void SetCollectUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCollectUsing {
                this.collectUsing.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdCollectUsing> GetCollectUsingSlot() {
                return CreateMemberProxy(this, static (builder) => ref builder.collectUsing);
            }
            
            /// <summary>
            /// Same tri-state rules as Summary: true adds ON, false removes it, and null keeps the
            /// origin's choice.
            /// </summary>
            public bool? On {
                get {
                    return this.on;
                }
                set {
                    this.on = value;
                    SetModified();
                }
            }
            
            public TemporaryVolatileKeyword? TemporaryOrVolatile {
                get {
                    return this.temporaryOrVolatile;
                }
                set {
                    this.temporaryOrVolatile = value;
                    SetModified();
                }
            }
            
            public SqlName TableOrIndexName {
                get {
                    return this.tableOrIndexName.Value;
                }
                set {
                    // Rejects null at once, because TableOrIndexName is required by
                    // MemberValidation.
                    this.tableOrIndexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrIndexName value can't be null."), this);
                }
            }
            
            public TBuilder GetTableOrIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.tableOrIndexName);
            }
            
            public void SetTableOrIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.tableOrIndexName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetTableOrIndexNameSlot() {
                return CreateMemberProxy(this, static (builder) => ref builder.tableOrIndexName);
            }
            
            public TdCollectExpr ColumnOrIndex {
                get {
                    return this.columnOrIndex.Value;
                }
                set {
                    this.columnOrIndex.SetValue(value, this);
                }
            }
            
            public TBuilder GetColumnOrIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCollectExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.columnOrIndex);
            }
            
            public void SetColumnOrIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCollectExpr {
                this.columnOrIndex.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdCollectExpr> GetColumnOrIndexSlot() {
                return CreateMemberProxy(this, static (builder) => ref builder.columnOrIndex);
            }
            
            public TdCollectFromOption FromOption {
                get {
                    return this.fromOption.Value;
                }
                set {
                    this.fromOption.SetValue(value, this);
                }
            }
            
            public TBuilder GetFromOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCollectFromOption where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.fromOption);
            }
            
            public void SetFromOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCollectFromOption {
                this.fromOption.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdCollectFromOption> GetFromOptionSlot() {
                return CreateMemberProxy(this, static (builder) => ref builder.fromOption);
            }
            
            /// <summary>
            /// With an origin, the builder goes through Copy so the change can be tracked. Without
            /// one, it emits a fresh node, passing the required members first and attaching the
            /// builder's Comments.
            /// </summary>
            protected override TdCollectStatisticsAlternateOptimizerForm BuildImpl()
            {
                if (Origin != null)
                {
                    // For each optional node member, a nested builder's result wins over the
                    // stored value. The result is wrapped in a non-null Option? so Copy always
                    // takes it in place of the origin's member.
                    return Origin.Copy(summary, statistics.GetValue(), Option.New<TdCollectUsing>(collectUsing.Builder?.Build() ?? collectUsing.Value), on, temporaryOrVolatile, tableOrIndexName.GetValue(), Option.New<TdCollectExpr>(columnOrIndex.Builder?.Build() ?? columnOrIndex.Value), Option.New<TdCollectFromOption>(fromOption.Builder?.Build() ?? fromOption.Value), CopyTrackerToken);
                }
                try
                {
                    // A missing required member surfaces from the emit call as
                    // ArgumentNullException.
                    return TdEmit.Instance.CollectStatisticsAlternateOptimizerForm(statistics.GetValue(), tableOrIndexName.GetValue(), summary, collectUsing.Builder?.Build() ?? collectUsing.Value, on, temporaryOrVolatile, columnOrIndex.Builder?.Build() ?? columnOrIndex.Value, fromOption.Builder?.Build() ?? fromOption.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception, with the original exception passed in.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
