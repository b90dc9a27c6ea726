using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// <c>_manifest.json</c> — the generation's reproducibility record: the knobs that produced it (row
/// count, seed) and every file written.
/// </summary>
/// <remarks>
/// <c>file_format</c> names the writer used for the generation.
/// </remarks>
internal sealed record GenerationManifest(
    [property: JsonPropertyName("file_format")]
    string FileFormat,
    [property: JsonPropertyName("json_schema_version")]
    int JsonSchemaVersion,
    [property: JsonPropertyName("rows"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    int? Rows,
    [property: JsonPropertyName("run_date"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    DateOnly? RunDate,
    [property: JsonPropertyName("seed")]
    int Seed,
    [property: JsonPropertyName("tables")]
    IEnumerable<ManifestEntry> Tables);
