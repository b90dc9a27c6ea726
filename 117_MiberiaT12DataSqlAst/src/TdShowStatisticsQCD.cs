#nullable disable

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Models the following construction:
/// <code>ShowOpt&lt;"InXmlx9"&gt; StatisticsStat CollectOnK9QCD ON TemporaryTableName FROM Ident ForQueryK9 SampleIdK9 UsingModifiedK9x9x9x9x9x9x9x9</code>
/// </summary>
public class TdShowStatisticsQCD : TdShowStatisticsBase
{
    /// <summary>
    /// Operator is part of the definition of the construction.
    /// </summary>
    [After("CollectOnTemporary")] public readonly SqlKeyword From;

    /// <summary>
    /// Operator is part of the definition of the construction.
    /// </summary>

    public readonly SqlName Id;

    /// <summary>
    /// Operator is part of the definition of the construction.
    /// </summary>

    public readonly Option<TdForQuery> ForQuery;

    /// <summary>
    /// Operator is part of the definition of the construction.
    /// </summary>

    public readonly Option<TdSampleId> SampleId;

    /// <summary>
    /// Operator is part of the definition of the construction.
    /// </summary>

    public readonly Option<TdUsingModified> UsingModified;


    /// <summary>
    /// Constructor for the <see cref="TdShowStatisticsQCD" /> node.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">Thrown when a non-option member is null.</exception>
    [ExcludeFromCodeCoverage]
    internal TdShowStatisticsQCD(
        SqlKeyword show,
        Option<TdInXmlOption> inXmlOption,
        TdStatisticsStat statistics,
        Option<TdValuesSequence> valuesSequence,
        Option<TdCollectExpr> indexAll,
        SqlKeyword on,
        TdTemporary collectOnTemporary,
        SqlKeyword from,
        SqlName id,
        Option<TdForQuery> forQuery,
        Option<TdSampleId> sampleId,
        Option<TdUsingModified> usingModified
        ): this(
            MemberValidation(show, statistics, on, collectOnTemporary, from, id)? show: default,
            inXmlOption,
            statistics,
            valuesSequence,
            indexAll,
            on,
            collectOnTemporary,
            from,
            id,
            forQuery,
            sampleId,
            usingModified,
            default)
    {
            
    }

    /// <summary>
    /// Runs from the constructor initializers, so the null check happens before any base
    /// constructor runs. It either throws or returns true; the true value only lets it sit inside
    /// the ternary that passes show on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword show, TdStatisticsStat statistics, SqlKeyword on, TdTemporary collectOnTemporary, SqlKeyword from, SqlName id)
    {
        // Checks the required members in declaration order and reports only the first null one. If
        // both show and from are null, the exception names "Show". Option members are never
        // checked.
        string member = 
            show is null? "Show":
            statistics is null? "Statistics":
            on is null? "On":
            collectOnTemporary is null? "CollectOnTemporary":
            from is null? "From":
            id is null? "Id":
            default;
        // The first argument of ArgumentNullException is the parameter name, so callers see the
        // member name there rather than in the message.
        if (!(member is null))
            throw new ArgumentNullException(member, nameof(TdShowStatisticsQCD) + " must not contain null members.");
        return true;
    }

