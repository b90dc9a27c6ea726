/*
 * Declares the dynamic SQL analysis stage with priority 1, and the base class supplies all
 * processing.
 */
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.ConversionTool.Tasks;

[SnowConvertTask("DynamicSqlAnalysis")]
public class DynamicSqlAnalysisTask : SnowWorkspaceTask
{
    protected override int Priority => 1;

    protected override TaskKind TaskKind => TaskKind.DynamicSqlAnalysis;
}
