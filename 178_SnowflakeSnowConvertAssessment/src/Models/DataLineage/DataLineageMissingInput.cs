/*
 * Serializable record of one missing input kind, with fields written in the declared order; only
 * Kind is required, and every other field defaults to an empty string, zero or an empty list.
 */
namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

public sealed record DataLineageMissingInput
{
    [JsonPropertyOrder(0)]
    public required string Kind { get; init; }

    [JsonPropertyOrder(1)]
    public string Technology { get; init; } = "";

    /// <summary>
    /// Nothing here ties Count to the length of SamplePaths.
    /// </summary>
    [JsonPropertyOrder(2)]
    public int Count { get; init; }

    [JsonPropertyOrder(3)]
    public IReadOnlyList<string> SamplePaths { get; init; } = [];

    [JsonPropertyOrder(4)]
    public string Ask { get; init; } = "";
}
