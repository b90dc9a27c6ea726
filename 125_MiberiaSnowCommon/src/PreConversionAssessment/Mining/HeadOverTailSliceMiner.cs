using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Miner for the head-over-tail idiom: contributes the head segment of the column read by a nested
/// head and tail extraction.
/// </summary>
[Export(typeof(ISliceIdiomMiner))]
public sealed class HeadOverTailSliceMiner : ISliceIdiomMiner
{
    /// <inheritdoc />
    // The outer call is a head extraction (HeadOverTailSegment reads the node as the head over a tail).
    public SliceIdiom Idiom => SliceIdiom.Head;

    /// <inheritdoc />
    public (IColumnSymbol Column, TestbedStringLayout Layout)? Extract(
        SqlFunctionExpr node,
        SliceFunction descriptor,
        SqlExpr[] arguments,
        PreConversionAssessmentContext ctx)
    {
        // The node must itself be the outer head extraction over a tail extraction; any other
        // shape contributes nothing.
        if (StringSliceDetection.HeadOverTailSegment(node, ctx.Mappings.SliceFunctions, ctx.SymbolResolver) is not { } segment)
        {
            return null;
        }

        // Only the segment's offset from the end and its length are carried; the literal text is not constrained.
        TestbedStringSegment head = new(segment.Offset, segment.Length);
        return (segment.Column, new TestbedStringLayout(Segments: new[] { head }));
    }
}
