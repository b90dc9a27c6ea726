using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

/// <summary>
/// One object in a relation — its handle plus the dependency edge to or from it.
/// </summary>
public sealed record WaveRelation
{
    /// <summary>
    /// The object on the far end of the edge, seen from the object the result is about.
    /// </summary>
    public required WaveObjectSummary Object { get; init; }
    /// <summary>
    /// The edge type ("P->F", "F->F"), or the synthesized "produces"/"feeds"
    /// for an edge across the handle graph's workflow bridge.
    /// </summary>
    public required string Relation { get; init; }
}

/// <summary>
/// An object's immediate (one-hop) DDL relations within the warehouse-backed
/// handle graph.
/// </summary>
public sealed record WaveRelationsResult
{
    /// <summary>
    /// The object the lookup started from; both lists hold its neighbours only, never itself.
    /// </summary>
    public required WaveObjectSummary Object { get; init; }
    /// <summary>
    /// What this object depends on directly.
    /// </summary>
    public required WaveBoundedList<WaveRelation> DependsOn { get; init; }
    /// <summary>
    /// What depends on this object directly.
    /// </summary>
    public required WaveBoundedList<WaveRelation> RequiredBy { get; init; }
}
