using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Describes an assignment operation (SET clause in UPDATE statement).
/// </summary>
public sealed record ArtifactAssignment(
    [property: JsonPropertyName("table")] string Table,
    [property: JsonPropertyName("column")] string Column,
    [property: JsonPropertyName("value")] string Value,
    [property: JsonPropertyName("valueKind"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ValueKind = null,
    [property: JsonPropertyName("sourceTable"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? SourceTable = null,
    [property: JsonPropertyName("sourceColumn"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? SourceColumn = null
);
