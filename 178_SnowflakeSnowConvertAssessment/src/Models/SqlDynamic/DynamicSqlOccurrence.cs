/*
 * JSON-serializable record of one dynamic SQL occurrence, with each property bound to a camelCase
 * JSON name through JsonPropertyName.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

public sealed record DynamicSqlOccurrence
{
    /// <summary>
    /// Id is the only required property. The others take their initializers, or 0 for Line.
    /// </summary>
    [JsonPropertyName("id")]
    public required int Id { get; init; }

    [JsonPropertyName("line")]
    public int Line { get; init; }

    [JsonPropertyName("issueCode")]
    public string IssueCode { get; init; } = string.Empty;

    /// <summary>
    /// An occurrence reads PENDING unless a status is supplied when it is created.
    /// </summary>
    [JsonPropertyName("status")]
    public string Status { get; init; } = "PENDING";

    [JsonPropertyName("category")]
    public IReadOnlyList<string> Category { get; init; } = [];

    [JsonPropertyName("complexity")]
    public string Complexity { get; init; } = string.Empty;

    [JsonPropertyName("notes")]
    public string Notes { get; init; } = string.Empty;

    [JsonPropertyName("generatedSql")]
    public string GeneratedSql { get; init; } = string.Empty;

    [JsonPropertyName("sqlClassification")]
    public string SqlClassification { get; init; } = string.Empty;
}
