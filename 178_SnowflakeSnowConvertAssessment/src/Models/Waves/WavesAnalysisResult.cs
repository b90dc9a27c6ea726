/*
 * Immutable record tree for the JSON output of a waves analysis; JsonPropertyOrder fixes where
 * each section appears, from schema version and metadata through cycles, objects and partitions to
 * the missing-code-unit and empty-schema reports.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

public sealed record WavesAnalysisResult
{
    /// <summary>
    /// Version of the output shape.
    /// </summary>
    [JsonPropertyOrder(0)]
    public int SchemaVersion { get; init; } = 1;

    [JsonPropertyOrder(1)]
    public WavesMetadata Metadata { get; init; } = new();

    [JsonPropertyOrder(2)]
    public WaveGraphSummary GraphSummary { get; init; } = new();

    /// <summary>
    /// Lists and sub-records default to empty instances, so leaving one unset still serializes an
    /// empty section instead of null.
    /// </summary>
    [JsonPropertyOrder(3)]
    public IReadOnlyList<WaveCycle> Cycles { get; init; } = [];

    [JsonPropertyOrder(4)]
    public IReadOnlyList<WaveObject> Objects { get; init; } = [];

    [JsonPropertyOrder(5)]
    public IReadOnlyList<WavePartition> Partitions { get; init; } = [];

    [JsonPropertyOrder(6)]
    public WavesMissingCodeUnits MissingCodeUnits { get; init; } = new();

    [JsonPropertyOrder(7)]
    public WavesEmptySchemas EmptySchemas { get; init; } = new();
}
