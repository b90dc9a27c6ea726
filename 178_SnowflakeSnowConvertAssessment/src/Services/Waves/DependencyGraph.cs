/*
 * Keeps a directed graph as two adjacency maps kept in step: Forward maps each node to the nodes
 * it references, and Reverse maps each node to the nodes that reference it. AddEdge updates both
 * maps, and TransitiveDeps and TransitiveDependents run one breadth-first walk over whichever map
 * applies.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Directed graph over object Ids: an edge from A to B means "A references B".
/// </summary>
internal sealed class DependencyGraph<T>
{
    public Dictionary<T, HashSet<T>> Forward { get; } = new();

    public Dictionary<T, HashSet<T>> Reverse { get; } = new();

    public HashSet<T> AllNodes { get; } = new();

    public void AddNode(T node)
    {
        AllNodes.Add(node);
    }

    public void AddEdge(T from, T to)
    {
        // A self-edge is dropped entirely, so its node is not recorded either; use AddNode to
        // register it.
        if (EqualityComparer<T>.Default.Equals(from, to))
        {
            return; // self-reference
        }

        AllNodes.Add(from);
        AllNodes.Add(to);

        GetOrAdd(Forward, from).Add(to);
        GetOrAdd(Reverse, to).Add(from);
    }

    /// <summary>
    /// Transitive closure of outbound edges (downstream).
    /// </summary>
    public HashSet<T> TransitiveDeps(T node)
    {
        return Bfs(node, Forward);
    }

    /// <summary>
    /// Transitive closure of inbound edges (upstream).
    /// </summary>
    public HashSet<T> TransitiveDependents(T node)
    {
        return Bfs(node, Reverse);
    }

    private static HashSet<T> Bfs(T start, Dictionary<T, HashSet<T>> adjacency)
    {
        var visited = new HashSet<T>();
        var queue = new Queue<T>();

        // The start node is not marked visited, so it appears in the result only when a cycle
        // leads back to it.
        if (adjacency.TryGetValue(start, out var direct))
        {
            foreach (var n in direct)
            {
                queue.Enqueue(n);
            }
        }

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            // A node can be queued twice before it is dequeued; this skips the repeat.
            if (!visited.Add(current))
            {
                continue;
            }

            if (adjacency.TryGetValue(current, out var neighbors))
            {
                foreach (var n in neighbors)
                {
                    if (!visited.Contains(n))
                    {
                        queue.Enqueue(n);
                    }
                }
            }
        }

        return visited;
    }

    private static HashSet<T> GetOrAdd(Dictionary<T, HashSet<T>> d, T key)
    {
        // Each set is created on first use, and repeated edges collapse in the HashSet.
        if (!d.TryGetValue(key, out var set))
        {
            set = new HashSet<T>();
            d[key] = set;
        }
        return set;
    }
}
