using System;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// One normalized source query execution, in source-dialect terms.
/// Counters follow the SQL Server normalized convention: <see cref="DurationUs"/> and
/// <see cref="CpuUs"/> are microseconds; <see cref="Reads"/>, <see cref="Writes"/> and
/// <see cref="Rows"/> are raw counts.
/// </summary>
internal sealed record WorkloadInsightsEvent(
    string EventName,
    DateTimeOffset Timestamp,
    long DurationUs,
    long CpuUs,
    long Reads,
    long Writes,
    long Rows,
    string Database,
    string User,
    string App,
    string Statement);
