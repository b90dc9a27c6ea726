using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Dependency graph between code units, used for topological levels and lineage.
/// </summary>
public interface IDependencyGraph : IAssessmentComponent
{
    /// <summary>
    /// Add a single node to this graph
    /// </summary>
    /// <param name="node">Node to add</param>
    void AddNode(Object node);

    /// <summary>
    /// Convert a relationship of AssessmentDependencyEntry into graph adjacency list
    /// for relationship query comparison
    /// </summary>
    /// <param name="node">Source node of the edge</param>
    /// <param name="neighbor">Target node of the edge</param>
    void AddEdge(Object node, Object neighbor);

    /// <summary>
    /// Get topological level for a single, known node. Actual node returned depends on current graph instance.
    /// </summary>
    /// <param name="node">Node to get info</param>
    /// <returns>Topological info for node</returns>
    public CodeUnitTopologicalInfo GetTopologicalLevel(Object node);

    /// <summary>
    /// Get topological levels with dictionary
    /// </summary>
    /// <returns>Dictionary with topological levels for graph</returns>
    public Dictionary<string, Object> GetTopologicalLevels();
    
    /// <summary>
    /// Get graph adjacency list (relationship map) from backing adjacency list implementation
    /// for additional features
    /// </summary>
    /// <returns>Hash dictionary with lineage info for node and immutable set of neighbor nodes</returns>
    public ConcurrentDictionary<CodeUnitLineageInfo, ImmutableHashSet<CodeUnitLineageInfo>> GetAdjacencyLists();

    /// <summary>
    /// Expose edge list for downstream inventory db writes.
    /// </summary>
    /// <returns>Read-only collection of (From, To) edges.</returns>
    public IReadOnlyList<(string From, CodeUnitLineageInfo To)> GetEdges();

    /// <summary>
    /// Attach an IAssessmentDb so subsequent edges are written to disk (file-backed mode).
    /// Call once immediately after construction, before any AddEdge calls.
    /// </summary>
    /// <param name="db">Assessment database instance</param>
    void UseEdgeStore(IAssessmentDb db);

    /// <summary>
    /// Flush buffered edges to the edge store now.
    /// In-memory mode is a no-op.
    /// </summary>
    void FlushEdges();

    /// <summary>
    /// Signal that topological analysis is complete; call only after GetEdges() has been called.
    /// </summary>
    void ReleaseInMemoryGraph();

}
