/*
 * Defines immutable records that System.Text.Json maps to and from snake_case DAG JSON. A model
 * holds a schema version, a generation timestamp kept as a plain string, and a list of graphs.
 * Each graph carries descriptive text plus node and edge lists. Edges and parent links refer to
 * nodes by Id string, and nothing here checks that those Ids exist. Absent lists deserialize as
 * empty arrays rather than null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Ssis.Dag;

/// <summary>
/// Wire model for SSIS package DAG JSON files.
/// Contains nodes (controls, data flow components) and edges (precedence constraints).
/// </summary>
public sealed record SsisDagModel
{
    /// <summary>
    /// Defaults to 1 when schema_version is missing from the JSON.
    /// </summary>
    [JsonPropertyName("schema_version")]
    public int SchemaVersion { get; init; } = 1;

    /// <summary>
    /// Because this is required, deserializing JSON that lacks generated_at throws instead of
    /// leaving it null.
    /// </summary>
    [JsonPropertyName("generated_at")]
    public required string GeneratedAt { get; init; }

    [JsonPropertyName("graphs")]
    public IReadOnlyList<SsisDagGraph> Graphs { get; init; } = [];
}

public sealed record SsisDagGraph
{
    [JsonPropertyName("kind")]
    public required string Kind { get; init; }

    [JsonPropertyName("package_path")]
    public required string PackagePath { get; init; }

    [JsonPropertyName("output_file")]
    public required string OutputFile { get; init; }

    [JsonPropertyName("title")]
    public required string Title { get; init; }

    [JsonPropertyName("subtitle")]
    public required string Subtitle { get; init; }

    [JsonPropertyName("nodes")]
    public IReadOnlyList<SsisDagNode> Nodes { get; init; } = [];

    [JsonPropertyName("edges")]
    public IReadOnlyList<SsisDagEdge> Edges { get; init; } = [];
}

public sealed record SsisDagNode
{
    [JsonPropertyName("id")]
    public required string Id { get; init; }

    [JsonPropertyName("label")]
    public required string Label { get; init; }

    [JsonPropertyName("subtype")]
    public string? SubType { get; init; }

    [JsonPropertyName("status")]
    public string? Status { get; init; }

    /// <summary>
    /// Holds another node's Id as a plain string, which is neither resolved nor validated here.
    /// </summary>
    [JsonPropertyName("parent")]
    public string? Parent { get; init; }

    [JsonPropertyName("is_container")]
    public bool IsContainer { get; init; }

    [JsonPropertyName("sql_info")]
    public SsisDagSqlInfo? SqlInfo { get; init; }
}

public sealed record SsisDagEdge
{
    /// <summary>
    /// From and To are node Id strings, and the edge runs from From to To.
    /// </summary>
    [JsonPropertyName("from")]
    public required string From { get; init; }

    [JsonPropertyName("to")]
    public required string To { get; init; }
}

public sealed record SsisDagSqlInfo
{
    [JsonPropertyName("sql")]
    public string? Sql { get; init; }

    [JsonPropertyName("source_type")]
    public string? SourceType { get; init; }

    [JsonPropertyName("task_name")]
    public string? TaskName { get; init; }
}