    /// <summary>
    /// The trailing int only separates this overload from the internal one with the same member
    /// list. This path skips MemberValidation, and the serializer uses it with 0, so nodes read
    /// back from a stream are not null-checked here. The 0 passed to base picks the matching
    /// unvalidated base overload in the same way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdShowStatisticsQCD(
        SqlKeyword show,
        Option<TdInXmlOption> inXmlOption,
        TdStatisticsStat statistics,
        Option<TdValuesSequence> valuesSequence,
        Option<TdCollectExpr> indexAll,
        SqlKeyword on,
        TdTemporary collectOnTemporary,
        SqlKeyword from,
        SqlName id,
        Option<TdForQuery> forQuery,
        Option<TdSampleId> sampleId,
        Option<TdUsingModified> usingModified,
        int __filler): base(
            show,
            inXmlOption,
            statistics,
            valuesSequence,
            indexAll,
            on,
            collectOnTemporary,
            0)
    {
        // Own members are assigned only after the base constructor has stored the shared members.
        this.From = from;
        this.Id = id;
        this.ForQuery = forQuery;
        this.SampleId = sampleId;
        this.UsingModified = usingModified;
    }

    #region Constructors for internal use


    /// <summary>
    /// Same validation as the public-facing internal constructor, but also carries source location.
    /// locationInfo is passed by ref straight through to the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdShowStatisticsQCD(
        SqlKeyword show,
        Option<TdInXmlOption> inXmlOption,
        TdStatisticsStat statistics,
        Option<TdValuesSequence> valuesSequence,
        Option<TdCollectExpr> indexAll,
        SqlKeyword on,
        TdTemporary collectOnTemporary,
        SqlKeyword from,
        SqlName id,
        Option<TdForQuery> forQuery,
        Option<TdSampleId> sampleId,
        Option<TdUsingModified> usingModified,
        ref LocationInfo locationInfo
    ): this(
        ref locationInfo,
        MemberValidation(show, statistics, on, collectOnTemporary, from, id)? show: default,
        inXmlOption,
        statistics,
        valuesSequence,
        indexAll,
        on,
        collectOnTemporary,
        from,
        id,
        forQuery,
        sampleId,
        usingModified)
    {}

    /// <summary>
    /// Unvalidated counterpart of the location-carrying constructor. Overload resolution tells it
    /// apart from the one above by locationInfo coming first, not by a filler argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdShowStatisticsQCD(
        ref LocationInfo locationInfo,
        SqlKeyword show,
        Option<TdInXmlOption> inXmlOption,
        TdStatisticsStat statistics,
        Option<TdValuesSequence> valuesSequence,
        Option<TdCollectExpr> indexAll,
        SqlKeyword on,
        TdTemporary collectOnTemporary,
        SqlKeyword from,
        SqlName id,
        Option<TdForQuery> forQuery,
        Option<TdSampleId> sampleId,
        Option<TdUsingModified> usingModified
    ): base(
        ref locationInfo,
        show,
        inXmlOption,
        statistics,
        valuesSequence,
        indexAll,
        on,
        collectOnTemporary)
    {
        // Keep these assignments in step with the filler constructor above; both are the only
        // places the derived members are set.
        this.From = from;
        this.Id = id;
        this.ForQuery = forQuery;
        this.SampleId = sampleId;
        this.UsingModified = usingModified;
    }

    /// <summary>
    /// Builds a node that has only a location, so every member stays null. Callers must not read
    /// members from such a node as if it were valid.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdShowStatisticsQCD(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
    {
        
    }

    #endregion


    #region Constructors for Error nodes and serialization.

    /// <summary>
    /// Error node made from raw text. Members stay unset, so the null rules of the validated
    /// constructors do not apply.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdShowStatisticsQCD(Sequence<PlainAtom> text): base(text){}

    /// <summary>
    /// Always marks the node as an error by passing true to base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdShowStatisticsQCD(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected TdShowStatisticsQCD(PlainAtom node): base(node){}

    #endregion

    #region Compound node interface implementation
    /// <summary>
    /// Must equal the Builder's TypeId below, since both identify this node kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ShowStatisticsQCD;


    /// <summary>
    /// Slot order is the syntax order of the statement and must match WriteChildren, CreateObject
    /// and Replace. Indexes 0 to 6 come from the base members and 7 to 11 from this class. Optional
    /// members fill through their Option, so an empty option may fill the slot differently from a
    /// present node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Show);
            case 1: return InXmlOption.Fill(ref slot);
            case 2: return slot.Fill(this.Statistics);
            case 3: return ValuesSequence.Fill(ref slot);
            case 4: return IndexAll.Fill(ref slot);
            case 5: return slot.Fill(this.On);
            case 6: return slot.Fill(this.CollectOnTemporary);
            case 7: return slot.Fill(this.From);
            case 8: return slot.Fill(this.Id);
            case 9: return ForQuery.Fill(ref slot);
            case 10: return SampleId.Fill(ref slot);
            case 11: return UsingModified.Fill(ref slot);
        }
        // Any index outside 0 to 11 ends here. SlotCount must stay at 12 while the switch has
        // twelve cases.
        throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot; adding a member means changing both.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 12;

    #endregion

    #region Factory

    /// <summary>
    /// The factory is created on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdShowStatisticsQCD, Builder> Factory => factory ?? (factory = new NodeFactory());

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdShowStatisticsQCD, Builder>
    {
        /// <summary>
        /// Error nodes made by the factory go through the location-only constructor, which always
        /// sets the error flag.
        /// </summary>
        protected override TdShowStatisticsQCD CreateErrorNode(ref LocationInfo location)
        {
            return new TdShowStatisticsQCD(ref location);
        }

        protected override TdShowStatisticsQCD CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdShowStatisticsQCD(text);
        }

        /// <summary>
        /// The builder is seeded from the given node; see the Builder constructor for which members
        /// are copied.
        /// </summary>
        public override Builder CreateBuilder(TdShowStatisticsQCD node)
        {
            return new Builder(node);
        }
    }

    #endregion

    /// <summary>
    /// Lets base-class code copy through the shared members while this class's own members (Id,
    /// ForQuery, SampleId, UsingModified) stay unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdShowStatisticsBase CopyShowStatisticsBase(
        Option<TdInXmlOption>? inXmlOption,
        TdStatisticsStat statistics,
        Option<TdValuesSequence>? valuesSequence,
        Option<TdCollectExpr>? indexAll,
        TdTemporary collectOnTemporary,
        ICopyTrackerTokenSource trackerTokenSource)
    {
        // The named trackerTokenSource argument is required here, because the positional list
        // stops before the derived parameters.
        return Copy(inXmlOption, statistics, valuesSequence, indexAll, collectOnTemporary, trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TdShowStatisticsQCD Copy(
        Option<TdInXmlOption>? inXmlOption = default,
        TdStatisticsStat statistics = default,
        Option<TdValuesSequence>? valuesSequence = default,
        Option<TdCollectExpr>? indexAll = default,
        TdTemporary collectOnTemporary = default,
        SqlName id = default,
        Option<TdForQuery>? forQuery = default,
        Option<TdSampleId>? sampleId = default,
        Option<TdUsingModified>? usingModified = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Null arguments keep the current value. For optional members the Option? is null only
        // when no argument was given, so an explicitly passed empty Option replaces a present one.
        // Show, On and From are always taken from this node and cannot be changed through Copy.
        var result = TdEmit.Instance.CreateShowStatisticsQCD(
            this.Show,
            inXmlOption??InXmlOption,
            statistics??this.Statistics,
            valuesSequence??ValuesSequence,
            indexAll??IndexAll,
            this.On,
            collectOnTemporary??this.CollectOnTemporary,
            this.From,
            id??this.Id,
            forQuery??ForQuery,
            sampleId??SampleId,
            usingModified??UsingModified);
        // The copy is recorded against the source node before it is returned, so tracking sees the
        // finished node.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Replaces members using a <see cref="ReplacerContext" />
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every member, keywords included, goes through the context in slot order, so a replacer
        // can rewrite Show, On and From, which Copy cannot.
        return TdEmit.Instance.CreateShowStatisticsQCD(
            ctx.Apply(Show),
            ctx.Apply(InXmlOption),
            ctx.Apply(Statistics),
            ctx.Apply(ValuesSequence),
            ctx.Apply(IndexAll),
            ctx.Apply(On),
            ctx.Apply(CollectOnTemporary),
            ctx.Apply(From),
            ctx.Apply(Id),
            ctx.Apply(ForQuery),
            ctx.Apply(SampleId),
            ctx.Apply(UsingModified));
    }

    #region Serialization logic

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so it is found by composition rather than
    /// registered by hand.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdShowStatisticsQCD>
    {
        /// <summary>
        /// Ties the stream format to this node type. Changing uniqueKey makes data written earlier
        /// unreadable as this node.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Write order must match the read order in CreateObject exactly. Required members are
        /// written directly and optional ones through their Option.
        /// </summary>
        protected override void WriteChildren(TdShowStatisticsQCD node, SerializerContext ctx)
        {
            ctx.Write(node.Show);
            node.InXmlOption.Serialize(ctx);
            ctx.Write(node.Statistics);
            node.ValuesSequence.Serialize(ctx);
            node.IndexAll.Serialize(ctx);
            ctx.Write(node.On);
            ctx.Write(node.CollectOnTemporary);
            ctx.Write(node.From);
            ctx.Write(node.Id);
            node.ForQuery.Serialize(ctx);
            node.SampleId.Serialize(ctx);
            node.UsingModified.Serialize(ctx);
        }

        /// <summary>
        /// Reads in the same order as WriteChildren. The final 0 selects the unvalidated
        /// constructor, so a stream holding nulls yields a node with null members instead of
        /// throwing.
        /// </summary>
        protected override TdShowStatisticsQCD CreateObject(SerializerContext ctx)
        {
            return new TdShowStatisticsQCD(
                (SqlKeyword)ctx.Read(),
                Option<TdInXmlOption>.Read(ctx),
                (TdStatisticsStat)ctx.Read(),
                Option<TdValuesSequence>.Read(ctx),
                Option<TdCollectExpr>.Read(ctx),
                (SqlKeyword)ctx.Read(),
                (TdTemporary)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlName)ctx.Read(),
                Option<TdForQuery>.Read(ctx),
                Option<TdSampleId>.Read(ctx),
                Option<TdUsingModified>.Read(ctx),
                0);
        }
    }
    #endregion
    
    /// <summary>
    /// Global unique number for serialization of this node
    /// </summary>
    private const long uniqueKey = 639276723624291178L;


    /// <summary>
    /// The name of this operation in the grammar.
    /// </summary>
    public new const string NodeName = "ShowStatisticsQCD";

    /// <summary>
    /// Builder for easy editing of <see cref="TdShowStatisticsQCD"/> 
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder:
        CompoundBuilder<TdShowStatisticsQCD>
    {
        /// <summary>
        /// Gets the builder element for member <see cref="InXmlOption" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetInXmlOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdInXmlOption where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref inXmlOption);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="InXmlOption" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetInXmlOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdInXmlOption
        {
            inXmlOption.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="InXmlOption" />
        /// </summary>
        /// <returns>The proxy object</returns>


        public MemberProxy<TdInXmlOption> GetInXmlOptionSlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.inXmlOption);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="Statistics" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdStatisticsStat where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref statistics);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="Statistics" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetStatisticsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdStatisticsStat
        {
            statistics.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="Statistics" />
        /// </summary>
        /// <returns>The proxy object</returns>

 

        public MemberProxy<TdStatisticsStat> GetStatisticsSlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.statistics);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="ValuesSequence" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetValuesSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdValuesSequence where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref valuesSequence);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="ValuesSequence" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetValuesSequenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdValuesSequence
        {
            valuesSequence.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="ValuesSequence" />
        /// </summary>
        /// <returns>The proxy object</returns>

 

        public MemberProxy<TdValuesSequence> GetValuesSequenceSlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.valuesSequence);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="IndexAll" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetIndexAllBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdCollectExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref indexAll);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="IndexAll" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetIndexAllBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdCollectExpr
        {
            indexAll.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="IndexAll" />
        /// </summary>
        /// <returns>The proxy object</returns>


        public MemberProxy<TdCollectExpr> GetIndexAllSlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.indexAll);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="CollectOnTemporary" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetCollectOnTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdTemporary where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref collectOnTemporary);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="CollectOnTemporary" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetCollectOnTemporaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdTemporary
        {
            collectOnTemporary.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="CollectOnTemporary" />
        /// </summary>
        /// <returns>The proxy object</returns>

 

        public MemberProxy<TdTemporary> GetCollectOnTemporarySlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.collectOnTemporary);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="Id" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref id);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="Id" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
        {
            id.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="Id" />
        /// </summary>
        /// <returns>The proxy object</returns>


        public MemberProxy<SqlName> GetIdSlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.id);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="ForQuery" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetForQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdForQuery where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref forQuery);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="ForQuery" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetForQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdForQuery
        {
            forQuery.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="ForQuery" />
        /// </summary>
        /// <returns>The proxy object</returns>


        public MemberProxy<TdForQuery> GetForQuerySlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.forQuery);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="SampleId" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetSampleIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdSampleId where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref sampleId);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="SampleId" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetSampleIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdSampleId
        {
            sampleId.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="SampleId" />
        /// </summary>
        /// <returns>The proxy object</returns>

 

        public MemberProxy<TdSampleId> GetSampleIdSlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.sampleId);
        }

        /// <summary>
        /// Gets the builder element for member <see cref="UsingModified" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="factory">A corresponding builder factory</param>
        public TBuilder GetUsingModifiedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: TdUsingModified where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref usingModified);
        }

        /// <summary>
        /// Sets a builder element for member <see cref="UsingModified" />
        /// </summary>
        /// <returns>The material builder element</returns>
        /// <param name="builder">New builder</param>

        public void SetUsingModifiedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdUsingModified
        {
            usingModified.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets the builder proxy that gives access to <see cref="UsingModified" />
        /// </summary>
        /// <returns>The proxy object</returns>


        public MemberProxy<TdUsingModified> GetUsingModifiedSlot()
        {
            return CreateMemberProxy(this, static (Builder m) => ref m.usingModified);
        }
        /// <summary>
        /// Optional member; its setter accepts null.
        /// </summary>
        private Member<TdInXmlOption> inXmlOption;
        /// <summary>
        /// Builder element for <see cref="InXmlOption" /> member
        /// </summary>
        public new TdInXmlOption InXmlOption
        {
            get { return inXmlOption.Value; }
            set { inXmlOption.SetValue(value, this); }
        }

        private Member<TdStatisticsStat> statistics;
        /// <summary>
        /// Builder element for <see cref="Statistics" /> member
        /// </summary>
        public new TdStatisticsStat Statistics
        {
            get
            {
                return statistics.Value;
            }
            set
            {
                // Required member, so a null value is refused here instead of when Build runs.
                statistics.SetValue(value ?? throw new System.ArgumentNullException("value", "Statistics value can't be null."), this);
            }
        }

        private Member<TdValuesSequence> valuesSequence;
        /// <summary>
        /// Builder element for <see cref="ValuesSequence" /> member
        /// </summary>
        public new TdValuesSequence ValuesSequence
        {
            get { return valuesSequence.Value; }
            set { valuesSequence.SetValue(value, this); }
        }

        private Member<TdCollectExpr> indexAll;
        /// <summary>
        /// Builder element for <see cref="IndexAll" /> member
        /// </summary>
        public new TdCollectExpr IndexAll
        {
            get { return indexAll.Value; }
            set { indexAll.SetValue(value, this); }
        }

        private Member<TdTemporary> collectOnTemporary;
        /// <summary>
        /// Builder element for <see cref="CollectOnTemporary" /> member
        /// </summary>
        public new TdTemporary CollectOnTemporary
        {
            get
            {
                return collectOnTemporary.Value;
            }
            set
            {
                // Required member; null is refused as for Statistics.
                collectOnTemporary.SetValue(value ?? throw new System.ArgumentNullException("value", "CollectOnTemporary value can't be null."), this);
            }
        }
        private Member<SqlName> id;
        /// <summary>
        /// Builder element for <see cref="Id" /> member
        /// </summary>
        public SqlName Id
        {
            get
            {
                return id.Value;
            }
            set
            {
                // Required member; null is refused as for Statistics.
                id.SetValue(value ?? throw new System.ArgumentNullException("value", "Id value can't be null."), this);
            }
        }
        

        private Member<TdForQuery> forQuery;
        /// <summary>
        /// Builder element for <see cref="ForQuery" /> member
        /// </summary>
        public TdForQuery ForQuery
        {
            get { return forQuery.Value; }
            set { forQuery.SetValue(value, this); }
        }

        private Member<TdSampleId> sampleId;
        /// <summary>
        /// Builder element for <see cref="SampleId" /> member
        /// </summary>
        public TdSampleId SampleId
        {
            get { return sampleId.Value; }
            set { sampleId.SetValue(value, this); }
        }

        private Member<TdUsingModified> usingModified;
        /// <summary>
        /// Builder element for <see cref="UsingModified" /> member
        /// </summary>
        public TdUsingModified UsingModified
        {
            get { return usingModified.Value; }
            set { usingModified.SetValue(value, this); }
        }


        /// <summary>
        /// Initializes an instance of class <see cref="Builder" />
        /// </summary>
        /// <param name="origin">Node to initialize a new builder.</param>
        public Builder(TdShowStatisticsQCD origin = default(TdShowStatisticsQCD)): base(origin)
        {
            // With no origin every member starts unset, and Build then reports missing required
            // members.
            if (origin != null)
            {
                // Optional members are copied only when present, so an empty option leaves the
                // builder member unset rather than null-assigned.
                if(origin.InXmlOption.HasValue)
                    inXmlOption.Value = origin.InXmlOption.Value;
                // Required members are copied without a check, because a validated origin always
                // has them.
                statistics.Value = origin.Statistics;
                if(origin.ValuesSequence.HasValue)
                    valuesSequence.Value = origin.ValuesSequence.Value;
                if(origin.IndexAll.HasValue)
                    indexAll.Value = origin.IndexAll.Value;
                collectOnTemporary.Value = origin.CollectOnTemporary;
                id.Value = origin.Id;
                if(origin.ForQuery.HasValue)
                    forQuery.Value = origin.ForQuery.Value;
                if(origin.SampleId.HasValue)
                    sampleId.Value = origin.SampleId.Value;
                if(origin.UsingModified.HasValue)
                    usingModified.Value = origin.UsingModified.Value;
            }
        }
        /// <summary>
        /// Must match AstType on the node.
        /// </summary>
        public override int TypeId => TdConstants.ShowStatisticsQCD;

        protected override TdShowStatisticsQCD BuildImpl()
        {
            // With an origin the result is made through Copy, so Show, On and From come from the
            // origin and the copy is tracked with this builder's token. A nested builder, when
            // set, wins over the stored value.
            if (!(this.Origin is null))
                return Origin.Copy(
                    inXmlOption: Option.New(inXmlOption.Builder?.Build()??inXmlOption.Value),
                    statistics: statistics.GetValue(),
                    valuesSequence: Option.New(valuesSequence.Builder?.Build()??valuesSequence.Value),
                    indexAll: Option.New(indexAll.Builder?.Build()??indexAll.Value),
                    collectOnTemporary: collectOnTemporary.GetValue(),
                    id: id.GetValue(),
                    forQuery: Option.New(forQuery.Builder?.Build()??forQuery.Value),
                    sampleId: Option.New(sampleId.Builder?.Build()??sampleId.Value),
                    usingModified: Option.New(usingModified.Builder?.Build()??usingModified.Value),
                    trackerTokenSource: this.CopyTrackerToken
                );
            // Without an origin the node is emitted from scratch, keywords included, and the
            // builder's comments are attached.
            try
            {
                return TdEmit.Instance.ShowStatisticsQCD(
                    statistics: statistics.GetValue(),
                    collectOnTemporary: collectOnTemporary.GetValue(),
                    id: id.GetValue(),
                    inXmlOption: inXmlOption.Builder?.Build()??inXmlOption.Value,
                    valuesSequence: valuesSequence.Builder?.Build()??valuesSequence.Value,
                    indexAll: indexAll.Builder?.Build()??indexAll.Value,
                    forQuery: forQuery.Builder?.Build()??forQuery.Value,
                    sampleId: sampleId.Builder?.Build()??sampleId.Value,
                    usingModified: usingModified.Builder?.Build()??usingModified.Value,
                    comments: this.Comments
                );
            }catch(System.ArgumentNullException e)
            {
                // A null required member from emission becomes the builder's missing-member
                // exception, so callers see which member was never set.
                throw GetMissingMemberException(e);
            }
        }
    }

}
