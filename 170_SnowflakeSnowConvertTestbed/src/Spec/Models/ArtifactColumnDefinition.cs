using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Represents a column in the virtual table describing how it is computed.
/// </summary>
public sealed record ArtifactColumnDefinition(
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonPropertyName("expression"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? Expression = null,
    [property: JsonPropertyName("sourceColumns"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyList<string>? SourceColumns = null,
    [property: JsonPropertyName("valueExpression"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] ArtifactValueExpression? ValueExpression = null
);
