/*
 * Immutable records for a workload-insights report: one server summary, KPI values paired with a
 * format string, and row shapes for duration buckets, daily totals with per-bucket splits,
 * statement types, statement groups and applications.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

public sealed record WorkloadInsightsSummary
{
    public string Server { get; init; } = "";
    public string Engine { get; init; } = "";
    /// <summary>
    /// Because this member is `required`, every object initializer must assign it, even though it
    /// has an empty-list default.
    /// </summary>
    public required IReadOnlyList<string> Databases { get; init; } = [];
    public string FirstSeen { get; init; } = "";
    public string LastSeen { get; init; } = "";
    /// <summary>
    /// The default is descriptive text only; nothing in these records applies the filters.
    /// </summary>
    public string CaptureFilters { get; init; } = "duration >= 0.5 s · one database · is_system = 0";
}

public sealed record WorkloadInsightsKpi
{
    public required string Key { get; init; }
    public required string Label { get; init; }
    public decimal Value { get; init; }
    /// <summary>
    /// Value holds a bare number, and Format is the separate string that goes with it.
    /// </summary>
    public required string Format { get; init; }
}

public sealed record DurationHistogramRow
{
    public required string Bucket { get; init; }
    public long Executions { get; init; }
    public decimal Pct { get; init; }
}

public sealed record DailyWorkloadRow
{
    public required string Day { get; init; }
    public long Executions { get; init; }
    public long Errors { get; init; }
    /// <summary>
    /// Each day's execution total sits next to its own per-bucket breakdown.
    /// </summary>
    public required IReadOnlyList<DailyBucketRow> Buckets { get; init; }
}

public sealed record DailyBucketRow
{
    public required string Bucket { get; init; }
    public long Executions { get; init; }
}

public sealed record StatementMixRow
{
    public required string StatementType { get; init; }
    public long Executions { get; init; }
    public decimal Pct { get; init; }
}

public sealed record StatementGroupRow
{
    public required string Group { get; init; }
    public long Executions { get; init; }
}

public sealed record ApplicationRow
{
    public required string App { get; init; }
    public long Executions { get; init; }
    public decimal Pct { get; init; }
}
