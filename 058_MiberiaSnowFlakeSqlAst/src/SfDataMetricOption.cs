/*
 * Defines an immutable syntax-tree node with two keyword children, Data then Metric, that serves
 * as a start option in the SnowFlake SQL tree. Nodes come from three kinds of constructor. The
 * validating internal constructors reject null children. The filler constructor is used by
 * deserialization. The location and text constructors build error nodes for NodeFactory. GetSlot
 * and SlotCount expose the two children by index, and the nested Serializer writes and reads them
 * in the same order. Copy, Replace and Builder.BuildImpl never change a node; each produces a new
 * one through SfEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
public class SfDataMetricOption : SqlStartOption
{
    /// <summary>
    /// Both children are readonly and are set only in constructors; the error-node constructors
    /// leave both null.
    /// </summary>
    public readonly SfKeyword Data;
    public readonly SfKeyword Metric;

    public const string NodeName = "DataMetricOption";
    static readonly Nil InitToken;
    static NodeFactory factory;
    /// <summary>
    /// This value is returned as Serializer.Key and is the only identity the nested Serializer
    /// reports for this node type.
    /// </summary>
    const long uniqueKey = 639276724022710795L;

    /// <summary>
    /// Validation runs inside the constructor initializer, before the base constructor.
    /// MemberValidation either throws or returns true, so the conditional always passes data
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDataMetricOption(SfKeyword data, SfKeyword metric)
        : this(MemberValidation(data, metric) ? data : default, metric, default(int))
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SfKeyword data, SfKeyword metric)
    {
        var exceptionMsg =
            data == null ? "Data" :
            metric == null ? "Metric" :
            null;
        if (exceptionMsg != null)
            throw new ArgumentNullException(exceptionMsg, "SfDataMetricOption must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused __filler argument only separates this unvalidated overload from the validating
    /// one with the same keyword parameters; the deserializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDataMetricOption(SfKeyword data, SfKeyword metric, int __filler)
        : base(default(int))
    {
        // The value read here is discarded; the static constructor has already set InitToken
        // before any instance constructor runs.
        var dummy = InitToken;
        Data = data;
        Metric = metric;
    }

    /// <summary>
    /// Applies the same null validation, then records the source location with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDataMetricOption(SfKeyword data, SfKeyword metric, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(data, metric) ? data : default, metric)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfDataMetricOption(ref LocationInfo locationInfo, SfKeyword data, SfKeyword metric)
        : base(ref locationInfo, false)
    {
        var dummy = InitToken;
        Data = data;
        Metric = metric;
    }

    [ExcludeFromCodeCoverage]
    protected SfDataMetricOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfDataMetricOption(Sequence<PlainAtom> text)
        : base(text)
    {
        var dummy = InitToken;
    }

    /// <summary>
    /// Passes isError true, which produces an error node with no children; NodeFactory uses this
    /// constructor for a location-based error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfDataMetricOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfDataMetricOption(PlainAtom node)
        : base(node)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SfConstants.DataMetricOption;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is Data and index 1 is Metric, and any other index throws. This order must agree
        // with SlotCount and with the Serializer's write order.
        if (index == 0)
            return slot.Fill(Data);
        else if (index == 1)
            return slot.Fill(Metric);
        else
            throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SfDataMetricOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfDataMetricOption, Builder>
    {
        protected override SfDataMetricOption CreateErrorNode(ref LocationInfo location)
        {
            return new SfDataMetricOption(ref location);
        }

        protected override SfDataMetricOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfDataMetricOption(text);
        }

        public override Builder CreateBuilder(SfDataMetricOption node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDataMetricOption>
    {
        public override long Key { get { return SfDataMetricOption.uniqueKey; } }

        protected override void WriteChildren(SfDataMetricOption node, SerializerContext ctx)
        {
            // Children are written in slot order, and CreateObject reads them back in that same
            // order, so these two methods must change together.
            ctx.Write(node.Data);
            ctx.Write(node.Metric);
        }

        protected override SfDataMetricOption CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so deserialized children skip the null check.
            return new SfDataMetricOption(
                (SfKeyword)ctx.Read()
                , (SfKeyword)ctx.Read()
                , default(int)
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public SfDataMetricOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Builds a fresh node with the same children through SfEmit, then lets TrackCopy link it
        // to this node using the optional token source.
        var replca = SfEmit.Instance.CreateDataMetricOption(
            Data
            , Metric
        );
        TrackCopy(replca, trackerTokenSource);
        return replca;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child passes through ctx.Apply before a new node is emitted, so this node itself is
        // left unchanged.
        return SfEmit.Instance.CreateDataMetricOption(
            ctx.Apply(Data)
            , ctx.Apply(Metric)
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return SfLanguageServices.Instance; }
    }

    static SfDataMetricOption()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfDataMetricOption>
    {
        public Builder(SfDataMetricOption origin = null) : base(origin) { }

        public override int TypeId
        {
            get { return SfConstants.DataMetricOption; }
        }

        protected override SfDataMetricOption BuildImpl()
        {
            // With an origin, building returns a tracked copy of it. Otherwise only the builder's
            // Comments reach SfEmit.DataMetricOption, and any ArgumentNullException from that call
            // is rethrown as a missing-member error.
            if (Origin != null)
                return Origin.Copy(CopyTrackerToken);
            try
            {
                return SfEmit.Instance.DataMetricOption(
                    Comments
                );
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
