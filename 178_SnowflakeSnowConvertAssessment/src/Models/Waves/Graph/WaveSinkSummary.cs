using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// A wave's output endpoint — an object that consumes data and
/// writes nothing back into the warehouse.
/// </summary>
public sealed record WaveSinkSummary
{
    /// <summary>
    /// The sink object itself; Tier and the counts describe what it feeds and what it needs.
    /// </summary>
    public required WaveObjectSummary Object { get; init; }
    /// <summary>
    /// The downstream tier: "bi", "etl", "sql", or a mix.
    /// </summary>
    public required string Tier { get; init; }
    /// <summary>
    /// Workflow steps this sink feeds downstream.
    /// </summary>
    public required int DownstreamCount { get; init; }
    /// <summary>
    /// Objects this sink depends on in one hop, unlike DownstreamCount, which counts workflow
    /// steps.
    /// </summary>
    public required int DirectDependencyCount { get; init; }
}
