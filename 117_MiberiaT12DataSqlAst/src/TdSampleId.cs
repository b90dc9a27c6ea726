/*
 * Represents a SAMPLEID grammar element as an immutable syntax-tree node that holds an optional
 * keyword and a required statistics name. Internal constructors check that the name is not null,
 * then chain to protected constructors that store the two members. Other protected constructors
 * build error nodes from a location or from raw text, and the nested factory uses them. The two
 * members are exposed as ordered slots for tree traversal. The same order is used by copying, by
 * replacement and by the registered serializer, which writes and reads the optional keyword before
 * the name.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
[Category("Query")]
[GrammarElement("SAMPLEID")]
public partial class TdSampleId : TdCompound
{
    public const string NodeName = "SampleId";
    /// <summary>
    /// Holds the keyword when it is present. Copy maps a false flag to an empty option.
    /// </summary>
    public readonly Option<TdKeyword> SampleId;
    public readonly SqlName StatisticsId;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName statisticsId)
    {
        // Returns true rather than void so it can run inside a constructor-chain argument. It
        // either returns true or throws, so the default branch of the callers' conditionals is
        // never taken.
        if (statisticsId is null)
        {
            throw new System.ArgumentNullException("StatisticsId", "TdSampleId must not contain null members.");
        }
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSampleId(Option<TdKeyword> sampleId, SqlName statisticsId) : this(MemberValidation(statisticsId) ? sampleId : default, statisticsId, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSampleId(Option<TdKeyword> sampleId, SqlName statisticsId, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statisticsId) ? sampleId : default, statisticsId) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSampleId(Option<TdKeyword> sampleId, SqlName statisticsId, int __filler)
        : base(0)
    {
        SampleId = sampleId;
        StatisticsId = statisticsId;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSampleId(ref LocationInfo locationInfo, Option<TdKeyword> sampleId, SqlName statisticsId)
        : base(ref locationInfo, isError: false)
    {
        SampleId = sampleId;
        StatisticsId = statisticsId;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSampleId(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSampleId(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSampleId(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSampleId(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.SampleId;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the optional keyword and index 1 is the name, which matches SlotCount of 2.
        // Any other index throws.
        if (index == 0)
        {
            return SampleId.Fill(ref slot);
        }
        if (index == 1)
        {
            return slot.Fill(StatisticsId);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdSampleId, Builder>
    {
        protected override TdSampleId CreateErrorNode(ref LocationInfo location)
        {
            return new TdSampleId(ref location);
        }

        protected override TdSampleId CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdSampleId(text);
        }

        public override Builder CreateBuilder(TdSampleId node)
        {
            return new Builder(node);
        }
    }

    private static NodeFactory factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdSampleId, Builder> Factory
    {
        get
        {
            // Created on first access and reused afterwards.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdSampleId Copy(bool? sampleId = null, SqlName? statisticsId = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // A null flag keeps this node's keyword, true substitutes the SampleId keyword and false
        // clears it. A null name keeps the current name. For example, Copy(false) yields a node
        // with an empty keyword and the same name.
        TdSampleId newNode = TdEmit.Instance.CreateSampleId(sampleId.HasValue ? (sampleId.Value ? (Option<TdKeyword>)(TdKeyword)global::Miberia.T12Data.Sql.Ast.Keyword.SampleId : Option.Empty) : this.SampleId, statisticsId ?? this.StatisticsId);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer context to each member in slot order and builds a fresh node from
        // the results.
        return TdEmit.Instance.CreateSampleId(ctx.Apply(this.SampleId), ctx.Apply(this.StatisticsId));
    }

    private const long uniqueKey = 639276723624286380L;

    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdSampleId>
    {
        public override long Key => TdSampleId.uniqueKey;

        protected override void WriteChildren(TdSampleId node, SerializerContext ctx)
        {
            // Writes the option before the name, so CreateObject must read them back in this same
            // order.
            node.SampleId.Serialize(ctx);
            ctx.Write(node.StatisticsId);
        }

        protected override TdSampleId CreateObject(SerializerContext ctx)
        {
            // Goes through the filler constructor, so the name it reads is stored without the null
            // check.
            return new TdSampleId(Option<TdKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
        }
    }
}
}
