namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public static class DagPipelineExtensions
{
    public static IEnumerable<TElement> GetPredecessorNodes<TElement>(
        this DagPipeline<TElement> dag,
        string nodeId)
    {
        // Node ids are matched here with ordinal, case-sensitive comparison, unlike HasPath, which
        // ignores case. If no node has this id, the result is empty.
        var targetNode = dag.Nodes.FirstOrDefault(node =>
            string.Equals(node.Id, nodeId));

        if (targetNode == null)
        {
            return [];
        }

        // Distinct drops repeat predecessors when several edges, such as field-level connectors,
        // join the same two nodes.
        return dag.Edges
            .Where(edge => ReferenceEquals(edge.To, targetNode))
            .Select(edge => edge.From.Element)
            .Distinct();
    }

    /// <summary>
    /// Returns true if there's a directed path from <paramref name="fromId"/> to
    /// <paramref name="toId"/> in the DAG. If <paramref name="canFollow"/> is supplied it
    /// filters which edges may be traversed — useful for expression-only edges that must
    /// not influence scheduling order.
    /// </summary>
    public static bool HasPath<TElement>(
        this DagPipeline<TElement> dag,
        string fromId,
        string toId,
        Func<DagEdge<TElement>, bool>? canFollow = null)
    {
        // The start id is marked visited before the search begins, so a cycle back to it cannot
        // loop forever. If fromId equals toId, the result is true only when a cycle returns to the
        // start.
        var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { fromId };
        var queue = new Queue<string>(new[] { fromId });

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();

            // Every edge is scanned for each node that is dequeued, so the cost is nodes times
            // edges.
            foreach (var edge in dag.Edges)
            {
                if (!string.Equals(edge.From.Id, current, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (canFollow is not null && !canFollow(edge))
                {
                    continue;
                }

                // The target is checked before the visited test, so the search stops as soon as it
                // first reaches toId.
                if (string.Equals(edge.To.Id, toId, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                if (visited.Add(edge.To.Id))
                {
                    queue.Enqueue(edge.To.Id);
                }
            }
        }

        return false;
    }
}
