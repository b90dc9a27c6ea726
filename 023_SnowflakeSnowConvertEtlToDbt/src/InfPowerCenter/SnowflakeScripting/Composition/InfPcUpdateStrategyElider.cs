using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Removes Update Strategy and Filter transformations from the DAG when
/// their effect can be carried by a downstream transformation. The carried
/// transformation is recorded on the downstream element, and the edges
/// leaving the removed node are rerouted from its single upstream node.
/// </summary>
internal static class InfPcUpdateStrategyElider
{
    public static (IReadOnlyList<Transformation> TopologicalOrder, DagPipeline<Transformation> Dag) Elide(
        IReadOnlyList<Transformation> topologicalOrder,
        DagPipeline<Transformation> dag)
    {
        // Update Strategies are elided first so that a Filter whose only consumer used to be an
        // Update Strategy can, once the Update Strategy is gone, be seen as feeding an optimized
        // target directly. The Filter search therefore runs on the already rebuilt DAG, not the
        // original one.
        var (afterUpdateStrategy, afterUpdateStrategyDag) = ApplyElisions(topologicalOrder, dag, FindUpdateStrategyElisions(dag));
        var (afterFilters, afterFilterDag) = ApplyElisions(afterUpdateStrategy, afterUpdateStrategyDag, FindFilterElisions(afterUpdateStrategyDag));
        return (afterFilters, afterFilterDag);
    }

    /// <summary>
    /// Finds the Update Strategy nodes that can be elided, mapping each one
    /// to the upstream node that replaces it as the source of its outgoing
    /// edges.
    /// </summary>
    private static Dictionary<DagNode<Transformation>, DagNode<Transformation>> FindUpdateStrategyElisions(DagPipeline<Transformation> dag)
    {
        var elided = new Dictionary<DagNode<Transformation>, DagNode<Transformation>>();
        foreach (var node in dag.Nodes)
        {
            if (node.Element is not UpdateStrategyTransformation updateStrategy)
            {
                continue;
            }

            // A node without exactly one distinct successor and exactly one distinct predecessor
            // can still be elided through the fan-out rule. That rule applies only when every one
            // of two or more successors is an optimized target.
            if (!TryGetSingleEdgePair(dag, node, out var downstreamNode, out var upstreamNode))
            {
                ElideOptimizedFanOut(dag, node, elided);
                continue;
            }

            // US -> Router: the optimized targets fed by the Router record
            // the group they are routed through.
            if (downstreamNode.Element is RouterTransformation)
            {
                // The Update Strategy is recorded nowhere here; only the Router's group is
                // recorded on each optimized target the Router feeds directly. Other Router
                // branches are left as they are.
                RecordRouterFedOptimizedTargets(dag, downstreamNode);
                elided[node] = upstreamNode;
                continue;
            }

            // US -> OptimizedTarget: the target records the Router group
            // preceding the US, when there is one.
            if (downstreamNode.Element is OptimizedUpdateStrategyTargetTransformation optimizedTarget)
            {
                RecordPrecedingRouterGroup(dag, node, upstreamNode, optimizedTarget);
                elided[node] = upstreamNode;
                continue;
            }

            // US -> Expression that reaches a target: the Expression
            // carries the US.
            if (downstreamNode.Element is ExpressionTransformation gatedExpression && FeedsTarget(dag, downstreamNode))
            {
                gatedExpression.CarriedUpdateStrategy = updateStrategy;
                elided[node] = upstreamNode;
                continue;
            }

            // Expression -> US -> UpdateStrategyTarget: elided only when the
            // US dispatch resolves over the upstream Expression.
            if (downstreamNode.Element is UpdateStrategyTargetTransformation strategyTarget
                && upstreamNode.Element is ExpressionTransformation resolvedUpstream
                && UpdateStrategyBarePortControlCarrier.TryResolveDispatch(
                    updateStrategy,
                    resolvedUpstream,
                    out _,
                    out _))
            {
                strategyTarget.PrecedingUpdateStrategy = updateStrategy;
                elided[node] = upstreamNode;
                continue;
            }
        }

        return elided;
    }

    /// <summary>
    /// A Filter whose only consumer is an optimized target is elided: the
    /// Filter is recorded on the target, together with the Router group
    /// preceding the Filter, when there is one. A Filter ahead of any other
    /// consumer is kept.
    /// </summary>
    private static Dictionary<DagNode<Transformation>, DagNode<Transformation>> FindFilterElisions(DagPipeline<Transformation> dag)
    {
        var elided = new Dictionary<DagNode<Transformation>, DagNode<Transformation>>();
        foreach (var node in dag.Nodes)
        {
            if (node.Element is not FilterTransformation filter)
            {
                continue;
            }

            // A Filter is elided only when it has exactly one predecessor and one successor;
            // unlike the Update Strategy case, there is no fan-out rule.
            if (!TryGetSingleEdgePair(dag, node, out var downstreamNode, out var upstreamNode))
            {
                continue;
            }

            if (downstreamNode.Element is OptimizedUpdateStrategyTargetTransformation optimized)
            {
                optimized.PrecedingFilter = filter;
                RecordPrecedingRouterGroup(dag, node, upstreamNode, optimized);
                elided[node] = upstreamNode;
            }
        }

        return elided;
    }

