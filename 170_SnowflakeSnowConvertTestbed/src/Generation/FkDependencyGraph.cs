using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Directed graph of <c>FOREIGN KEY</c> edges with a deterministic topological sort — the L3+L4
/// deliverable (rules in <c>docs/sql_generator_blueprint.md</c> / <c>sql_generator_foundation.md</c>).
/// </summary>
/// <remarks>
/// <para>
/// <see cref="GetTopologicalOrder"/> is Kahn's algorithm on a min-ordered frontier: every step emits
/// the alphabetically-smallest table whose parents are all already emitted, so the result is fully
/// deterministic and — for acyclic chains — is exactly "the chain parents-first". Cycles are broken
/// by dropping one edge of the smallest strongly-connected group and re-draining (L4). SCCs are
/// recomputed on the residual graph after every drain pass, so re-drains and cross-cycle interleavings
/// are always naturally captured.
/// </para>
/// </remarks>
internal sealed class FkDependencyGraph
{
    /// <summary>
    /// Children of each parent in ordinal case-insensitive order. This is what makes the SCC scan
    /// and the cycle-edge choice deterministic.
    /// </summary>
    private readonly Dictionary<string, SortedSet<string>> _adjacency =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Counts unemitted unique parents per table. The sort decrements it in place, so a second
    /// GetTopologicalOrder call sees the consumed counts, not the original ones.
    /// </summary>
    private readonly Dictionary<string, int> _inDegree = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Registers <paramref name="name"/> as a node with no edges. Idempotent — adding an existing
    /// node is a no-op. Nodes are also created implicitly by <see cref="AddEdge"/>, so calling this
    /// is only required for tables no edge references.
    /// </summary>
    public void AddNode(string name)
    {
        // TryAdd guards the adjacency reset, so re-adding a node never discards its existing
        // edges.
        if (_inDegree.TryAdd(name, 0))
        {
            _adjacency[name] = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Registers a <c>FOREIGN KEY</c> dependency: the <paramref name="child"/> table references the
    /// <paramref name="parent"/> table, so <paramref name="child"/> must be inserted after
    /// <paramref name="parent"/>. Deduplicated — a repeated edge (including one from a version-pinned
    /// scenario variant, blueprint OQ12) is ignored; in-degree counts unique edges only. An edge whose
    /// parent was never registered is a silent no-op, so callers must register every table they
    /// reference. An empty <paramref name="parent"/> — the NULL parent an inline column reference
    /// binds to when the target table was not registered — is likewise a silent no-op.
    /// </summary>
    public void AddEdge(string parent, string child)
    {
        // The parent must already be registered. An unknown parent and an empty parent return here
        // without recording anything.
        if (parent.Length == 0 || !_adjacency.TryGetValue(parent, out var children))
        {
            return;
        }

        // SortedSet.Add returns false for a repeat, so a duplicate edge never double-counts the
        // child's in-degree.
        if (children.Add(child))
        {
            // The child must already be registered. This indexer throws KeyNotFoundException for
            // an unknown child.
            _inDegree[child]++;
        }
    }

    /// <summary>
    /// Whether <paramref name="to"/> is reachable from <paramref name="from"/> by following parent
    /// edges — the cycle test behind <c>GenerationFramework.GenerateDdl</c>'s known-divergence flag: a
    /// FOREIGN KEY constraint whose parent can reach the referencing table back can never be satisfied,
    /// so SnowConvert emits the constraint as a <c>DDL140</c> comment, which the migrated data does not
    /// carry. Output-only: the extractor filters out data parents reachable from the refreshed table
    /// before calling this, so a constraint the migration DOES enforce can never be flagged.
    /// </summary>
    /// <remarks>
    /// Reads <see cref="_adjacency"/>, which <see cref="GetTopologicalOrder"/> prunes of the edges it
    /// breaks to resolve cycles.
    /// </remarks>
    public bool CanReach(string from, string to)
    {
        // A table counts as reaching itself, even with no self-edge.
        if (string.Equals(from, to, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // An unregistered source reaches nothing except itself.
        if (!_adjacency.ContainsKey(from))
        {
            return false;
        }

        // The start node is marked visited up front, so a cycle back to it cannot be pushed again.
        var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { from };
        var frontier = new Stack<string>();
        frontier.Push(from);

        while (frontier.Count > 0)
        {
            foreach (var child in _adjacency[frontier.Pop()])
            {
                // The target is checked as an edge is seen rather than on pop, which returns as
                // early as possible.
                if (string.Equals(child, to, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // Each node is pushed at most once, so the walk is bounded by the edge count even
                // when cycles remain.
                if (visited.Add(child))
                {
                    frontier.Push(child);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Deterministic topological sort (L3) with cycle breaking (L4).
    /// </summary>
    /// <returns>
    /// The insert order in <see cref="TopologicalOrderResult.Order"/> — for a chain of
    /// <c>FOREIGN KEY</c> edges, <i>the</i> chain parents-first; among mutually independent tables the
    /// alphabetically-smallest (ordinal, case-insensitive) comes first; and every dropped edge along
    /// the way, in the order it was dropped, in <see cref="TopologicalOrderResult.BrokenEdges"/>.
    /// An empty graph yields an empty order and no broken edges.
    /// </returns>
    /// <remarks>
    /// Each step pops the alphabetically-smallest table whose parents are all already emitted.
    /// When the frontier empties before every table is emitted, the graph holds a cycle: the smallest
    /// SCC's alphabetically-smallest internal edge (parent first) is dropped and recorded, and draining
    /// resumes. The sort consumes the graph's in-degrees and dropped edges.
    /// </remarks>
    [SuppressMessage(
        "Reliability",
        "CA2000:Dispose objects before losing scope",
        Justification = "Returns the stack's contents, not the stack itself; nothing to dispose.")]
    public TopologicalOrderResult GetTopologicalOrder()
    {
        // Per-table depth, starting at 0 for every registered name, so lookups below are total.
        var level = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // Seeding every table with level 0 lets Drain read level[node] and level[child] without
        // existence checks.
        foreach (var name in _inDegree.Keys)
        {
            level[name] = 0;
        }

        var tableCount = _inDegree.Count;
        // The initial frontier holds the tables with no unemitted parent, ordered so that Min is
        // the next table to emit.
        var frontier = new SortedSet<string>(
            from pair in _inDegree
            where pair.Value == 0
            select pair.Key,
            StringComparer.OrdinalIgnoreCase);
        var order = new List<string>(tableCount);
        var emitted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var broken = new List<BrokenEdge>();

        // Ordinal ordering of every registered name, computed at most once and only on the first cycle
        // — the residual SCC pass reuses it on every subsequent drain pass.
        string[]? ascending = null;
        // Each pass either emits at least one table or drops one edge, so the loop ends once all
        // edges that could block are gone.
        while (order.Count < tableCount)
        {
            Drain(frontier, emitted, order, level);
            // Leaving here skips cycle detection entirely for acyclic graphs.
            if (order.Count == tableCount)
            {
                break;
            }

            // The sorted node list never changes during the sort, because only edges are removed,
            // so it is built once.
            ascending ??= _inDegree.Keys.OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToArray();
            BreakSmallestCycleEdge(ascending, emitted, frontier, broken);
        }

        return new TopologicalOrderResult(order, broken, level);
    }

    /// <summary>
    /// Emits frontier tables alphabetically until the frontier empties, releasing children into it as
    /// their last unemitted parent goes out — keeping the level pass, the cycle branch, and
    /// GetTopologicalOrder on one definition of the drain (L3).
    /// </summary>
    private void Drain(
        SortedSet<string> frontier,
        HashSet<string> emitted,
        List<string> order,
        Dictionary<string, int> level)
    {
        while (frontier.Count > 0)
        {
            // The guard keeps the nullable Min honest. It cannot fire while Count > 0.
            var node = frontier.Min ?? throw new InvalidOperationException(
                "frontier is non-empty inside the drain loop");
            frontier.Remove(node);
            order.Add(node);
            emitted.Add(node);
            // All of a node's edges are visited even if the child was already emitted after a
            // broken edge. Decrements only come from surviving edges.
            foreach (var child in _adjacency[node])
            {
                // Monotone max-over-pops = max over all parent edges (parent finalized at emit).
                level[child] = Math.Max(level[child], level[node] + 1);
                // A child joins the frontier exactly when its last surviving parent is emitted.
                // Its level is final by then.
                if (--_inDegree[child] == 0)
                {
                    frontier.Add(child);
                }
            }
        }
    }

    /// <summary>
    /// Breaks one residual cycle edge: scans the residual nodes in <paramref name="nodesAscending"/>
    /// order for the first one with an edge to a node of its own SCC, drops that edge (L4), logs it
    /// in <paramref name="broken"/>, and moves the child onto <paramref name="frontier"/> when its
    /// last in-edge goes away.
    /// </summary>
    private void BreakSmallestCycleEdge(
        string[] nodesAscending,
        HashSet<string> emitted,
        SortedSet<string> frontier,
        List<BrokenEdge> broken)
    {
        // SCCs are recomputed on the residual graph each time, because earlier drains and drops
        // change which nodes still cycle.
        var sccId = ResidualSccIds(nodesAscending, emitted);

        string? dropParent = null;
        string? dropChild = null;
        foreach (var node in nodesAscending)
        {
            // Emitted nodes are outside the residual graph and carry no SCC id.
            if (emitted.Contains(node) || !sccId.TryGetValue(node, out var id))
            {
                continue;
            }

            var rawChildren = _adjacency[node];
            // A node with no out-edges cannot be the parent of a cycle edge.
            if (rawChildren.Count == 0)
            {
                // A genuine SCC node has an internal residual edge — no edges to scan.
                continue;
            }

            foreach (var child in rawChildren)
            {
                // The first child in the same SCC, scanning nodes and children in ordinal order,
                // fixes which edge is dropped. A self-loop also qualifies, since the child shares
                // the node's own id.
                if (sccId.TryGetValue(child, out var childId) && childId == id)
                {
                    dropParent = node;
                    dropChild = child;
                    break;
                }
            }

            if (dropParent is not null)
            {
                break;
            }
        }

        // A stalled drain implies a residual cycle, so finding no edge here means the in-degrees
        // and adjacency have drifted apart.
        if (dropParent is null || dropChild is null)
        {
            throw new InvalidOperationException(
                "Kahn's algorithm stalled but no cycle edge was found — the FK graph invariant is violated.");
        }

        // The edge is removed from the adjacency, so CanReach no longer follows it after a sort.
        _adjacency[dropParent].Remove(dropChild);
        broken.Add(new BrokenEdge(dropParent, dropChild));
        // If the child still has other unemitted parents, it stays off the frontier and may need
        // another break.
        if (--_inDegree[dropChild] == 0)
        {
            // The dropped edge was the child's last pending parent, so it is ready to emit.
            frontier.Add(dropChild);
        }
    }

    /// <summary>
    /// Recomputes the strongly-connected components of the residual graph — the un-emitted nodes
    /// <paramref name="emitted"/> does not hold and the edges between them (source and target both
    /// un-emitted). Allocates fresh scratch per call — cheap, since cycles only arise in rare broken
    /// scenarios. Returns a map from each residual node to an SCC ID (0-based, depth-first emission order).
    /// </summary>
    /// <remarks>
    /// The SCC machinery is self-contained: it rereads the edge sets directly rather than reusing
    /// the drain pass, so a stack frame's loop state lives in its enumerator (advanced in place)
    /// instead of an index that would need clamping.
    /// </remarks>
    [SuppressMessage(
        "Reliability",
        "CA2000:Dispose objects before losing scope",
        Justification = "Returns a Dictionary, not an IDisposable; the iterative-DFS frame stack never "
                      + "escapes and holds enumerators of other objects, so there is no disposal cascade.")]
    private IReadOnlyDictionary<string, int> ResidualSccIds(
        string[] nodesAscending, HashSet<string> emitted)
    {
        var disc = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var low = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var onStack = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var tarjanStack = new Stack<string>();
        var sccIdMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var index = 0;
        var sccId = 0;

        foreach (var start in nodesAscending)
        {
            // Skipping visited and emitted starts restricts Tarjan's algorithm to the residual
            // graph and to one DFS tree per unvisited node.
            if (emitted.Contains(start) || disc.ContainsKey(start))
            {
                continue;
            }

            // disc is the DFS discovery index; low starts equal to it and may only shrink.
            disc[start] = low[start] = index++;
            onStack.Add(start);
            tarjanStack.Push(start);

            // DFS frames, each carrying its own enumerator over the residual children. The
            // recursion collapses with a pop-and-propagate-low-link step at exit; an explicit
            // frame stack keeps large schemas from blowing the CLR stack.
            var frames = new Stack<(string, IEnumerator<string>)>();
            // The enumerator stored in the frame resumes where it stopped after a descent returns.
            frames.Push((start, _adjacency[start].GetEnumerator()));

            while (frames.Count > 0)
            {
                var (node, enumerator) = frames.Peek();
                var descended = false;
                // Reaching the end of the enumerator means every child of this node has been
                // handled.
                while (enumerator.MoveNext())
                {
                    var child = enumerator.Current;
                    // Edges into emitted nodes do not belong to the residual graph.
                    if (emitted.Contains(child))
                    {
                        continue;
                    }

                    // An undiscovered child is a tree edge, so the DFS descends before looking at
                    // any further siblings.
                    if (!disc.ContainsKey(child))
                    {
                        disc[child] = low[child] = index++;
                        onStack.Add(child);
                        tarjanStack.Push(child);
                        frames.Push((child, _adjacency[child].GetEnumerator()));
                        descended = true;
                        break;
                    }

                    // Only children still on the Tarjan stack share this node's component.
                    // Finished components are ignored.
                    if (onStack.Contains(child))
                    {
                        // A back edge lowers low using the child's discovery index.
                        low[node] = Math.Min(low[node], disc[child]);
                    }
                }

                if (descended)
                {
                    continue;
                }

                // All of this node's children are done, so its low value is final and is passed to
                // the DFS parent.
                frames.Pop();
                if (frames.Count > 0)
                {
                    var parent = frames.Peek().Item1;
                    low[parent] = Math.Min(low[parent], low[node]);
                }

                // A node whose low differs from its disc belongs to a component rooted higher up,
                // so it stays on the stack.
                if (low[node] != disc[node])
                {
                    continue;
                }

                // This node is a component root: everything above it on the stack, and the node
                // itself, forms one SCC.
                string popped;
                do
                {
                    popped = tarjanStack.Pop();
                    onStack.Remove(popped);
                    sccIdMap[popped] = sccId;
                }
                while (!string.Equals(popped, node, StringComparison.OrdinalIgnoreCase));
                // Ids increase in the order components complete, so a component's ids come after
                // those of components reachable from it.
                sccId++;
            }
        }

        return sccIdMap;
    }
}
