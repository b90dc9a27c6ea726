using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Collects string layouts from a CAST — the one head a SQL-function matcher cannot
/// reach, because the cast is not a `SqlFunctionExpr`. When the cast's target type has a
/// segment value domain and its operand is a head-over-tail composition, the head segment
/// is recorded against the composed column.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TestbedStringSliceCastCollector(
    ITestbedMiningStore store,
    IMigrationDataService migrationDataService,
    IColumnOriginResolver originResolver)
    : StringSliceCollectorBase<SqlCastSpecification>(store, migrationDataService, originResolver)
{
    protected override void Visit(SqlCastSpecification node, PreConversionAssessmentContext ctx)
    {
        // Outside a mineable object the domain is treated as absent, so nothing below runs.
        var domain = ctx.IsMineableObjectScope ? StringSliceDetection.SegmentValueDomain(node.Target.GetDataType(), ctx.Mappings) : null;
        if (domain is null)
        {
            return;
        }
        // The cast operand is a choice between an expression and an implicitly typed value;
        // Value1 is its expression branch.
        if (StringSliceDetection.HeadOverTailSegment(node.CastOperand.Operand.Value1, ctx.Mappings.SliceFunctions, ctx.SymbolResolver) is { } concatenated)
        {
            // Only the head segment is recorded; the tail's layout is not proven by the cast.
            AddStringLayout(ctx, concatenated.Column, new TestbedStringLayout(
                Segments: [new TestbedStringSegment(concatenated.Offset, concatenated.Length, domain)]));
        }
    }
}
