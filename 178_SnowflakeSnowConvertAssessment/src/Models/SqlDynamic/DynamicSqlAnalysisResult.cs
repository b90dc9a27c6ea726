using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// Contains metadata and a dictionary of code units with dynamic SQL occurrences
/// </summary>
public sealed record DynamicSqlAnalysisResult
{
    [JsonPropertyName("metadata")]
    public required DynamicSqlAnalysisMetadata Metadata { get; init; }

    /// <summary>
    /// Code unit keys ignore case, so two IDs differing only in case collide in this default
    /// dictionary; a deserialized replacement may not keep this comparer.
    /// </summary>
    [JsonPropertyName("codeUnits")]
    public IReadOnlyDictionary<string, DynamicSqlCodeUnit> CodeUnits { get; init; }
        = new Dictionary<string, DynamicSqlCodeUnit>(StringComparer.OrdinalIgnoreCase);
}
