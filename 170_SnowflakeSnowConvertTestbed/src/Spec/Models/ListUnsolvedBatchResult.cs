using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Result of `list_unsolved_element_batch`: how many distinct unsolved
/// constraint rows each object holds, plus the IDs the DB didn't have a
/// row for, and the IDs at owner level that own no constraint row — those
/// are written to 'unwritten'.
/// </summary>
public sealed record ListUnsolvedBatchResult(
    [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
    [property: JsonPropertyName("objects")] IReadOnlyList<UnsolvedObjectCount> Objects,
    [property: JsonPropertyName("missing")] IReadOnlyList<string> Missing,
    [property: JsonPropertyName("unwritten")] IReadOnlyList<string> Unwritten);
