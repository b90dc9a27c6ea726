namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Aggregation operations the SSIS Aggregate transformation supports.
/// </summary>
public enum SsisAggregationType
{
    /// <summary>Group-by dimension — not an aggregation function.</summary>
    GroupBy,

    /// <summary>COUNT(column) — counts non-null values.</summary>
    Count,

    /// <summary>COUNT(*) — counts all rows.</summary>
    CountAll,

    /// <summary>COUNT(DISTINCT column).</summary>
    CountDistinct,

    /// <summary>SUM(column).</summary>
    Sum,

    /// <summary>AVG(column).</summary>
    Average,

    /// <summary>MIN(column).</summary>
    Minimum,

    /// <summary>MAX(column).</summary>
    Maximum
}
