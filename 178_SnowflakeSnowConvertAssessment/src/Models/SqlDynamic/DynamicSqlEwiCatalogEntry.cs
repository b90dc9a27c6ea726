using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// One EWI code from codemap.js / congregated issues, aligned with ReadEWIsFromResources.
/// </summary>
public sealed record DynamicSqlEwiCatalogEntry
{
    /// <summary>
    /// Text fields default to empty rather than null, so consumers can read them without null
    /// checks.
    /// </summary>
    [JsonPropertyName("title")]
    public string Title { get; init; } = string.Empty;

    [JsonPropertyName("severity")]
    public string Severity { get; init; } = string.Empty;

    [JsonPropertyName("description")]
    public string Description { get; init; } = string.Empty;
}
