/*
 * Describes the result of a generation run as a record shaped for System.Text.Json, where each
 * property's attribute fixes its snake_case key. Seven positional values are required. Warnings,
 * the four timing figures, the nested compile summary and kept tables are optional and default to
 * null.
 */
using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Testbed.Coordination;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// RowsWritten is a long, so row totals above the int range still fit.
/// </summary>
public sealed record GenerateSummary(
	[property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
	[property: JsonPropertyName("out_path")] string OutPath,
	[property: JsonPropertyName("tables")] int Tables,
	[property: JsonPropertyName("rows_written")] long RowsWritten,
	[property: JsonPropertyName("csv_files")] int CsvFiles,
	[property: JsonPropertyName("manifest_path")] string ManifestPath,
	[property: JsonPropertyName("note")] string Note,
	[property: JsonPropertyName("warnings")] IReadOnlyList<string>? Warnings = null,
	[property: JsonPropertyName("elapsed_seconds")] double? ElapsedSeconds = null,
	[property: JsonPropertyName("read_seconds")] double? ReadSeconds = null,
	[property: JsonPropertyName("generate_seconds")] double? GenerateSeconds = null,
	[property: JsonPropertyName("write_seconds")] double? WriteSeconds = null,
	[property: JsonPropertyName("compile")] CompileSummary? Compile = null,
	[property: JsonPropertyName("kept_tables")] IReadOnlyList<string>? KeptTables = null);
