using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Represents a semi or anti join operation for SQL semantics.
/// </summary>
public sealed record ArtifactSemiAntiJoin(
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonPropertyName("table")] string Table,
    [property: JsonPropertyName("columns")] IReadOnlyList<string> Columns,
    [property: JsonPropertyName("childTable"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ChildTable = null,
    [property: JsonPropertyName("childColumns"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyList<string>? ChildColumns = null,
    [property: JsonPropertyName("parentTable"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ParentTable = null,
    [property: JsonPropertyName("parentColumns"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyList<string>? ParentColumns = null,
    [property: JsonPropertyName("nullAware"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] bool? NullAware = null
);
