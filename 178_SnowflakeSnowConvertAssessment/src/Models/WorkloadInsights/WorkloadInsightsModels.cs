namespace Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

/// <summary>
/// One row of the "availability by user" table: how many available-store executions a
/// single LogonUserName contributed and what share of that store's executions that is.
/// </summary>
public sealed record UserRow
{
    /// <summary>The LogonUserName value (already invariant-lowercased at the source).</summary>
    public required string User { get; init; }

    /// <summary>Count of parsed, in-scope executions attributed to this user.</summary>
    public long Executions { get; init; }

    /// <summary>Percentage of this store's executions, in [0, 100].</summary>
    public decimal Pct { get; init; }
}

/// <summary>
/// One row of the "connection context" table: how many available-store executions a single
/// (LogonUserName, ClientApplicationName) pair contributed and what share of that store's
/// executions that is.
/// </summary>
public sealed record ConnectionContextRow
{
    /// <summary>The LogonUserName value (already invariant-lowercased at the source).</summary>
    public required string User { get; init; }

    /// <summary>The ClientApplicationName value (already invariant-lowercased at the source).</summary>
    public required string App { get; init; }

    /// <summary>Count of parsed, in-scope executions attributed to this pair.</summary>
    public long Executions { get; init; }

    /// <summary>Percentage of this store's executions, in [0, 100].</summary>
    public decimal Pct { get; init; }
}

/// <summary>
/// Rendered long-running summary for templates; durations are decimal ms.
/// </summary>
public sealed record LongRunningSummary
{
    /// <summary>The label for the long-running threshold.</summary>
    public required string ThresholdLabel { get; init; }

    /// <summary>The long-running execution count.</summary>
    public long Total { get; init; }

    /// <summary>The long-running share, in [0, 100].</summary>
    public decimal PctOfExecutions { get; init; }

    /// <summary>The duration bands.</summary>
    public required IReadOnlyList<LongRunningBandRow> Bands { get; init; }

    /// <summary>The longest execution, ms.</summary>
    public decimal MaxDurationMs { get; init; }

    /// <summary>Statement-type breakdown.</summary>
    public required IReadOnlyList<LongRunningTypeRow> ByType { get; init; }

    /// <summary>The slowest executions.</summary>
    public required IReadOnlyList<LongRunningExecutionRow> Top { get; init; }
}

/// <summary>
/// Rendered statement-type breakdown row for templates and engine tables.
/// </summary>
public sealed record LongRunningTypeRow
{
    /// <summary>The coarse statement type.</summary>
    public required string StatementType { get; init; }

    /// <summary>Count in bucket.</summary>
    public long Executions { get; init; }
}

/// <summary>
/// Rendered long-running execution row for templates and engine tables. All numerics are
/// carried as decimal or long; values that were not captured are null.
/// </summary>
public sealed record LongRunningExecutionRow
{
    /// <summary>1-based rank, descending by duration.</summary>
    public int Rank { get; init; }

    /// <summary>The execution's duration, ms.</summary>
    public decimal DurationMs { get; init; }

    /// <summary>The CPU milliseconds of this statement; null when not available.</summary>
    public decimal? CpuMs { get; init; }

    /// <summary>This statement's share of the workload's total CPU, [0, 1] ratio; null when the basis is unavailable.</summary>
    public decimal? CpuShare { get; init; }

    /// <summary>The statement's read I/O count.</summary>
    public long? Reads { get; init; }

    /// <summary>The statement's write I/O count.</summary>
    public long? Writes { get; init; }

    /// <summary>The rows the statement returned or wrote.</summary>
    public long? Rows { get; init; }

    /// <summary>The coarse statement type.</summary>
    public required string StatementType { get; init; }

    /// <summary>The LogonUserName, invariant-lowercased; null when not captured.</summary>
    public string? User { get; init; }

    /// <summary>The executing database, invariant-lowercased; null when not captured.</summary>
    public string? Database { get; init; }

    /// <summary>The per-AMP CPU figure, ms; null when not captured.</summary>
    public decimal? AmpCpuMs { get; init; }

    /// <summary>The per-AMP physical I/O count; null when not captured.</summary>
    public long? IoCount { get; init; }
}

/// <summary>
/// Workload template projection of the error summary.
/// </summary>
public sealed record WorkloadErrorSummary
{
    /// <summary>Count of error-store rows.</summary>
    public long Count { get; init; }

    /// <summary>Share of all executions carrying an error, [0, 100].</summary>
    public decimal PctOfExecutions { get; init; }

    /// <summary>Count of abort rows.</summary>
    public long AbortCount { get; init; }

    /// <summary>Share of error-store rows that are aborts, [0, 100].</summary>
    public decimal AbortPctOfErrors { get; init; }

    /// <summary>The full outcome mix.</summary>
    public required IReadOnlyList<OutcomeMixRow> OutcomeMix { get; init; }
}
