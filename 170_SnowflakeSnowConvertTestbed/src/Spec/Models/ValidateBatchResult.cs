using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Result of `validate_batch`: per-view readiness verdicts for the views
/// that actually had a _REFRESHED file, plus the IDs the DB didn't have a
/// row for and the IDs from the request with no refreshed file (written to
/// 'unwritten').
/// </summary>
public sealed record ValidateBatchResult(
    [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
    [property: JsonPropertyName("objects")] IReadOnlyList<ReadinessVerdict> Objects,
    [property: JsonPropertyName("missing")] IReadOnlyList<string> Missing,
    [property: JsonPropertyName("unwritten")] IReadOnlyList<string> Unwritten);
