using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// Root type of a wave graph enrichment file — the artifact an external
/// enrichment producer emits to add implicit references the built-in
/// resolvers are blind to.
/// </summary>
public sealed record WaveGraphEnrichmentFile
{
    /// <summary>
    /// Not required, so an omitted value reads as zero.
    /// </summary>
    public int SchemaVersion { get; init; }
    /// <summary>
    /// No required modifier or default, so a file without edges leaves this null rather than empty.
    /// </summary>
    public IReadOnlyList<WaveGraphEnrichmentEdge> Edges { get; init; }
}

/// <summary>
/// One producer-supplied graph edge: catalog-matched fully-qualified names on
/// both sides, the relation types to add, and the evidence snippet linking it
/// to the producing execution-graph node.
/// </summary>
public sealed record WaveGraphEnrichmentEdge
{
    public string FromId { get; init; }
    public string ToId { get; init; }
    /// <summary>
    /// One edge can add several relation types between the same pair of names.
    /// </summary>
    public IReadOnlyList<string> RelationTypes { get; init; }
    public string Evidence { get; init; }
}
