/*
 * Defines the immutable root record of the workload insights report: a few header fields with
 * defaults, then report sections marked required, so every object initializer must supply each
 * section or the code does not compile.
 */
namespace Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

/// <summary>
/// Root payload of the workload insights report.
/// </summary>
public sealed record WorkloadInsightsResult
{
    /// <summary>Schema version for this report root.</summary>
    public int SchemaVersion { get; init; } = 3;

    /// <summary>
    /// Defaults to true, so code building a report for missing data has to set it to false
    /// explicitly.
    /// </summary>
    public bool Found { get; init; } = true;

    /// <summary>
    /// Required members must be assigned in the initializer, but nothing here checks the assigned
    /// text or list contents; empty strings and empty lists are accepted.
    /// </summary>
    public required string Source { get; init; }

    public required string SourceDialect { get; init; }

    public required WorkloadInsightsSummary Summary { get; init; }
    public required IReadOnlyList<WorkloadInsightsKpi> Kpis { get; init; }
    public required IReadOnlyList<DurationHistogramRow> DurationHistogram { get; init; }
    public required WorkloadInsightsPercentiles Percentiles { get; init; }
    public required IReadOnlyList<DailyWorkloadRow> Daily { get; init; }
    public required IReadOnlyList<StatementMixRow> StatementMix { get; init; }
    public required IReadOnlyList<StatementGroupRow> StatementGroups { get; init; }
    public required IReadOnlyList<ApplicationRow> Apps { get; init; }
    public required IReadOnlyList<UserRow> Users { get; init; }
    public required IReadOnlyList<ConnectionContextRow> ConnectionContext { get; init; }
    public required IReadOnlyList<SchemaCorrelationRow> SchemaCorrelation { get; init; }
    public required LongRunningSummary LongRunning { get; init; }
    public required WorkloadErrorSummary Errors { get; init; }
}
