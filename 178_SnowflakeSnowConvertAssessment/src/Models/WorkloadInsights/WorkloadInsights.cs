/*
 * Immutable row records for workload insight tables: outcome counts, duration percentiles, per
 * user and app execution shares with their databases, and long-running bands. Each required member
 * must be set when a record is created.
 */
namespace Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

public sealed record OutcomeMixRow
{
    public required string Outcome { get; init; }
    public long Count { get; init; }
}

public sealed record WorkloadInsightsPercentiles
{
    public required string Method { get; init; }
    /// <summary>
    /// Required, so a percentile set cannot be created without its rows, though the list itself may
    /// be empty.
    /// </summary>
    public required IReadOnlyList<PercentileRow> Rows { get; init; }
}

public sealed record PercentileRow
{
    public required string Key { get; init; }
    public required string Label { get; init; }
    public decimal DurationMs { get; init; }
}

public sealed record SchemaCorrelationRow
{
    public required string User { get; init; }
    public required string App { get; init; }
    public long Executions { get; init; }
    public decimal Pct { get; init; }
    public required IReadOnlyList<string> Databases { get; init; }
}

public sealed record LongRunningBandRow
{
    public required string Bucket { get; init; }
    public long Executions { get; init; }
}
