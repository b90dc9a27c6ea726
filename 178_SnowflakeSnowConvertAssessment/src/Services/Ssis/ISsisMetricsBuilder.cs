using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Stats and metrics assemblers: package_metrics, data_flow_metrics and
/// assessment summary counters. Pure (no I/O).
/// </summary>
public interface ISsisMetricsBuilder
{
    /// <summary>
    /// Per-package metrics groups (Script/Destination/CM/PackageProperty) from a
    /// completed packaging partition plus the partitioned ETL DataFlow
    /// components (for complexity_level derivation).
    /// </summary>
    SsisPackageMetrics BuildPackageMetrics(
        OrganizedSsisPackage organized,
        IReadOnlyList<SsisComponent> dataFlowComponents);

    /// <summary>
    /// Aggregate data-flow metrics across partitioned ETL DataFlow components.
    /// </summary>
    SsisDataFlowMetrics BuildDataFlowMetrics(IReadOnlyList<SsisComponent> dataFlowComponents);

    /// <summary>
    /// Assessment summary over all packages; .pdtsx handling included.
    /// </summary>
    SsisAssessmentSummary BuildSummary(IReadOnlyList<SsisPackage> packages);
}
