/*
 * Carries cluster totals (clusters, coupled and singleton objects, largest cluster) plus a state
 * path, revision and up-to-date flag as one immutable record.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// The JsonPropertyName attributes fix the snake_case wire names, so renaming a C# property leaves
/// the serialized JSON unchanged.
/// </summary>
public sealed record CompileSummary(
    [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
    [property: JsonPropertyName("clusters")] int Clusters,
    [property: JsonPropertyName("coupled_objects")] int CoupledObjects,
    [property: JsonPropertyName("singleton_objects")] int SingletonObjects,
    [property: JsonPropertyName("largest_cluster")] int LargestCluster,
    [property: JsonPropertyName("state_path")] string StatePath,
    [property: JsonPropertyName("state_revision")] long StateRevision,
    [property: JsonPropertyName("up_to_date")] bool UpToDate);
