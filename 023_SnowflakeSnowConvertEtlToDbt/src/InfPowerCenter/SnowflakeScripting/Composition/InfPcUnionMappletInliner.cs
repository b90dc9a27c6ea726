using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Mapplet inlining. Each mapplet instance with an inline plan is replaced by the
/// mapplet's inner transformations, tagged with BlockLabelPrefix = instance name so they
/// are emitted grouped per instance. Edges into and out of the instance are reconnected
/// port by port to the inner transformations, and an inner UNION gets its input lineage
/// pointed at the rewired upstream transformations.
/// </summary>
internal static class InfPcUnionMappletInliner
{
    /// <summary>
    /// Replaces every mapplet instance node that has an inline plan with the mapplet's
    /// inner transformations.
    /// </summary>
    /// <remarks>
    /// Metadata keys: SOURCEFIELD / TARGETFIELD (ports compared case-insensitively).
    /// </remarks>
    public static (IReadOnlyList<Transformation> TopologicalOrder, DagPipeline<Transformation> Dag) Elide(
        IReadOnlyList<Transformation> topologicalOrder,
        DagPipeline<Transformation> dag,
        IReadOnlyDictionary<string, InfPcMappletInlinePlan> planByInstanceName)
    {
        // Instances are collected before any rewiring so that inlining one mapplet never changes
        // which nodes are matched; a node without an element or name is never inlined.
        var mapplets = new List<(DagNode<Transformation> Node, InfPcMappletInlinePlan Plan)>();
        foreach (var node in dag.Nodes)
        {
            if (node.Element is not null
                && node.Element.Name is not null
                && planByInstanceName.TryGetValue(node.Element.Name, out var plan))
            {
                mapplets.Add((node, plan));
            }
        }

        // With no plan matching a node, the caller's list and DAG are returned unchanged rather
        // than copied.
        if (mapplets.Count == 0)
        {
            return (topologicalOrder, dag);
        }

        // The input list and DAG are copied and all edits go to the copies.
        var newNodes = topologicalOrder.ToList();
        var newDagNodes = dag.Nodes.ToList();
        var newEdges = dag.Edges.ToList();

        foreach (var (node, plan) in mapplets)
        {
            InlineInstance(node, plan, newNodes, newDagNodes, newEdges);
        }

        var rewrittenDag = new DagPipeline<Transformation>() { Nodes = newDagNodes, Edges = newEdges };
        return (newNodes, rewrittenDag);
    }

