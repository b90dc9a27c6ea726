using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Result of listing unsolved constraints: the JSON schema version plus
/// the unsolved constraint rows.
/// </summary>
public sealed record ListUnsolvedResult(
    [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
    [property: JsonPropertyName("constraints")] IReadOnlyList<UnsolvedConstraint> Constraints);
