using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Informatica;

/// <summary>
/// Boolean flags describing notable structural characteristics of an Informatica
/// workflow.
/// </summary>
public sealed record InformaticaFlags
{
    /// <summary>
    /// A plain bool, so an unset flag serializes as false rather than being omitted.
    /// </summary>
    [JsonPropertyName("has_custom_transforms")]
    public bool HasCustomTransforms { get; init; }

    [JsonPropertyName("has_sql_override")]
    public bool HasSqlOverride { get; init; }
}
