/*
 * Represents a parsed query-logging option made of an optional keyword node and a required keyword
 * node, and supplies the means to inspect, copy, rebuild, serialize and edit it. Internal
 * constructors check that StatsUsage is present, then chain to protected constructors that store
 * the fields; the error constructors leave both fields unset. GetSlot exposes the two children by
 * position, and Copy and Replace create new nodes through TdEmit.Instance. The nested Serializer
 * writes and reads the children in one fixed order. The Builder holds the optional part as a bool?
 * and either copies an origin node or asks TdEmit to create a new one.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
#nullable disable
public class TdLoggingDetailedStatsUsageOption : TdBeginQueryLoggingOption
{
    /// <summary>
    /// Option so the keyword can be absent; it is the only member MemberValidation does not check.
    /// </summary>
    public readonly Option<TdKeyword> Detailed;
    public readonly TdKeyword StatsUsage;
    public new const string NodeName = "LoggingDetailedStatsUsageOption";

    /// <summary>
    /// Instance behind the Factory property, created on first access and reused after that.
    /// </summary>
    private static TdLoggingDetailedStatsUsageOption.NodeFactory factory;

    /// <summary>
    /// Returns true or throws, so it can run inside a constructor initializer, where statements are
    /// not allowed; only StatsUsage is checked because Detailed may be empty.
    /// </summary>
    private static bool MemberValidation(TdKeyword statsUsage)
    {
        string paramName = statsUsage is null ? "StatsUsage" : null;
        if (paramName != null)
            throw new ArgumentNullException(paramName, "TdLoggingDetailedStatsUsageOption must not contain null members.");
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLoggingDetailedStatsUsageOption(Option<TdKeyword> detailed, TdKeyword statsUsage) : this(MemberValidation(statsUsage) ? detailed : default, statsUsage, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdLoggingDetailedStatsUsageOption(Option<TdKeyword> detailed, TdKeyword statsUsage, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statsUsage) ? detailed : default, statsUsage) { }

    /// <summary>
    /// The unused int only sets this overload apart from the internal constructor with the same
    /// first two parameters; it skips validation, so callers such as the serializer must supply
    /// StatsUsage themselves.
    /// </summary>
    protected TdLoggingDetailedStatsUsageOption(
        Option<TdKeyword> detailed,
        TdKeyword statsUsage,
        int __filler)
        : base(0)
    {
        this.Detailed = detailed;
        this.StatsUsage = statsUsage;
    }

    protected TdLoggingDetailedStatsUsageOption(
        ref LocationInfo locationInfo,
        Option<TdKeyword> detailed,
        TdKeyword statsUsage)
        : base(ref locationInfo, false)
    {
        this.Detailed = detailed;
        this.StatsUsage = statsUsage;
    }

    /// <summary>
    /// This and the error constructors below leave Detailed and StatsUsage at their default values.
    /// </summary>
    protected TdLoggingDetailedStatsUsageOption(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected internal TdLoggingDetailedStatsUsageOption(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected internal TdLoggingDetailedStatsUsageOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    protected TdLoggingDetailedStatsUsageOption(PlainAtom node)
        : base(node)
    {
    }

    protected override int AstType => TdConstants.LoggingDetailedStatsUsageOption;

    /// <summary>
    /// Index 0 hands the slot to the option's own Fill, and index 1 fills it from StatsUsage; any
    /// other index throws, so SlotCount must stay at 2.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return this.Detailed.Fill(ref slot);
            case 1:
                return slot.Fill(this.StatsUsage);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount => 2;

    public static Factory<TdLoggingDetailedStatsUsageOption, TdLoggingDetailedStatsUsageOption.Builder> Factory
    {
        get
        {
            return TdLoggingDetailedStatsUsageOption.factory ?? (TdLoggingDetailedStatsUsageOption.factory = new TdLoggingDetailedStatsUsageOption.NodeFactory());
        }
    }

    /// <summary>
    /// A null detailed keeps the current Detailed, true puts a new Detailed keyword in place, and
    /// false makes the option empty; StatsUsage is always reused. For example, Copy(false) on a
    /// node that has DETAILED returns one without it.
    /// </summary>
    public TdLoggingDetailedStatsUsageOption Copy(
        bool? detailed = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdLoggingDetailedStatsUsageOption node = TdEmit.Instance.CreateLoggingDetailedStatsUsageOption(detailed.HasValue ? (detailed.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Detailed : (Option<TdKeyword>)Option.Empty) : this.Detailed, this.StatsUsage);
        // Records the new node against this one through the given token source before returning
        // it.
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Applies the replacer context to each child, including the optional one, and builds a fresh
    /// node from the results.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateLoggingDetailedStatsUsageOption(ctx.Apply<TdKeyword>(this.Detailed), ctx.Apply<TdKeyword>(this.StatsUsage));

    /// <summary>
    /// Key that ties this node type to its Serializer.
    /// </summary>
    private const long uniqueKey = 639276723623769319;

    private class NodeFactory : Factory<TdLoggingDetailedStatsUsageOption, TdLoggingDetailedStatsUsageOption.Builder>
    {
        protected override TdLoggingDetailedStatsUsageOption CreateErrorNode(
            ref LocationInfo location)
        {
            return new TdLoggingDetailedStatsUsageOption(ref location);
        }

        protected override TdLoggingDetailedStatsUsageOption CreateErrorNode(
            Sequence<PlainAtom> text)
        {
            return new TdLoggingDetailedStatsUsageOption(text);
        }

        public override TdLoggingDetailedStatsUsageOption.Builder CreateBuilder(
            TdLoggingDetailedStatsUsageOption node)
        {
            return new TdLoggingDetailedStatsUsageOption.Builder(node);
        }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : 
        Compound.CompoundSerializer<TdLoggingDetailedStatsUsageOption>
    {
        public override long Key => TdLoggingDetailedStatsUsageOption.uniqueKey;

        protected override void WriteChildren(
          TdLoggingDetailedStatsUsageOption node,
          SerializerContext ctx)
        {
            // Detailed is written before StatsUsage, and CreateObject must read them in that same
            // order.
            node.Detailed.Serialize(ctx);
            ctx.Write<TdKeyword>(node.StatsUsage);
        }

        protected override TdLoggingDetailedStatsUsageOption CreateObject(
            SerializerContext ctx)
        {
            // Builds through the filler constructor, so MemberValidation's null check is not
            // applied to deserialized members.
            return new TdLoggingDetailedStatsUsageOption(Option<TdKeyword>.Read(ctx), (TdKeyword) ctx.Read(), 0);
        }
    }

    public class Builder : CompoundBuilder<TdLoggingDetailedStatsUsageOption>
    {
        private bool? detailed;

        /// <summary>
        /// detailed becomes true only when the origin has the keyword; otherwise it stays null,
        /// which Copy treats as keeping the current empty value.
        /// </summary>
        public Builder(TdLoggingDetailedStatsUsageOption origin = null)
          : base(origin)
        {
            if (origin == null)
                return;
            if (origin.Detailed.HasValue)
                this.detailed = new bool?(origin.Detailed.HasValue);
        }

        public override int TypeId => TdConstants.LoggingDetailedStatsUsageOption;

        public bool? Detailed
        {
            get => this.detailed;
            set
            {
                this.detailed = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// With an origin, the build is a copy that changes only Detailed; without one, TdEmit
        /// creates the node from detailed and the collected comments, and an ArgumentNullException
        /// from that call becomes the builder's missing-member exception.
        /// </summary>
        protected override TdLoggingDetailedStatsUsageOption BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(this.detailed, this.CopyTrackerToken);
            try
            {
                return TdEmit.Instance.LoggingDetailedStatsUsageOption(this.detailed, this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
