/*
 * Swaps each DAG node whose element name matches an entry in a router lookup for a new node that
 * carries that router transformation. Elide collects the matching nodes, builds their
 * replacements, then rebuilds the node list in its original order and re-points every edge that
 * touches a replaced node. Edges leaving a router that carry a SOURCEFIELD port also get a
 * SOURCEGROUP entry naming the router group that owns that port, found by ResolveGroupName. The
 * topological order is mapped the same way, so the returned order and pipeline agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition
{
    internal static class InfPcRouterMappletInliner
    {
        public static (
            IReadOnlyList<Transformation> Order,
            DagPipeline<Transformation> Dag
        ) Elide(
            IReadOnlyList<Transformation> topologicalOrder,
            DagPipeline<Transformation> dag,
            IReadOnlyDictionary<string, InfPcRouterTransformation> routerByInstanceName
        )
        {
            // Nodes with a null element or name, or with no matching key, are skipped; the lookup
            // uses the given dictionary's own key comparer.
            var routerNodes = new Dictionary<DagNode<Transformation>, InfPcRouterTransformation>();
            foreach (var node in dag.Nodes)
            {
                if (
                    node.Element?.Name is not null
                    && routerByInstanceName.TryGetValue(node.Element.Name, out var router)
                )
                {
                    routerNodes[node] = router;
                }
            }

            // With no routers, the same order and pipeline instances are returned unchanged.
            if (routerNodes.Count == 0)
            {
                return (topologicalOrder, dag);
            }

            var routerNodeByOriginal = new Dictionary<
                DagNode<Transformation>,
                DagNode<Transformation>
            >();
            foreach (var (oldNode, router) in routerNodes)
            {
                // The replacement keeps the Id and Type, so only the element differs from the node
                // it stands in for.
                routerNodeByOriginal[oldNode] = new DagNode<Transformation>(
                    oldNode.Id,
                    oldNode.Type,
                    router
                );
            }

            // Select keeps every node at its original position, and nodes that are not routers
            // stay the same objects.
            var newDag = new DagPipeline<Transformation>
            {
                Nodes = dag.Nodes.Select(n =>
                        routerNodeByOriginal.TryGetValue(n, out var r) ? r : n
                    )
                    .ToList(),
                Edges = new List<DagEdge<Transformation>>(),
            };
            foreach (var edge in dag.Edges)
            {
                var fromRouter = routerNodeByOriginal.TryGetValue(edge.From, out _);
                var toRouter = routerNodeByOriginal.TryGetValue(edge.To, out _);
                // Edges that touch no router are reused as they are.
                if (!fromRouter && !toRouter)
                {
                    newDag.Edges.Add(edge);
                    continue;
                }

                var newFrom = fromRouter ? routerNodeByOriginal[edge.From] : edge.From;
                var newTo = toRouter ? routerNodeByOriginal[edge.To] : edge.To;
                var metadata = edge.GetMetadata();

                // Only edges leaving a router get a group; an edge into a router only has its
                // endpoint swapped.
                if (
                    fromRouter
                    && edge.TryGetMetadata("SOURCEFIELD", out var outputPort)
                    && !string.IsNullOrEmpty(outputPort)
                )
                {
                    var routerElement = routerNodes[edge.From];
                    var groupName = ResolveGroupName(routerElement, outputPort);
                    // If no group owns the port, the metadata passes through unchanged.
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        // The metadata is copied into a new case-insensitive dictionary rather
                        // than edited in place, and any existing SOURCEGROUP is overwritten.
                        var rewritten = new Dictionary<string, string>(
                            StringComparer.OrdinalIgnoreCase
                        );
                        if (metadata is not null)
                        {
                            foreach (var kvp in metadata)
                            {
                                rewritten[kvp.Key] = kvp.Value;
                            }
                        }
                        rewritten["SOURCEGROUP"] = groupName!;
                        metadata = rewritten;
                    }
                }

                newDag.Edges.Add(new DagEdge<Transformation>(newFrom, newTo, edge.Label, metadata));
            }

            // Keyed by the old element, so entries in the order that are that same element are
            // replaced by the router.
            var elementReplacements = routerNodes.ToDictionary(pair => pair.Key.Element, pair => pair.Value);
            var newOrder = topologicalOrder
                .Select(t => elementReplacements.TryGetValue(t, out var r) ? r : t)
                .ToList();

            return (newOrder, newDag);
        }

        /// <summary>
        /// Returns the name of the first group in Groups that has a column matching the port,
        /// ignoring case, and checks the default group only after all of them. If nothing matches,
        /// it returns null. For example, a port OUT_A listed in both G1 and the default group
        /// resolves to G1.
        /// </summary>
        private static string? ResolveGroupName(InfPcRouterTransformation router, string outputPort)
        {
            foreach (var group in router.Groups)
            {
                if (
                    group.Columns.Any(c =>
                        string.Equals(c.Name, outputPort, StringComparison.OrdinalIgnoreCase)
                    )
                )
                {
                    return group.Name;
                }
            }
            if (
                router.DefaultGroup is not null
                && router.DefaultGroup.Columns.Any(c =>
                    string.Equals(c.Name, outputPort, StringComparison.OrdinalIgnoreCase)
                )
            )
            {
                return router.DefaultGroup.Name;
            }

            return null;
        }
    }
}
