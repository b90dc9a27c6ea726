/*
 * Represents the options that follow COMPUTE STATISTICS as an immutable syntax tree node with a
 * single child, a choice between a keyword and a FOR clause. The constructors, GetSlot, the
 * serializer and Replace all treat that choice as slot 0. Copy and Replace create new instances
 * through SparkEmit. The nested Builder holds the choice either directly or through a choice
 * builder created on demand. On build, it writes the choice builder's result back into its field,
 * then copies the origin or emits a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST;

public class SparkComputeStatisticsOptions : SparkCompound
{
    /// <summary>
    /// The validating path rejects a choice whose Value is null.
    /// </summary>
    public readonly Choice<SparkKeyword, SparkForClause> NoscanForClause;

    public const string NodeName = "ComputeStatisticsOptions";

    /// <summary>
    /// Returns true or throws. It inspects the choice's Value, so a choice with no alternative set
    /// fails here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Choice<SparkKeyword, SparkForClause> noscanForClause)
    {
        string parameterName = null;
        if (noscanForClause.Value == null) parameterName = "NoscanForClause";

        if (parameterName != null)
            throw new ArgumentNullException(parameterName, "SparkComputeStatisticsOptions must not contain null members.");

        return true;
    }

    #region Constructors

    // ReSharper disable UnusedParameter.Local, UnusedParameter.Local

    // The internal constructor SparkEmit calls (as the other nodes have), forwarding to the protected one.
    internal SparkComputeStatisticsOptions(Choice<SparkKeyword, SparkForClause> noscanForClause) : this(noscanForClause, 0) { }
    /// <summary>
    /// Stores the choice without validation. Both the internal constructor and deserialization
    /// reach the node through this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkComputeStatisticsOptions(Choice<SparkKeyword, SparkForClause> noscanForClause, int __filler)
         : base(0)
    {
        NoscanForClause = noscanForClause;
    }

    /// <summary>
    /// Location-aware overload. Like the one above, it stores the choice without any null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkComputeStatisticsOptions(ref LocationInfo locationInfo, Choice<SparkKeyword, SparkForClause> noscanForClause)
         : base(ref locationInfo, false)
    {
        NoscanForClause = noscanForClause;
    }

    [ExcludeFromCodeCoverage]
    protected SparkComputeStatisticsOptions(ref LocationInfo locationInfo, bool isError)
    :base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SparkComputeStatisticsOptions(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node at a location. It passes true as the error flag and leaves the choice unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SparkComputeStatisticsOptions(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SparkComputeStatisticsOptions(PlainAtom node) : base(node)
    {
    }

    // ReSharper restore UnusedParameter.Local, UnusedParameter.Local

    #endregion Constructors

    #region Overrides of AstNode

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SparkConstants.ComputeStatisticsOptions; } }

    /// <summary>
    /// Only index 0 is valid, and it matches SlotCount of 1. The choice fills the slot itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => NoscanForClause.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds"),
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static Factory1117 factory;

    [ExcludeFromCodeCoverage]
    private class Factory1117 : Factory<SparkComputeStatisticsOptions, Builder>
    {
        protected override SparkComputeStatisticsOptions CreateErrorNode(ref LocationInfo location)
        {
            return new SparkComputeStatisticsOptions(ref location);
        }

        protected override SparkComputeStatisticsOptions CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SparkComputeStatisticsOptions(text);
        }

        public override Builder CreateBuilder(SparkComputeStatisticsOptions node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SparkComputeStatisticsOptions, Builder> Factory => factory ??= new Factory1117();

    /// <summary>
    /// A default argument has the default Kind, so the current choice is kept. Any other Kind
    /// replaces the current choice. The copy is registered with the tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkComputeStatisticsOptions Copy(Choice<SparkKeyword, SparkForClause> noscanForClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SparkEmit.Instance.CreateComputeStatisticsOptions(
        noscanForClause.Kind == default ? NoscanForClause : noscanForClause);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from the context's replacement for its single child.
        return SparkEmit.Instance.CreateComputeStatisticsOptions(
        ctx.Apply(NoscanForClause));
    }

    // ReSharper restore ConvertToPropertyPattern

    #endregion Overrides of AstNode

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SparkComputeStatisticsOptions>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(SparkComputeStatisticsOptions node, SerializerContext ctx)
        {
            // Writes the single child, which CreateObject reads back with Choice.Read.
            node.NoscanForClause.Serialize(ctx);
        }

        protected override SparkComputeStatisticsOptions CreateObject(SerializerContext ctx)
        {
            return new SparkComputeStatisticsOptions(
                Choice<SparkKeyword, SparkForClause>.Read(ctx)
                , 0
            );
        }
    }

    private const long uniqueKey = 632352153343610211L;

    #endregion Serialization

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkComputeStatisticsOptions>
    {
        /// <summary>
        /// Copies the origin's choice so the builder starts from it.
        /// </summary>
        public Builder(SparkComputeStatisticsOptions origin = default)
            : base(origin) {
            if (origin == null)
                return;

            noscanForClause = origin.NoscanForClause;
        }

        public override int TypeId { get { return SparkConstants.ComputeStatisticsOptions; } }

        /// <summary>
        /// Created on first access from the current choice, and cached until NoscanForClause is set
        /// again.
        /// </summary>
        public ChoiceBuilder<SparkKeyword, SparkForClause> NoscanForClauseBuilder => noscanForClauseBuilder ??= CreateChoiceBuilder(noscanForClause);
        /// <summary>
        /// A null Value is rejected only when there is no origin. Setting a value marks the builder
        /// as modified and drops the cached choice builder, so the next access rebuilds it from the
        /// new value.
        /// </summary>
        public Choice<SparkKeyword, SparkForClause> NoscanForClause { get => noscanForClause; set { if (this.Origin is null && value.Value is null) throw new ArgumentNullException(nameof(value), "NoscanForClause value can't be null."); noscanForClause = value; SetModified(); noscanForClauseBuilder = null; } }
        private Choice<SparkKeyword, SparkForClause> noscanForClause;

        private ChoiceBuilder<SparkKeyword, SparkForClause> noscanForClauseBuilder;

        /// <summary>
        /// When a choice builder exists, its result is used and also stored back into the field.
        /// With an origin, this goes through Copy. Otherwise a new node is emitted, and an
        /// ArgumentNullException is turned into a missing-member error.
        /// </summary>
        protected override SparkComputeStatisticsOptions BuildImpl()
        {
            if (this.Origin != null)
            {
                var origin = this.Origin;
                return origin.Copy(noscanForClauseBuilder is { } ? (noscanForClause = noscanForClauseBuilder.Build()) : noscanForClause, base.CopyTrackerToken);
            }
            try
            {
                return SparkEmit.Instance.ComputeStatisticsOptions(noscanForClauseBuilder is { } ? (noscanForClause = noscanForClauseBuilder.Build()) : noscanForClause);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }

    }

    #endregion
}
