using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The <c>CAST</c> form is handled by <see cref="TestbedDateKeyCastCollector"/>. Every other host date-conversion
/// function is handled here, so its columns do not bypass lineage stitching merely because they are not a
/// literal or a runtime variable.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedDateKeyFunctionCollector : TestbedDateKeyCollector<SqlFunctionExpr>
{
    [ImportingConstructor]
    public TestbedDateKeyFunctionCollector(
        ITestbedMiningStore store, IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver)
        : base(store, migrationDataService, originResolver)
    {
    }

    protected override void Visit(SqlFunctionExpr node, PreConversionAssessmentContext ctx)
    {
        // The function name alone decides eligibility; CAST is not matched here, so the two
        // collectors do not double-count.
        if (!ctx.IsMineableObjectScope ||
            !DateKeyDetection.IsDateConversionFunction(node.GetNodeName()))
        {
            return;
        }

        // Each decoded source column is recorded once per occurrence; AddDateKeyColumn drops ones
        // without a base table.
        foreach (var column in DateKeyDetection.DecodedColumns(node, ctx.Mappings, ctx.SymbolResolver))
            AddDateKeyColumn(ctx, column);
    }
}
