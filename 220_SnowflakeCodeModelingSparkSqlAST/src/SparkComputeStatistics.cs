/*
 * Represents the COMPUTE STATISTICS clause of Spark SQL DDL as an immutable syntax tree node that
 * holds two keywords and an optional options node. The internal constructors check that both
 * keywords are present and then forward to protected overloads that store the fields. Other
 * constructors build error nodes from a location or from raw text. GetSlot, the serializer and
 * Replace all share one fixed child order. Copy and Replace create new instances through
 * SparkEmit. A nested Builder edits only the options member, and it builds either a copy of its
 * origin or a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST;

[GrammarElement("COMPUTE STATISTICS", true, false)]
[Category("DDL Content", true, false)]
public class SparkComputeStatistics : SparkCompound
{
    /// <summary>
    /// First child, in slot 0. The validating constructors reject a null value here.
    /// </summary>
    public readonly SqlKeyword Compute;
    public readonly SqlKeyword Statistics;
    /// <summary>
    /// Optional child in slot 2. An empty Option is allowed: MemberValidation does not check it,
    /// and the builder does not require it.
    /// </summary>
    public readonly Option<SparkComputeStatisticsOptions> ComputeStatisticsOption;

    public const string NodeName = "ComputeStatistics";

    /// <summary>
    /// Returns true or throws, so the constructors can call it inside a conditional in their
    /// initializer before they chain. Compute is checked first, so when both keywords are null only
    /// "Compute" is reported.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword compute, SqlKeyword statistics)
    {
        string parameterName = null;
        if (compute == null) parameterName = "Compute";
        else if (statistics == null) parameterName = "Statistics";

        if (parameterName != null)
            throw new ArgumentNullException(parameterName, "SparkComputeStatistics must not contain null members.");

        return true;
    }

    #region Constructors

    // ReSharper disable UnusedParameter.Local, UnusedParameter.Local

    [ExcludeFromCodeCoverage]
    internal SparkComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<SparkComputeStatisticsOptions> computeStatisticsOption)
         :this(MemberValidation(compute, statistics) ? compute : null, statistics, computeStatisticsOption, 0)
    {
    }

    /// <summary>
    /// The int parameter only gives this overload a signature distinct from the internal one. It
    /// stores the members without any null check, and CreateObject uses it when deserializing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<SparkComputeStatisticsOptions> computeStatisticsOption, int __filler)
         : base(0)
    {
        Compute = compute;
        Statistics = statistics;
        ComputeStatisticsOption = computeStatisticsOption;
    }

    /// <summary>
    /// Runs the same check as the constructor above, but keeps the source location by chaining to
    /// the location-aware protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<SparkComputeStatisticsOptions> computeStatisticsOption, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(compute, statistics) ? compute : null, statistics, computeStatisticsOption)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SparkComputeStatistics(ref LocationInfo locationInfo, SqlKeyword compute, SqlKeyword statistics, Option<SparkComputeStatisticsOptions> computeStatisticsOption)
         : base(ref locationInfo, false)
    {
        Compute = compute;
        Statistics = statistics;
        ComputeStatisticsOption = computeStatisticsOption;
    }

    /// <summary>
    /// Builds a node with no children. The flag tells the base class whether the node marks an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkComputeStatistics(ref LocationInfo locationInfo, bool isError)
    :base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkComputeStatistics(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node at a location. It passes true as the error flag and leaves the member fields
    /// unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SparkComputeStatistics(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SparkComputeStatistics(PlainAtom node) : base(node)
    {
    }

    // ReSharper restore UnusedParameter.Local, UnusedParameter.Local

    #endregion Constructors

    #region Overrides of AstNode

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SparkConstants.ComputeStatistics; } }

    /// <summary>
    /// The slot order is Compute, Statistics, then the option. It must stay in step with SlotCount,
    /// WriteChildren, CreateObject and Replace. Any index outside 0 to 2 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(Compute),
        1 => slot.Fill(Statistics),
        2 => ComputeStatisticsOption.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds"),
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static Factory1116 factory;

    [ExcludeFromCodeCoverage]
    private class Factory1116 : Factory<SparkComputeStatistics, Builder>
    {
        protected override SparkComputeStatistics CreateErrorNode(ref LocationInfo location)
        {
            return new SparkComputeStatistics(ref location);
        }

        protected override SparkComputeStatistics CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SparkComputeStatistics(text);
        }

        public override Builder CreateBuilder(SparkComputeStatistics node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SparkComputeStatistics, Builder> Factory => factory ??= new Factory1116();

    /// <summary>
    /// Passing null keeps the current option, while passing any Option replaces it. For example,
    /// Copy() keeps the option, but Copy with an empty Option drops it. The two keywords are always
    /// carried over unchanged, and the copy is registered with the tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkComputeStatistics Copy(Option<SparkComputeStatisticsOptions>? computeStatisticsOption = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SparkEmit.Instance.CreateComputeStatistics(
        Compute, Statistics, computeStatisticsOption is { } ? computeStatisticsOption.Value : ComputeStatisticsOption);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from the context's replacement for each child, in slot order.
        return SparkEmit.Instance.CreateComputeStatistics(
        ctx.Apply(Compute), ctx.Apply(Statistics), ctx.Apply(ComputeStatisticsOption));
    }

    // ReSharper restore ConvertToPropertyPattern

    #endregion Overrides of AstNode

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SparkComputeStatistics>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// Writes the children in slot order, and CreateObject reads them back in that same order.
        /// </summary>
        protected override void WriteChildren(SparkComputeStatistics node, SerializerContext ctx)
        {
            ctx.Write(node.Compute);
            ctx.Write(node.Statistics);
            node.ComputeStatisticsOption.Serialize(ctx);
        }

        protected override SparkComputeStatistics CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the two reads yield Compute and then
            // Statistics.
            return new SparkComputeStatistics(
                (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SparkComputeStatisticsOptions>.Read(ctx)
                , 0
            );
        }
    }

    private const long uniqueKey = 638352153443610201L;

    #endregion Serialization

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkComputeStatistics>
    {
        /// <summary>
        /// Only the option is taken from the origin, and only when it is present. The keywords are
        /// not held by the builder; they come from the origin through Copy in BuildImpl.
        /// </summary>
        public Builder(SparkComputeStatistics origin = default)
            : base(origin) {
            if (origin == null)
                return;

            if (origin.ComputeStatisticsOption.HasValue)
                computeStatisticsOption.Value = origin.ComputeStatisticsOption.Value;
        }

        public override int TypeId { get { return SparkConstants.ComputeStatistics; } }

        public SparkComputeStatisticsOptions ComputeStatisticsOption { get => computeStatisticsOption.Value; set => computeStatisticsOption.SetValue(value, this); }

        public TBuilder GetComputeStatisticsOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SparkComputeStatisticsOptions where TBuilder: BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SparkComputeStatisticsOptions, TNode, TBuilder>(factory, ref this.computeStatisticsOption);
        public SparkComputeStatisticsOptions.Builder GetComputeStatisticsOptionBuilder() => this.GetComputeStatisticsOptionBuilder(SparkComputeStatisticsOptions.Factory);
        public void SetComputeStatisticsOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SparkComputeStatisticsOptions => this.computeStatisticsOption.SetBuilder(builder, this);
        public MemberProxy<SparkComputeStatisticsOptions> GetComputeStatisticsOptionSlot() => BaseBuilder.CreateMemberProxy(this, static builder => ref builder.computeStatisticsOption);
        private Member<SparkComputeStatisticsOptions> computeStatisticsOption;

        /// <summary>
        /// With an origin, the result is a copy whose option is the nested builder's output when
        /// one is set, or the stored value otherwise. Without an origin, a new node is emitted with
        /// the builder's comments, and an ArgumentNullException is rethrown as a missing-member
        /// error.
        /// </summary>
        protected override SparkComputeStatistics BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(computeStatisticsOption.Builder?.Build() ?? computeStatisticsOption.Value, base.CopyTrackerToken);
            try
            {
                return SparkEmit.Instance.ComputeStatistics(computeStatisticsOption.Builder?.Build() ?? computeStatisticsOption.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }

    }

    #endregion
}
