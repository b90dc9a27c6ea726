using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// Plain data for dynamic SQL analysis statistics. Text output lives in DynamicSqlOutputWriter.
/// </summary>
public sealed record DynamicSqlAnalysisStats
{
    [JsonPropertyName("total")]
    public int Total { get; init; }

    /// <summary>
    /// Counts are keyed by status name with the default case-sensitive comparer; an empty map means
    /// nothing was counted.
    /// </summary>
    [JsonPropertyName("statusCounts")]
    public IReadOnlyDictionary<string, int> StatusCounts { get; init; } = new Dictionary<string, int>();

    /// <summary>
    /// Category keys are counted separately from status keys, so they need not sum to the same
    /// total.
    /// </summary>
    [JsonPropertyName("categoryCounts")]
    public IReadOnlyDictionary<string, int> CategoryCounts { get; init; } = new Dictionary<string, int>();
}