    /// <summary>
    /// Inlines one mapplet instance: its inner transformations take the instance's place
    /// in the node lists (tagged with <see cref="Transformation.BlockLabelPrefix"/> = instance
    /// name), external edges into the mapplet input ports are redirected to the inner
    /// transformations reading those ports, and inner transformations feeding the mapplet
    /// output ports are connected directly to the external consumers.
    /// </summary>
    private static void InlineInstance(
        DagNode<Transformation> instanceNode,
        InfPcMappletInlinePlan plan,
        List<Transformation> newNodes,
        List<DagNode<Transformation>> newDagNodes,
        List<DagEdge<Transformation>> newEdges)
    {
        // Non-null here because only nodes with an element and a name were collected for inlining.
        var instanceName = instanceNode.Element!.Name!;
        var (innerOrder, innerDag) = plan;

        // Mapplet input boundary nodes; they are dropped, and their outgoing edges name the input
        // port in SOURCEFIELD.
        var originals = innerDag.Nodes
            .Where(n => n.Element is InputTransformation)
            .ToHashSet();
        // Mapplet output boundary nodes; they are dropped, and their incoming edges name the
        // output port in TARGETFIELD.
        var inbounds = innerDag.Nodes
            .Where(n => n.Element is OutputTransformation)
            .ToHashSet();
        var pipes = innerDag.Nodes
            .Where(n => n.Element is not null
                && n.Element is not InputTransformation
                && n.Element is not OutputTransformation)
            .ToHashSet();

        // Only nodes in the pipes set are kept, so input, output and element-less nodes never
        // reach the outer DAG.
        var innerNodes = innerDag.Nodes.Where(pipes.Contains).ToList();
        var innerTransformations = innerOrder
            .Where(t => t is not InputTransformation && t is not OutputTransformation)
            .ToList();
        // Only the first UNION gets its lineage rewired; any further UNION in the same mapplet
        // keeps its inner lineage.
        var union = innerTransformations.OfType<UnionTransformation>().FirstOrDefault();

        foreach (var transformation in innerTransformations)
        {
            // This is set on the inner transformation objects themselves, so the plan's objects
            // carry the prefix after inlining.
            transformation.BlockLabelPrefix = instanceName;
        }

        // Both lists are captured before the instance's edges are removed, because the bridges
        // below still need them.
        var upstreamEdges = newEdges.Where(e => ReferenceEquals(e.To, instanceNode)).ToList();
        var downstreamEdges = newEdges.Where(e => ReferenceEquals(e.From, instanceNode)).ToList();

        var rewiredEdges = new List<DagEdge<Transformation>>();

        // Edges between inner transformations survive as-is.
        foreach (var edge in innerDag.Edges)
        {
            if (pipes.Contains(edge.From) && pipes.Contains(edge.To))
            {
                rewiredEdges.Add(edge);
            }
        }

        // Inbound bridge: an external edge feeding a mapplet input port is redirected to
        // each inner transformation reading that port.
        foreach (var edge in innerDag.Edges)
        {
            // One inbound port can fan out: every upstream edge whose TARGETFIELD matches the port
            // yields a new edge to this inner reader. A port no upstream edge feeds produces no
            // edge.
            if (originals.Contains(edge.From)
                && pipes.Contains(edge.To)
                && edge.TryGetMetadata("SOURCEFIELD", out var inputPort)
                && !string.IsNullOrEmpty(inputPort))
            {
                foreach (var upstream in upstreamEdges)
                {
                    if (upstream.TryGetMetadata("TARGETFIELD", out var upstreamTarget)
                        && string.Equals(upstreamTarget, inputPort, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // The copy keeps the upstream label and metadata and only swaps
                        // TARGETFIELD for the inner column, so the original upstream edge is never
                        // mutated.
                        var upStreamMetadata = CopyMetadata(upstream);
                        if (edge.TryGetMetadata("TARGETFIELD", out var innerTarget) && !string.IsNullOrEmpty(innerTarget))
                        {
                            upStreamMetadata["TARGETFIELD"] = innerTarget;
                        }

                        rewiredEdges.Add(new DagEdge<Transformation>(upstream.From, edge.To, upstream.Label, upStreamMetadata));
                    }
                }
            }
        }

        // Outbound bridge: an inner transformation feeding a mapplet output port is
        // connected directly to each external consumer of that port.
        foreach (var edge in innerDag.Edges)
        {
            // Symmetric to the inbound bridge: each downstream edge whose SOURCEFIELD matches the
            // output port gets an edge from the inner producer.
            if (inbounds.Contains(edge.To)
                && pipes.Contains(edge.From)
                && edge.TryGetMetadata("TARGETFIELD", out var outputPort)
                && !string.IsNullOrEmpty(outputPort))
            {
                foreach (var downstream in downstreamEdges)
                {
                    if (downstream.TryGetMetadata("SOURCEFIELD", out var downstreamSource)
                        && string.Equals(downstreamSource, outputPort, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // SOURCEFIELD is replaced with the inner producer's column so the consumer
                        // reads the real column, not the mapplet port name.
                        var sourceEdgeMetadata = CopyMetadata(downstream);
                        if (edge.TryGetMetadata("SOURCEFIELD", out var interiorSource) && !string.IsNullOrEmpty(interiorSource))
                        {
                            sourceEdgeMetadata["SOURCEFIELD"] = interiorSource;
                        }

                        rewiredEdges.Add(new DagEdge<Transformation>(edge.From, downstream.To, downstream.Label, sourceEdgeMetadata));
                    }
                }
            }
        }

        // This removes every edge touching the instance, including any with unmatched ports, which
        // are not reconnected.
        newEdges.RemoveAll(e => ReferenceEquals(e.From, instanceNode) || ReferenceEquals(e.To, instanceNode));
        newEdges.AddRange(rewiredEdges);

        // Inner nodes take the instance's position so order is kept; if the instance is absent
        // they are appended at the end.
        var instanceDagIndex = newDagNodes.FindIndex(n => ReferenceEquals(n, instanceNode));
        if (instanceDagIndex >= 0)
        {
            newDagNodes.RemoveAt(instanceDagIndex);
            newDagNodes.InsertRange(instanceDagIndex, innerNodes);
        }
        else
        {
            newDagNodes.AddRange(innerNodes);
        }

        // Same splice for the topological list, which preserves order because the inner order is
        // already topological.
        var instanceNodeIndex = newNodes.FindIndex(t => ReferenceEquals(t, instanceNode.Element));
        if (instanceNodeIndex >= 0)
        {
            newNodes.RemoveAt(instanceNodeIndex);
            newNodes.InsertRange(instanceNodeIndex, innerTransformations);
        }
        else
        {
            newNodes.AddRange(innerTransformations);
        }

        // Point each UNION input at the transformation that now feeds its port.
        if (union is not null)
        {
            // Only rewired edges are checked, so a UNION input fed from outside through a port
            // ends up pointing at the outside transformation's Id.
            foreach (var edge in rewiredEdges)
            {
                if (ReferenceEquals(edge.To.Element, union)
                    && edge.From.Element is not null
                    && edge.TryGetMetadata("TARGETFIELD", out var targetField)
                    && !string.IsNullOrEmpty(targetField))
                {
                    var unionInput = ResolveUnionInput(union, targetField);
                    if (unionInput is not null)
                    {
                        unionInput.LineageId = edge.From.Element.Id;
                    }
                }
            }
        }
    }

    private static UnionInput? ResolveUnionInput(UnionTransformation union, string inputPort)
    {
        // The first input that has a column with the port name (any case) is chosen, or null when
        // none matches.
        return union.AllInputs.FirstOrDefault(input => input.Columns.Any(column =>
            string.Equals(column.Name, inputPort, System.StringComparison.OrdinalIgnoreCase)));
    }

    private static Dictionary<string, string> CopyMetadata(DagEdge<Transformation> edge)
    {
        // The key comparer is case-insensitive, so setting "TARGETFIELD" overwrites a copied key
        // whatever its case.
        var mapping = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        var existing = edge.GetMetadata();
        if (existing is not null)
        {
            foreach (var kv in existing)
            {
                mapping[kv.Key] = kv.Value;
            }
        }

        return mapping;
    }
}
