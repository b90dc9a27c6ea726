/*
 * Handles CAST expressions in mineable object scopes whose target data type is listed among the
 * mappings' datetime types. Every column DateKeyDetection decodes from such a cast is passed to
 * the shared base, which records it as a date-key column.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records a resolved <c>CAST(key AS DATE)</c> to any column type the lineage layer recognizes as a date encoding.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedDateKeyCastCollector : TestbedDateKeyCollector<SqlCastSpecification>
{
    [ImportingConstructor]
    public TestbedDateKeyCastCollector(
        ITestbedMiningStore store, IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver)
        : base(store, migrationDataService, originResolver)
    {
    }

    protected override void Visit(SqlCastSpecification node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope ||
            node.Target.GetDataType() is not { } type ||
            !ctx.Mappings.DatetimeTypes.Contains(type))
        {
            return;
        }

        // One cast may yield several decoded columns or none, and each is added on its own.
        foreach (var column in DateKeyDetection.DecodedColumns(node, ctx.Mappings, ctx.SymbolResolver))
            AddDateKeyColumn(ctx, column);
    }
}