    /// <summary>
    /// Records the Router group on every optimized target directly fed by
    /// the Router.
    /// </summary>
    private static void RecordRouterFedOptimizedTargets(DagPipeline<Transformation> dag, DagNode<Transformation> routerNode)
    {
        foreach (var successor in DistinctSuccessors(dag, routerNode))
        {
            if (successor.Element is OptimizedUpdateStrategyTargetTransformation optimized)
            {
                RecordPrecedingRouterGroup(dag, successor, routerNode, optimized);
            }
        }
    }

    /// <summary>
    /// Records the Router and the group named by the SOURCEGROUP metadata of
    /// the edge from the predecessor to the consumer on the optimized target,
    /// when the predecessor is a Router. A missing SOURCEGROUP or an unknown
    /// group leaves the target unchanged.
    /// </summary>
    private static void RecordPrecedingRouterGroup(
        DagPipeline<Transformation> dag,
        DagNode<Transformation> consumerNode,
        DagNode<Transformation> predecessor,
        OptimizedUpdateStrategyTargetTransformation optimizedTarget)
    {
        if (predecessor.Element is not RouterTransformation router)
        {
            return;
        }

        // Parallel edges between the same pair are scanned, and the first non-empty SOURCEGROUP
        // wins. If they disagree, which group is recorded depends on edge order.
        var groupName = dag.Edges
            .Where(e => ReferenceEquals(e.From, predecessor) && ReferenceEquals(e.To, consumerNode))
            .Select(e => e.TryGetMetadata("SOURCEGROUP", out var value) ? value : null)
            .FirstOrDefault(g => !string.IsNullOrEmpty(g));
        if (string.IsNullOrEmpty(groupName))
        {
            return;
        }

        // Group names are compared without regard to case. A name that matches no group leaves
        // both PrecedingRouter and PrecedingRouterGroup unset, so the two are always set together
        // or not at all.
        var group = router.Groups.FirstOrDefault(g => string.Equals(g.Name, groupName, System.StringComparison.OrdinalIgnoreCase));
        if (group is null)
        {
            return;
        }

        optimizedTarget.PrecedingRouter = router;
        optimizedTarget.PrecedingRouterGroup = group;
    }

    /// <summary>
    /// Gets the distinct downstream node for the specified node,
    /// returning null if there isn't exactly one.
    /// </summary>
    /// <param name="dag">The DAG pipeline.</param>
    /// <param name="node">The node to inspect.</param>
    /// <returns>The downstream node, or null if the node doesn't have
    /// exactly one.</returns>
    private static DagNode<Transformation>? SingleDistinctDownstream(DagPipeline<Transformation> dag, DagNode<Transformation> node)
    {
        var successors = DistinctSuccessors(dag, node);
        // With zero or with several distinct successors the result is null, so the caller cannot
        // tell those two cases apart.
        return successors.Count == 1 ? successors[0] : null;
    }

    /// <summary>
    /// Checks whether data starting at the provided node reaches a target through successor edges only.
    /// </summary>
    /// <param name="dag">The DAG pipeline.</param>
    /// <param name="start">The node where the traversal starts.</param>
    /// <returns><c>true</c> when a target transformation is reachable.</returns>
    private static bool FeedsTarget(DagPipeline<Transformation> dag, DagNode<Transformation> start)
    {
        // The start node is marked visited but is never tested itself, so a start node that is
        // itself a target does not count.
        var visited = new HashSet<DagNode<Transformation>> { start };
        var queue = new Queue<DagNode<Transformation>>();
        queue.Enqueue(start);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            foreach (var next in DistinctSuccessors(dag, current))
            {
                if (!visited.Add(next))
                {
                    continue;
                }

                if (next.Element is TargetTransformation)
                {
                    return true;
                }

                queue.Enqueue(next);
            }
        }

