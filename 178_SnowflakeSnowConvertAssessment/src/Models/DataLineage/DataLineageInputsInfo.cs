/*
 * Serializable summary of what fed a lineage run: two source flags and the scan roots, written in
 * the declared order.
 */
namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

public sealed record DataLineageInputsInfo
{
    [JsonPropertyOrder(0)]
    public bool RegistryUsed { get; init; }

    [JsonPropertyOrder(1)]
    public bool SnowConvertReportsUsed { get; init; }

    /// <summary>
    /// Defaults to an empty list, so unset roots serialize as [] and never as null.
    /// </summary>
    [JsonPropertyOrder(2)]
    public IReadOnlyList<string> ScanRoots { get; init; } = [];
}
