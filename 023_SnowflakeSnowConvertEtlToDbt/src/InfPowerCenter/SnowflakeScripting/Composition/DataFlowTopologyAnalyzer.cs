namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Topological analysis of an Informatica PowerCenter data-flow DAG.
///
/// Determines the execution order of transformation nodes via Kahn's algorithm,
/// validates acyclicity, and records inter-node successor links.
/// </summary>
public static class DataFlowTopologyAnalyzer
{
    /// <summary>
    /// Analyzes the data-flow graph and returns a topologically sorted node list
    /// plus per-node direct successor indexes.
    /// </summary>
    /// <param name="nodes">Complete collection of <see cref="Transformation"/> nodes.</param>
    /// <param name="edges">Directed edges representing node-to-node data dependencies.</param>
    /// <returns>
    /// A <see cref="DataFlowTopologyAnalysis"/> containing the execution order,
    /// out-degree per node, and successor index.
    /// </returns>
    /// <exception cref="ArgumentException">Thrown when one or both nodes of an edge are not in the node list.</exception>
    /// <exception cref="InvalidOperationException">
    /// Thrown when a cycle is detected in the data flow.
    /// </exception>
    public static DataFlowTopologyAnalysis Analyze(
        IReadOnlyList<Transformation> nodes,
        IReadOnlyList<DataFlowTopologyEdge> edges)
    {
        // Every node gets an entry up front, so isolated nodes still appear in the order and
        // lookups below never miss; duplicate nodes make ToDictionary throw.
        Dictionary<Transformation, List<Transformation>> successors = nodes.ToDictionary(n => n, _ => new List<Transformation>());
        Dictionary<Transformation, int> inDegree    = nodes.ToDictionary(n => n, _ => 0);
        Dictionary<Transformation, int> outDegree   = nodes.ToDictionary(n => n, _ => 0);

        foreach (DataFlowTopologyEdge edge in edges)
        {
            if (!successors.ContainsKey(edge.From) || !successors.ContainsKey(edge.To))
            {
                throw new ArgumentException(
                    $"Edge ({edge.From.Name} -> {edge.To.Name}) references a node not present in 'nodes'.",
                    nameof(edges));
            }

            // Parallel edges are kept, so a node linked twice to the same successor counts twice
            // in both degrees and is decremented twice below.
            successors[edge.From].Add(edge.To);
            outDegree[edge.From]++;
            inDegree[edge.To]++;
        }

        // Seeding in input order makes the result deterministic: among ready nodes, the
        // earlier-listed one runs first.
        Queue<Transformation> queue = new(nodes.Where(n => inDegree[n] == 0));
        List<Transformation> sorted = new(nodes.Count);

        while (queue.Count > 0)
        {
            Transformation node = queue.Dequeue();
            sorted.Add(node);

            foreach (Transformation successor in successors[node])
            {
                inDegree[successor]--;
                if (inDegree[successor] == 0)
                {
                    queue.Enqueue(successor);
                }
            }
        }

        // Nodes on a cycle, or downstream of one, never reach in-degree zero, so any shortfall
        // means a cycle; the message lists all unprocessed nodes, not only the cyclic ones.
        if (sorted.Count < nodes.Count)
        {
            throw new InvalidOperationException(
                $"A cycle was detected in the data-flow DAG. " +
                $"Processed {sorted.Count} of {nodes.Count} nodes before cycle detection. " +
                $"Cyclic nodes: {string.Join(", ", nodes.Except(sorted).Select(n => n.Name))}");
        }

        // Read-only wrappers stop callers from mutating the internal successor lists.
        Dictionary<Transformation, IReadOnlyList<Transformation>> successorIndex
            = successors.ToDictionary(kvp => kvp.Key, kvp => (IReadOnlyList<Transformation>)kvp.Value.AsReadOnly());

        return new DataFlowTopologyAnalysis(sorted.AsReadOnly(), new Dictionary<Transformation, int>(outDegree), successorIndex);
    }
}

/// <summary>
/// Direct data-flow edge between two <see cref="Transformation"/> nodes.
/// </summary>
public sealed record DataFlowTopologyEdge(Transformation From, Transformation To);
