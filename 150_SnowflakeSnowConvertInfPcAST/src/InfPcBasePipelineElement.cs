// Added: the base of the PowerCenter pipeline elements (sources, targets, transformations, instances) that
// those node classes, the delegate provider and the ETL conversion (023) use but the first commit does not
// hold; written from those callers: the element's Name, the constructors they chain to, and the copy
// each of them gives.
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST;

/// <summary>A named element of a PowerCenter pipeline.</summary>
public abstract class InfPcBasePipelineElement : InfPcCompound
{
    /// <summary>The element's NAME attribute.</summary>
    public readonly InfPcLiteral Name;

    protected InfPcBasePipelineElement(InfPcLiteral name, int __filler) : base(__filler)
    {
        Name = name;
    }

    protected InfPcBasePipelineElement(ref LocationInfo locationInfo, InfPcLiteral name) : base(ref locationInfo, false)
    {
        Name = name;
    }

    protected InfPcBasePipelineElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    protected InfPcBasePipelineElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    protected InfPcBasePipelineElement(PlainAtom node) : base(node)
    {
    }

    /// <summary>A copy of the element (the concrete kinds keep their own name and carry the tracking through).</summary>
    protected abstract InfPcBasePipelineElement CopyBasePipelineElement(InfPcLiteralValue value, ICopyTrackerTokenSource trackerTokenSource);
}
