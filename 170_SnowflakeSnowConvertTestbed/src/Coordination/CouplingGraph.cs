/*
 * Groups names into connected components of an undirected graph, matching names
 * case-insensitively. Nodes must be added before any edge that touches them. GetClusters walks the
 * graph breadth-first from each unvisited name in sorted order, so cluster ids and member order
 * are the same for the same input.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Undirected, transitively closed (BFS per unvisited node). Surfaces a
/// <see cref="ClusterState"/> per connected component.
/// </summary>
internal sealed class CouplingGraph
{
    /// <summary>
    /// Maps any casing of a name to the spelling first added, so edges always point at one stored
    /// key.
    /// </summary>
    private readonly Dictionary<string, string> _canonical = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, HashSet<string>> _adjacency = new(StringComparer.OrdinalIgnoreCase);

    public void AddNode(string name)
    {
        if (!_canonical.TryAdd(name, name)) return;
        _adjacency[name] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    public void AddEdge(string a, string b)
    {
        // An edge that names an unknown node, or a self-loop in any casing, is silently dropped,
        // because AddEdge never creates nodes.
        if (!_canonical.TryGetValue(a, out var canonicalA) ||
            !_canonical.TryGetValue(b, out var canonicalB) ||
            string.Equals(canonicalA, canonicalB, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        // Both directions are stored, so the BFS reaches the whole component from any member.
        _adjacency[canonicalA].Add(canonicalB);
        _adjacency[canonicalB].Add(canonicalA);
    }

    public IReadOnlyList<ClusterState> GetClusters()
    {
        var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var clusters = new List<ClusterState>();
        foreach (var seed in _adjacency.Keys.OrderBy(id => id, StringComparer.OrdinalIgnoreCase))
        {
            if (!visited.Add(seed)) continue;
            var members = new List<string>();
            var queue = new Queue<string>();
            queue.Enqueue(seed);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                members.Add(current);
                foreach (var next in _adjacency[current])
                {
                    if (visited.Add(next)) queue.Enqueue(next);
                }
            }
            members.Sort(StringComparer.OrdinalIgnoreCase);
            // ClusterId is the component's position in this list, so 0 is the component holding
            // the alphabetically first name. An isolated node becomes a one-member cluster.
            clusters.Add(new ClusterState { ClusterId = clusters.Count, Members = members });
        }
        return clusters;
    }
}
