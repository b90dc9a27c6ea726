using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Collects string layouts from a conversion call whose operand IS a string composition,
/// such as `CAST(a + @sep + b AS INTEGER)`: the head segment of the composition is what the
/// conversion parses, so it is recorded with the segment value domain of the conversion's
/// target type.
///
/// Only conversions whose target type has a segment value domain are mined, and only the
/// operands that are a head-over-tail composition add a layout.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TestbedStringSliceConversionCallCollector(
    ITestbedMiningStore store,
    IMigrationDataService migrationDataService,
    IColumnOriginResolver originResolver)
    : StringSliceCollectorBase<SqlFunctionExpr>(store, migrationDataService, originResolver)
{
    protected override void Visit(SqlFunctionExpr node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }
        var uses = new IntegerUseReader(ctx.Mappings, ctx.SymbolResolver);
        // A call with no recognised conversion target, or a target type without a segment domain,
        // mines nothing.
        var domain = StringSliceDetection.SegmentValueDomain(uses.ConversionTarget(node)?.Value, ctx.Mappings);
        if (domain is null)
        {
            return;
        }

        // A conversion may have several operands; each head-over-tail one adds its own layout to
        // its own column.
        foreach (var operand in uses.ConversionOperands(node))
        {
            if (StringSliceDetection.HeadOverTailSegment(operand, ctx.Mappings.SliceFunctions, ctx.SymbolResolver) is { } concatenated)
            {
                AddStringLayout(ctx, concatenated.Column, new TestbedStringLayout(
                    Segments: [new TestbedStringSegment(concatenated.Offset, concatenated.Length, domain)]));
            }
        }
    }
}
