namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// Elision pass that removes a SORTER node whose single successor is a
/// LAGGER EXPRESSION from the DAG. The SORTER's outgoing edges are rewired
/// to start at the SORTER's single predecessor, with their SOURCEFIELD
/// metadata rewritten to the upstream field that fed the SORTER.
/// </summary>
internal static class InfPcLaggerSorterElider
{
    /// <summary>
    /// Elides SORTER nodes that feed a LAGGER EXPRESSION from the DAG and
    /// returns the reshaped pipeline plus the topological order with elided
    /// SORTER transformations removed. When no such SORTER is found, returns
    /// the inputs unchanged.
    /// </summary>
    public static (
        IReadOnlyList<Transformation> reshapedTopologicalOrder,
        DagPipeline<Transformation> reshapedDag
    ) Elide(
        IReadOnlyList<Transformation> topologicalOrder,
        DagPipeline<Transformation> dag)
    {
        // Elision plan: SORTER -> its single predecessor
        Dictionary<DagNode<Transformation>, DagNode<Transformation>> elision = new();
        // Rewritten edge plan: SORTER outgoing edge -> upstream source field
        Dictionary<DagEdge<Transformation>, string> rewrittenEdges = new();

        foreach (DagNode<Transformation> node in dag.Nodes)
        {
            if (node.Element is not InfPcSorterTransformation)
            {
                continue;
            }

            // Distinct collapses several column edges to the same lagger into one successor, so a
            // sorter with many field links still qualifies.
            List<DagNode<Transformation>> sorterSuccessors = dag.Edges
                .Where(e => e.From == node)
                .Select(e => e.To)
                .Distinct()
                .ToList();

            if (sorterSuccessors.Count != 1 || sorterSuccessors[0].Element
                is not InfPcLaggerExpressionTransformation)
            {
                continue;
            }

            // A single predecessor is required because every rewired edge must start at exactly
            // one upstream node.
            List<DagNode<Transformation>> sorterPredecessors = dag.Edges
                .Where(e => e.To == node)
                .Select(e => e.From)
                .Distinct()
                .ToList();

            if (sorterPredecessors.Count != 1)
            {
                continue;
            }

            // Case-insensitive because field names are matched without regard to case; TryAdd
            // keeps the first source when two inbound edges target the same sorter column.
            Dictionary<string, string> sorterColumnToUpstreamOrigin =
                new(StringComparer.OrdinalIgnoreCase);

            foreach (DagEdge<Transformation> inboundEdge in dag.Edges
                .Where(e => e.To == node))
            {
                // Inbound edges lacking either field name are ignored, so their columns cannot be
                // traced upstream.
                if (inboundEdge.TryGetMetadata("TARGETFIELD", out string? target) &&
                    inboundEdge.TryGetMetadata("SOURCEFIELD", out string? source) &&
                    target != null &&
                    source != null)
                {
                    sorterColumnToUpstreamOrigin.TryAdd(target, source);
                }
            }

            Dictionary<DagEdge<Transformation>, string> edgeToUpstream = new();

            foreach (DagEdge<Transformation> edge in dag.Edges
                .Where(e => e.From == node))
            {
                if (edge.TryGetMetadata("SOURCEFIELD", out string? src) &&
                    src != null &&
                    sorterColumnToUpstreamOrigin.TryGetValue(src, out string? originalCol))
                {
                    edgeToUpstream[edge] = originalCol;
                }
            }

            // Elide only when every outgoing edge maps to an upstream column, e.g. 3 outbound
            // edges and 3 resolved; one unresolved edge leaves the sorter in place.
            if (edgeToUpstream.Count == dag.Edges.Count(e => e.From == node))
            {
                elision[node] = sorterPredecessors[0];

                foreach (KeyValuePair<DagEdge<Transformation>, string> item in edgeToUpstream)
                {
                    DagEdge<Transformation> upstreamEdge = item.Key;
                    string columnNameOrigin = item.Value;
                    rewrittenEdges[upstreamEdge] = columnNameOrigin;
                }
            }
        }

        // Returning the original objects lets callers detect "nothing changed" by reference.
        if (elision.Count == 0)
        {
            return (topologicalOrder, dag);
        }

        DagPipeline<Transformation> pipeline = new()
        {
            Nodes = dag.Nodes
                .Where(n => !elision.ContainsKey(n))
                .ToList(),
            Edges = new List<DagEdge<Transformation>>()
        };

        // Edges into an elided sorter fall through both branches and are dropped; only its
        // outgoing edges are re-emitted.
        foreach (DagEdge<Transformation> edge in dag.Edges)
        {
            bool isIncoming = elision.ContainsKey(edge.From);
            bool isOutgoing = elision.ContainsKey(edge.To);

            if (!isIncoming && !isOutgoing)
            {
                pipeline.Edges.Add(edge);
            }
            else if (isIncoming)
            {
                // The new edge starts at the sorter's predecessor and copies label and metadata,
                // then replaces SOURCEFIELD with the upstream field name.
                DagEdge<Transformation> rewritten = new(
                    elision[edge.From],
                    edge.To,
                    edge.Label,
                    edge.GetMetadata());
                rewritten.AddMetadata("SOURCEFIELD", rewrittenEdges[edge]);
                pipeline.Edges.Add(rewritten);
            }
        }

        // Filtering the existing order keeps the remaining nodes' relative order, which stays
        // valid because rewiring only shortens paths through the removed sorter.
        return (
            topologicalOrder
                .Where(t => !elision.Keys.Any(n => n.Element == t))
                .ToList(),
            pipeline
        );
    }
}