        return false;
    }

    /// <summary>
    /// Elides an Update Strategy with a single predecessor whose two or more
    /// successors are all optimized targets: each target records the Router
    /// group preceding the Update Strategy, when there is one.
    /// </summary>
    private static void ElideOptimizedFanOut(
        DagPipeline<Transformation> dag,
        DagNode<Transformation> node,
        Dictionary<DagNode<Transformation>, DagNode<Transformation>> elided)
    {
        var predecessors = DistinctPredecessors(dag, node);
        if (predecessors.Count != 1)
        {
            return;
        }

        var successors = DistinctSuccessors(dag, node);
        if (successors.Count < 2 || successors.Any(s => s.Element is not OptimizedUpdateStrategyTargetTransformation))
        {
            return;
        }

        var preceding = predecessors[0];
        // The check above guarantees every successor is an optimized target, so this cast cannot
        // fail.
        foreach (var optimized in successors.Select(s => s.Element).Cast<OptimizedUpdateStrategyTargetTransformation>())
        {
            // Each lookup uses the edge from the predecessor into the Update Strategy node, so
            // every target receives the same Router group.
            RecordPrecedingRouterGroup(dag, node, preceding, optimized);
        }

        elided[node] = preceding;
    }

    /// <summary>
    /// Gets the transformation node before the current node and the
    /// transformation node after the current node, returning <c>false</c>
    /// if either isn't exactly one.
    /// </summary>
    /// <param name="dag">The DAG pipeline.</param>
    /// <param name="node">The node to get the previous and following
    /// node for.</param>
    /// <param name="successor">The node after the specified node.</param>
    /// <param name="predecessor">The node before the specified node.</param>
    /// <returns>Whether the previous node and following node exist.</returns>
    private static bool TryGetSingleEdgePair(
        DagPipeline<Transformation> dag,
        DagNode<Transformation> node,
        out DagNode<Transformation> successor,
        out DagNode<Transformation> predecessor)
    {
        // The out values are meaningful only when the method returns true; callers must not read
        // them otherwise.
        successor = null!;
        predecessor = null!;

        var successors = DistinctSuccessors(dag, node);
        if (successors.Count != 1)
        {
            return false;
        }

        var predecessors = DistinctPredecessors(dag, node);
        if (predecessors.Count != 1)
        {
            return false;
        }

        successor = successors[0];
        predecessor = predecessors[0];
        return true;
    }

    /// <summary>
    /// Gets the distinct downstream nodes of the specified node.
    /// </summary>
    /// <param name="dag">The DAG pipeline.</param>
    /// <param name="node">The node to get the downstream nodes of.</param>
    /// <returns>The downstream nodes of the provided node.</returns>
    private static List<DagNode<Transformation>> DistinctSuccessors(
        DagPipeline<Transformation> dag,
        DagNode<Transformation> node)
    {
        // Distinct collapses parallel edges, so two ports linking the same pair of nodes count as
        // one successor.
        return dag.Edges
            .Where(e => ReferenceEquals(e.From, node))
            .Select(e => e.To)
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Gets the distinct upstream nodes of the specified node.
    /// </summary>
    /// <param name="dag">The DAG pipeline.</param>
    /// <param name="node">The node to get the upstream nodes of.</param>
    /// <returns>The upstream nodes of the provided node.</returns>
    private static List<DagNode<Transformation>> DistinctPredecessors(
        DagPipeline<Transformation> dag,
        DagNode<Transformation> node)
    {
        return dag.Edges
            .Where(e => ReferenceEquals(e.To, node))
            .Select(e => e.From)
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Removes the elided nodes from the topological order and DAG,
    /// rerouting edges through each elided node.
    /// </summary>
    /// <param name="topologicalOrder">The topological order.</param>
    /// <param name="dag">The DAG pipeline.</param>
    /// <param name="elided">Elide dictionary (map of node to the incoming
    /// node that replaces it).</param>
    /// <returns>The updated pipeline after elision.</returns>
    private static (IReadOnlyList<Transformation> TopologicalOrder, DagPipeline<Transformation> Dag) ApplyElisions(
        IReadOnlyList<Transformation> topologicalOrder,
        DagPipeline<Transformation> dag,
        Dictionary<DagNode<Transformation>, DagNode<Transformation>> elided)
    {
        // Returning the inputs unchanged when nothing is elided avoids rebuilding an identical
        // DAG.
        if (elided.Count == 0)
        {
            return (topologicalOrder, dag);
        }

        var newDag = new DagPipeline<Transformation>
        {
            Nodes = dag.Nodes.Where(n => !elided.ContainsKey(n)).ToList(),
            Edges = new List<DagEdge<Transformation>>(),
        };

        foreach (var edge in dag.Edges)
        {
            // This rerouting resolves only one level: if an elided node's replacement were itself
            // elided in the same pass, the rebuilt edge would point at a removed node. Update
            // Strategy and Filter elisions run in separate passes, so a replacement is never a
            // node removed in the same pass unless two Update Strategies are chained.
            var fromElided = elided.ContainsKey(edge.From);
            var toElided = elided.ContainsKey(edge.To);

            if (!fromElided && !toElided)
            {
                newDag.Edges.Add(edge);
            }
            else if (fromElided)
            {
                // An edge leaving an elided node is re-sourced from its single upstream node,
                // keeping the label and metadata so SOURCEGROUP and similar keys survive. An edge
                // entering an elided node is dropped, since the rerouted outgoing edges already
                // connect the upstream node.
                var incomingNode = elided[edge.From];
                newDag.Edges.Add(new DagEdge<Transformation>(incomingNode, edge.To, edge.Label, edge.GetMetadata()));
            }
        }

        // Elided nodes are matched by their element, so the topological order keeps its original
        // relative order and only loses the removed transformations.
        var elidedElements = new HashSet<Transformation>(elided.Keys.Select(n => n.Element));
        var sortedTransformations = topologicalOrder.Where(t => !elidedElements.Contains(t)).ToList();

        return (sortedTransformations, newDag);
    }
}
