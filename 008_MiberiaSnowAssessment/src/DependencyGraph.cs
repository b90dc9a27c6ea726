/*
 * Keeps a directed graph of code units keyed by name, ignoring case, and fills it through AddNode
 * and AddEdge as immutable neighbor sets inside concurrent dictionaries. A node's topological
 * level is worked out lazily on its first GetTopologicalLevel call. That call runs an iterative
 * Tarjan pass that gives a level to every strongly connected component reachable from the node
 * that has no level yet, and caches the results. Once UseEdgeStore attaches a SQLite store, each
 * edge also goes into a locked buffer that is written 1000 rows at a time, and FlushEdges or
 * GetEdges write out the rest. ReleaseInMemoryGraph drops only memory, while Clear also empties
 * the buffer and the table.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode.Storage;
using Microsoft.Data.Sqlite;

namespace Miberia.Snow.Assessment;

public class DependencyGraph : IDependencyGraph, IAssessmentComponent
{
    // The edge store batches inserts so files with many references do not commit
    // the SQLite store once per edge.
    private const int EdgeBatchSize = 1000;

    private const string EdgeDdl = """
        CREATE TABLE IF NOT EXISTS dependency_edges (
          id INTEGER PRIMARY KEY,
          caller_id TEXT NOT NULL,
          referenced_id TEXT NOT NULL,
          is_missing INTEGER NOT NULL
        );
        """;

    /// <summary>
    /// Maps a caller key to the units it references. Because the sets are immutable, AddOrUpdate
    /// swaps in a new set rather than changing one that a reader may be enumerating.
    /// </summary>
    private readonly ConcurrentDictionary<CodeUnitLineageInfo, ImmutableHashSet<CodeUnitLineageInfo>> adjacencyLists;
    /// <summary>
    /// Cache of finished levels, written only by AddComponentLevel under topologyLock. A key here
    /// also tells later Tarjan passes that the node is already done.
    /// </summary>
    private readonly ConcurrentDictionary<CodeUnitLineageInfo, CodeUnitTopologicalInfo> topologicalLevels;
    /// <summary>
    /// edgeLock guards only edgeBatch, and topologyLock serializes level computation.
    /// </summary>
    private readonly Lock edgeLock = new();
    private readonly Lock topologyLock = new();

    // When an edge store is attached (UseEdgeStore) the graph also writes its
    // edges to SQLite.
    private IAssessmentDb? db;
    /// <summary>
    /// A single prepared insert is reused for every batch, and its parameter values are overwritten
    /// for each row.
    /// </summary>
    private SqliteCommand? insertCmd;
    /// <summary>
    /// Rows waiting to be written, read and changed only under edgeLock.
    /// </summary>
    private readonly List<DependencyEdgeRow> edgeBatch = [];

    public DependencyGraph()
    {
        adjacencyLists = new ConcurrentDictionary<CodeUnitLineageInfo, ImmutableHashSet<CodeUnitLineageInfo>>();
        topologicalLevels = new ConcurrentDictionary<CodeUnitLineageInfo, CodeUnitTopologicalInfo>();
    }
    public void AddNode(object node)
    {
        var nodeType = node.GetType();
        // The type must be exactly string. A null node throws NullReferenceException from GetType
        // before this check is reached.
        if (nodeType != typeof(string))
        {
            throw new NotSupportedException($"Node type should be string. Found type: {nodeType}");
        }
        var key = new CodeUnitLineageInfo((string)node);
        // Adds an empty neighbor set only when the name is new, and keeps an existing set
        // unchanged.
        adjacencyLists.AddOrUpdate(key, [], (_, neighbors) => neighbors);
    }

    public void AddEdge(object node, object neighbor)
    {
        var nodeType = node.GetType();
        var neighborType = neighbor.GetType();

        if (nodeType != typeof(string))
        {
            throw new NotSupportedException($"Node type should be string. Found type: {nodeType}");
        }
        if (neighborType != typeof(CodeUnitLineageInfo))
        {
            throw new NotSupportedException($"Neighbor type should be CodeUnitLineageInfo. Found type: {neighborType}");
        }

        // The key is built from the name alone with IsMissing false. Equality ignores IsMissing,
        // so it matches entries added by AddNode.
        var key = new CodeUnitLineageInfo((string)node);
        var neighborWithInfo = (CodeUnitLineageInfo)neighbor;
        // ConcurrentDictionary may run the update delegate more than once under contention, and
        // ImmutableHashSet.Add has no side effects, so a retry does no harm. If an equal neighbor
        // (same name, any case) is already present, the set is left unchanged and keeps that
        // neighbor's first IsMissing value.
        adjacencyLists.AddOrUpdate(key, [neighborWithInfo], (_, neighbors) =>
        {
            return neighbors.Add(neighborWithInfo);
        });
        // Called even when the neighbor was already in the set. The store can therefore hold
        // repeated rows for one pair while memory keeps only one.
        RememberEdge(key.Name, neighborWithInfo.Name, neighborWithInfo.IsMissing);
    }

    /// <summary>
    /// Attaches a SQLite edge store to the graph. Edges already in the
    /// adjacency lists are copied into the store, and later edges are
    /// appended to it as they arrive.
    /// </summary>
    public void UseEdgeStore(IAssessmentDb store)
    {
        if (db is not null)
        {
            return;
        }
        // db is set before the copy loop because RememberEdge does nothing while db is null.
        // insertCmd is prepared first because a batch that fills up during the copy is written
        // through it.
        db = store;
        db.EnsureSchema(EdgeDdl);
        insertCmd = db.CreateWriteCommand();
        insertCmd.CommandText = """
        INSERT INTO dependency_edges (caller_id, referenced_id, is_missing)
        VALUES ($caller, $referenced, $missing)
        """;
        insertCmd.Parameters.Add("$caller", SqliteType.Text);
        insertCmd.Parameters.Add("$referenced", SqliteType.Text);
        insertCmd.Parameters.Add("$missing", SqliteType.Integer);

        // Edges added before the store was attached are buffered now, in dictionary enumeration
        // order.
        foreach (var (node, neighbors) in adjacencyLists)
        {
            foreach (var neighbor in neighbors)
            {
                RememberEdge(node.Name, neighbor.Name, neighbor.IsMissing);
            }
        }
    }

    /// <summary>
    /// Commits every buffered edge so disk readers see all of them.
    /// </summary>
    public void FlushEdges()
    {
        List<DependencyEdgeRow>? snapshot;
        // The batch is copied and cleared under the lock and written after leaving it, so other
        // threads can keep buffering during the SQLite write.
        using (edgeLock.EnterScope())
        {
            if (edgeBatch.Count == 0)
            {
                return;
            }
            snapshot = new List<DependencyEdgeRow>(edgeBatch);
            edgeBatch.Clear();
        }
        WriteEdges(snapshot);
    }

    public Dictionary<string, object> GetTopologicalLevels() =>
        this.topologicalLevels.ToDictionary(level => level.Key.Name, level => (object)level.Value);

    public CodeUnitTopologicalInfo GetTopologicalLevel(object node)
    {
        var nodeType = node.GetType();
        if (nodeType != typeof(string))
        {
            throw new NotSupportedException($"Node type should be string. Found type: {nodeType}");
        }
        var key = new CodeUnitLineageInfo((string)node);
        // Names that appear only as neighbors, never as callers, are not keys here and get level
        // -1, which prints as "N/A".
        if (!adjacencyLists.ContainsKey(key))
        {
            return new CodeUnitTopologicalInfo(topologicalLevel: -1, hasMissingDependencies: false);
        }
        if (!topologicalLevels.TryGetValue(key, out var nodeTopologicalLevel))
        {
            // key is a CodeUnitLineageInfo, so this call resolves to the private overload and not
            // back to this method.
            return GetTopologicalLevel(key);
        }
        return nodeTopologicalLevel;
    }

    /// <summary>
    /// Releases the in-memory graph together with its computed topological
    /// levels.
    /// </summary>
    public void ReleaseInMemoryGraph()
    {
        // The store and the buffer are left as they are, so GetEdges still returns the stored rows
        // afterwards.
        adjacencyLists.Clear();
        topologicalLevels.Clear();
    }

    public void Clear()
    {
        ReleaseInMemoryGraph();
        using (edgeLock.EnterScope())
        {
            edgeBatch.Clear();
        }
        if (db is null)
        {
            return;
        }
        // Runs only when a store is attached; the table stays but its rows are deleted.
        db.ExecuteWrite(tx =>
        {
            using var clear = tx.Connection!.CreateCommand();
            clear.Transaction = tx;
            clear.CommandText = "DELETE FROM dependency_edges;";
            clear.ExecuteNonQuery();
        });
    }

    /// <summary>
    /// Provides internal access to the backing adjacency lists, for
    /// testing purposes.
    /// </summary>
    public ConcurrentDictionary<CodeUnitLineageInfo, ImmutableHashSet<CodeUnitLineageInfo>> GetAdjacencyLists()
    {
        return this.adjacencyLists;
    }

    /// <summary>
    /// Returns every edge of the graph, read from the edge store when one
    /// is attached.
    /// </summary>
    public IReadOnlyList<(string From, CodeUnitLineageInfo To)> GetEdges()
    {
        if (db is null)
        {
            var edges = new List<(string Caller, CodeUnitLineageInfo Referenced)>();
            edges.AddRange(adjacencyLists.SelectMany(item => item.Value.Select(neighbor => (item.Key.Name, neighbor))));
            return edges;
        }
        // Flushing first puts buffered rows into the table before the read, and ORDER BY id
        // returns rows in insert order.
        FlushEdges();
        var list = new List<(string Caller, CodeUnitLineageInfo Referenced)>();
        using var connection = db.OpenRead();
        using var select = connection.CreateCommand();
        select.CommandText = """
        SELECT caller_id, referenced_id, is_missing
        FROM dependency_edges
        ORDER BY id
        """;
        using var reader = select.ExecuteReader();
        while (reader.Read())
        {
            // Any nonzero is_missing is read back as a missing unit.
            list.Add((reader.GetString(0), new CodeUnitLineageInfo(reader.GetString(1), reader.GetInt32(2) != 0)));
        }
        return list;
    }

    private CodeUnitTopologicalInfo GetTopologicalLevel(CodeUnitLineageInfo node)
    {
        using (topologyLock.EnterScope())
        {
            // Checked again under the lock because another thread may have computed this node
            // since the public overload's check.
            if (!topologicalLevels.ContainsKey(node))
            {
                AddTopologicalLevels(node);
            }
            // Present after AddTopologicalLevels, because the root either closes its own component
            // or belongs to the one closed when the path empties.
            return topologicalLevels[node];
        }
    }

    /// <summary>
    /// Iterative Tarjan strongly-connected-components over the call graph.
    /// Every component gets one level: the highest level among its outside
    /// neighbors plus one, or level 0 when it has none. Components are
    /// completed in reverse topological order, so those outside levels are
    /// always computed already.
    /// </summary>
    private void AddTopologicalLevels(CodeUnitLineageInfo root)
    {
        // order holds each node's discovery index and lowest the smallest index it reaches through
        // open nodes. open is the Tarjan stack, and path replaces recursion with each node's
        // neighbor enumerator.
        var order = new Dictionary<CodeUnitLineageInfo, int>();
        var lowest = new Dictionary<CodeUnitLineageInfo, int>();
        var open = new Stack<CodeUnitLineageInfo>();
        var onOpen = new HashSet<CodeUnitLineageInfo>();
        var path = new Stack<(CodeUnitLineageInfo Node, IEnumerator<CodeUnitLineageInfo> Neighbors)>();

        void Enter(CodeUnitLineageInfo node)
        {
            // order.Count is read before the node is added, so the first node gets 0 and the next
            // gets 1.
            order[node] = lowest[node] = order.Count;
            open.Push(node);
            onOpen.Add(node);
            path.Push((node, GetNeighbors(node).GetEnumerator()));
        }

        Enter(root);
        while (path.Count > 0)
        {
            var (node, neighbors) = path.Peek();
            if (neighbors.MoveNext())
            {
                var neighbor = neighbors.Current;
                // Nodes that already have a level, from earlier passes or finished components, are
                // not entered; AddComponentLevel reads their levels instead.
                if (topologicalLevels.ContainsKey(neighbor))
                {
                    continue;
                }
                if (!order.ContainsKey(neighbor))
                {
                    Enter(neighbor);
                }
                else if (onOpen.Contains(neighbor))
                {
                    // An edge back into a node still on the open stack pulls lowest down to that
                    // node's index.
                    lowest[node] = Math.Min(lowest[node], order[neighbor]);
                }
                continue;
            }

            path.Pop();
            if (path.Count > 0)
            {
                var parent = path.Peek().Node;
                // Once a child is finished, its lowest is passed up to its parent.
                lowest[parent] = Math.Min(lowest[parent], lowest[node]);
            }
            // Example with edges A→B, B→A and B→C. C has index 2 and closes alone at level 0. B's
            // lowest becomes 0 through A, so B does not close. A closes and takes {B, A}, whose
            // highest outside neighbor level is 0, so both get level 1.
            if (lowest[node] == order[node])
            {
                AddComponentLevel(PopComponent(open, onOpen, node));
            }
        }
    }

    private static List<CodeUnitLineageInfo> PopComponent(
        Stack<CodeUnitLineageInfo> open,
        HashSet<CodeUnitLineageInfo> onOpen,
        CodeUnitLineageInfo first)
    {
        var component = new List<CodeUnitLineageInfo>();
        CodeUnitLineageInfo member;
        do
        {
            // Every node above first on the open stack belongs to its component, so popping stops
            // right after first.
            member = open.Pop();
            onOpen.Remove(member);
            component.Add(member);
        } while (!member.Equals(first));
        return component;
    }

    private void AddComponentLevel(List<CodeUnitLineageInfo> component)
    {
        // Starts at -1 so that a component with no leveled outside neighbor gets level 0.
        int maxNeighbor = -1;
        bool hasMissingDependencies = false;
        foreach (var member in component)
        {
            foreach (var neighbor in GetNeighbors(member))
            {
                // The missing flag comes from each edge's own neighbor and is also inherited from
                // the levels of the neighbors.
                hasMissingDependencies |= neighbor.IsMissing;
                // Members of this component have no level yet, so edges inside it, including self
                // loops, do not raise its level.
                if (topologicalLevels.TryGetValue(neighbor, out var neighborLevel))
                {
                    maxNeighbor = Math.Max(neighborLevel.TopologicalLevel, maxNeighbor);
                    hasMissingDependencies |= neighborLevel.HasMissingDependencies;
                }
            }
        }
        
        var level = new CodeUnitTopologicalInfo(
            maxNeighbor + 1,
            hasMissingDependencies);
        foreach (var member in component)
        {
            topologicalLevels[member] = level;
        }
    }

    private IEnumerable<CodeUnitLineageInfo> GetNeighbors(CodeUnitLineageInfo node)
    {
        if (!adjacencyLists.TryGetValue(node, out var neighbors))
        {
            // A name that is only referenced has no set and is treated as a leaf.
            return [];
        }
        return neighbors;
    }

    private void RememberEdge(string callerId, string referencedId, bool isMissing)
    {
        if (db is null)
        {
            return;
        }
        List<DependencyEdgeRow>? snapshot = null;
        using (edgeLock.EnterScope())
        {
            edgeBatch.Add(new DependencyEdgeRow(callerId, referencedId, isMissing));
            // For example, 2500 edges cause two 1000-row writes as they are added and leave 500
            // rows for FlushEdges.
            if (edgeBatch.Count >= EdgeBatchSize)
            {
                snapshot = new List<DependencyEdgeRow>(edgeBatch);
                edgeBatch.Clear();
            }
        }
        if (snapshot is not null)
        {
            WriteEdges(snapshot);
        }
    }

    private void WriteEdges(List<DependencyEdgeRow> snapshot)
    {
        // Does nothing before UseEdgeStore.
        if (db is null || insertCmd is null)
        {
            return;
        }
        var command = insertCmd;
        db.ExecuteWrite(tx =>
        {
            // The shared command is bound to each new transaction, so all rows of one snapshot go
            // in a single write.
            command.Transaction = tx;
            foreach (var row in snapshot)
            {
                command.Parameters["$caller"].Value = row.CallerId;
                command.Parameters["$referenced"].Value = row.ReferencedId;
                command.Parameters["$missing"].Value = row.IsMissing ? 1 : 0;
                command.ExecuteNonQuery();
            }
        });
    }

    private readonly record struct DependencyEdgeRow(string CallerId, string ReferencedId, bool IsMissing);
}
