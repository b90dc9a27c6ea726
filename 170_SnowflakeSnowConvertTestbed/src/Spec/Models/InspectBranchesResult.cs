/*
 * Records shape branch-inspection output for JSON, mapping each property to a snake_case name; a
 * single-object result and a workload result reuse the same object-and-branches shape.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record InspectBranchesResult(
    [property: JsonPropertyName("json_schema_version")]
    int JsonSchemaVersion,
    [property: JsonPropertyName("object")]
    string Object,
    [property: JsonPropertyName("branches")]
    IReadOnlyList<BranchView> Branches);

public sealed record BranchObjectView(
    [property: JsonPropertyName("object")]
    string Object,
    [property: JsonPropertyName("branches")]
    IReadOnlyList<BranchView> Branches);

/// <summary>
/// The schema version is carried only at this top level; each per-object entry omits it.
/// </summary>
public sealed record InspectBranchesWorkloadResult(
    [property: JsonPropertyName("json_schema_version")]
    int JsonSchemaVersion,
    [property: JsonPropertyName("objects")]
    IReadOnlyList<BranchObjectView> Objects);
