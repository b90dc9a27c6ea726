/*
 * Defines a summary record whose properties serialize under the snake_case JSON names in their
 * attributes, and a value type that describes a boundary column's type with flags and a scale.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Init;

public sealed record InitSummary(
    [property: JsonPropertyName("json_schema_version")]
    int JsonSchemaVersion,

    [property: JsonPropertyName("tables_persisted")]
    int TablesPersisted,

    [property: JsonPropertyName("procedures_persisted")]
    int ProceduresPersisted,

    [property: JsonPropertyName("source_fingerprint")]
    string? SourceFingerprint,

    [property: JsonPropertyName("tool_version")]
    string ToolVersion,

    [property: JsonPropertyName("state_path")]
    string StatePath,

    [property: JsonPropertyName("diagnostics")]
    IReadOnlyList<string> Diagnostics);

/// <summary>
/// IsDatetime defaults to false, so calls that pass only four arguments leave it unset.
/// </summary>
internal readonly record struct BoundaryColumnType(bool IsInteger, bool IsNumber, bool IsDate, int Scale, bool IsDatetime = false);
