/*
 * Top-level data-lineage record whose JsonPropertyOrder values set the serialized member order,
 * from schema version through findings.
 */
#nullable enable

using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

/// <summary>The top-level data-lineage artifact.</summary>
public sealed record DataLineageResult
{
    /// <summary>
    /// Defaults to 1, so a record built without setting it still carries a schema version.
    /// </summary>
    [JsonPropertyOrder(0)]
    public int SchemaVersion { get; init; } = 1;

    [JsonPropertyOrder(1)]
    public DataLineageMetadata Metadata { get; init; } = new();

    [JsonPropertyOrder(2)]
    public DataLineageSummary Summary { get; init; } = new();

    [JsonPropertyOrder(3)]
    public DataLineageCanvas Canvas { get; init; } = new();

    /// <summary>
    /// Defaults to an empty array instead of null, so the list is written empty when nothing is
    /// missing.
    /// </summary>
    [JsonPropertyOrder(4)]
    public IReadOnlyList<DataLineageMissingInput> MissingInputs { get; init; } = Array.Empty<DataLineageMissingInput>();

    /// <summary>The flow of data as connected prose; may be null.</summary>
    [JsonPropertyOrder(5)]
    public string? Narrative { get; init; }

    [JsonPropertyOrder(6)]
    public IReadOnlyList<DataLineageFinding> Findings { get; init; } = Array.Empty<DataLineageFinding>();
}
