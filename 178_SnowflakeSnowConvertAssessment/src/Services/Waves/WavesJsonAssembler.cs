/*
 * Turns the dependency analysis' intermediate results (graph, groups, partitions, missing code
 * units and empty schemas) into one WavesAnalysisResult. Assemble first computes transitive reach
 * in both directions and per-partition ranks, then passes these shared lookups to the builders for
 * the graph summary, the cycle list, the per-object rows and the partition deployment orders.
 * Ranks come from a longest-path topological pass over the groups inside each partition, so a
 * unit's rank counts the group layers of in-partition prerequisites before it. The lists built
 * here are ordered by ordinal id or by number, so they do not depend on dictionary or set
 * enumeration order.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System;
using System.Collections.Generic;
using System.Linq;
using Models.Waves;
using CodeUnitRegistry;
using Jobs.Services.GraphBuilding;

/// <summary>
/// Assembles the final <see cref="WavesAnalysisResult"/> from the pipeline's intermediate
/// outputs.
/// </summary>
internal static class WavesJsonAssembler
{
    /// <summary>
    /// Maps each partition kind to the string written as PartitionType; BuildNodeToPartitionInfo
    /// indexes it directly, so a kind absent from this map throws KeyNotFoundException.
    /// </summary>
    private static readonly IReadOnlyDictionary<PartitionKind, string> PartitionKindString =
        new Dictionary<PartitionKind, string>
        {
            [PartitionKind.SimpleObject] = "simpleObject",
            [PartitionKind.UserPrioritized] = "userPrioritized",
            [PartitionKind.Regular] = "regular",
        };

    /// <summary>
    /// Assembles the full Waves analysis result from the pipeline's intermediate outputs.
    /// </summary>
    public static WavesAnalysisResult Assemble(WavesAssemblerInput input)
    {
        // Reach maps and ranks are built once and shared by several builders below; the forward
        // map yields transitive dependencies and the reverse map yields transitive dependents.
        var forwardReach = BuildReachMap(input.Graph.Forward);
        var reverseReach = BuildReachMap(input.Graph.Reverse);
        var ranks = ComputeRanks(input);

        return new WavesAnalysisResult
        {
            Metadata = input.Metadata,
            GraphSummary = BuildGraphSummary(input, forwardReach, reverseReach),
            Cycles = BuildCycles(input),
            Objects = BuildObjects(input, ranks, forwardReach, reverseReach),
            Partitions = BuildPartitions(input, ranks),
            MissingCodeUnits = input.MissingCodeUnits,
            EmptySchemas = input.EmptySchemas,
        };
    }

    private static WaveGraphSummary BuildGraphSummary(
        WavesAssemblerInput input,
        IReadOnlyDictionary<string, ReachInfo> forwardReach,
        IReadOnlyDictionary<string, ReachInfo> reverseReach)
    {
        int nodes = input.Graph.AllNodeIds.Count;
        // Each forward entry is a set, so an edge counts once per ordered pair; 5 edges over 3
        // nodes gives 5/3 rounded to 1.67, and an empty graph yields 0 instead of dividing by
        // zero.
        int edges = input.Graph.Forward.Values.Sum(neighbors => neighbors.Count);
        double averageDependenciesPerNode = nodes == 0 ? 0.0 : Math.Round((double)edges / nodes, 2);

        return new WaveGraphSummary
        {
            Nodes = nodes,
            Edges = edges,
            AverageDependenciesPerNode = averageDependenciesPerNode,
            Connectivity = BuildConnectivity(input),
            Statistics = BuildGraphStatistics(input, forwardReach, reverseReach),
        };
    }

    /// <summary>
    /// Each group counts as one strongly connected unit, but only groups with more than one member
    /// count as cyclic, so a single-member group is never counted here even if its node has a
    /// self-edge.
    /// </summary>
    private static WaveConnectivity BuildConnectivity(WavesAssemblerInput input) => new()
    {
        WeaklyConnectedCodeUnits = ComputeWccCount(input.Graph),
        StronglyConnectedCodeUnits = input.Groups.Count,
        CyclicDependenciesCount = input.Groups.Count(group => group.Count > 1),
    };

    private static WaveGraphStatistics BuildGraphStatistics(
        WavesAssemblerInput input,
        IReadOnlyDictionary<string, ReachInfo> forwardReach,
        IReadOnlyDictionary<string, ReachInfo> reverseReach)
    {
        // The maxima use transitive counts that exclude the node itself; a node missing from a
        // reach map gets the default ReachInfo and contributes 0.
        int maxDependencies = 0;
        int maxDependents = 0;
        foreach (string nodeId in input.Graph.AllNodeIds)
        {
            int dependencies = forwardReach.GetValueOrDefault(nodeId).ExcludingSelf;
            if (dependencies > maxDependencies)
            {
                maxDependencies = dependencies;
            }

            int dependents = reverseReach.GetValueOrDefault(nodeId).ExcludingSelf;
            if (dependents > maxDependents)
            {
                maxDependents = dependents;
            }
        }

        // These two counts use direct edges: a node with no entry in the adjacency map, or with an
        // empty set, has no edges in that direction.
        int withoutDependents = input.Graph.AllNodeIds.Count(node =>
            !input.Graph.Reverse.TryGetValue(node, out var reverseNeighbors) || reverseNeighbors.Count == 0);
        int withoutDependencies = input.Graph.AllNodeIds.Count(node =>
            !input.Graph.Forward.TryGetValue(node, out var forwardNeighbors) || forwardNeighbors.Count == 0);

        return new WaveGraphStatistics
        {
            CodeUnitsWithoutDependents = withoutDependents,
            CodeUnitsWithoutDependencies = withoutDependencies,
            MaxDependenciesPerCodeUnit = maxDependencies,
            MaxDependentsPerCodeUnit = maxDependents,
        };
    }

    /// <summary>
    /// Number of <i>weakly</i> connected components — clusters that are connected when direction is ignored.
    /// </summary>
    private static int ComputeWccCount(DependencyCodeUnitsGraph<CodeUnit> graph)
    {
        // Direction is ignored by unioning both ends of each forward edge; Find indexes the parent
        // map directly, so every neighbor must also be in AllNodeIds.
        var unionFind = new UnionFind(graph.AllNodeIds);
        foreach (var (node, neighbors) in graph.Forward)
        {
            foreach (string neighbor in neighbors)
            {
                unionFind.Union(node, neighbor);
            }
        }

        // The number of distinct roots after all unions is the component count; an isolated node
        // is its own root and counts as one component.
        var components = new HashSet<string>(StringComparer.Ordinal);
        foreach (string nodeId in graph.AllNodeIds)
        {
            components.Add(unionFind.Find(nodeId));
        }

        return components.Count;
    }

    /// <summary>
    /// Dependency cycles: every group with more than one member.
    /// Each cycle is reported once, with its participants sorted by id.
    /// Cycles are sorted by their first participant; ties keep their group order.
    /// </summary>
    private static IReadOnlyList<WaveCycle> BuildCycles(WavesAssemblerInput input)
    {
        var cycles = new List<WaveCycle>();
        // CycleId is the index in Groups, counting skipped single-member groups, so ids need not
        // be contiguous: groups sized 1, 3, 2 give cycle ids 1 and 2.
        for (int i = 0; i < input.Groups.Count; i++)
        {
            var group = input.Groups[i];
            if (group.Count <= 1)
            {
                continue;
            }

            cycles.Add(new WaveCycle
            {
                CycleId = i,
                CodeUnitIds = group.OrderBy(id => id, StringComparer.Ordinal).ToList()!,
            });
        }

        // Participants are already sorted, so index 0 is each cycle's smallest id; the CycleId
        // tiebreak makes the order deterministic, because List.Sort is not stable.
        cycles.Sort((a, b) =>
        {
            int cmp = string.CompareOrdinal(a.CodeUnitIds[0], b.CodeUnitIds[0]);
            return cmp != 0 ? cmp : a.CycleId.CompareTo(b.CycleId);
        });
        return cycles;
    }

    private static IReadOnlyList<WaveObject> BuildObjects(
        WavesAssemblerInput input,
        IReadOnlyDictionary<string, int> ranks,
        IReadOnlyDictionary<string, ReachInfo> forwardReach,
        IReadOnlyDictionary<string, ReachInfo> reverseReach)
    {
        // A node in no partition keeps the default tuple, which yields PartitionNumber 0 and an
        // empty PartitionType.
        var nodeToPartition = BuildNodeToPartitionInfo(input.Partitions);
        var objects = new List<WaveObject>(input.Graph.AllNodeIds.Count);

        foreach (string nodeId in input.Graph.AllNodeIds.OrderBy(id => id, StringComparer.Ordinal))
        {
            // Nodes must hold every id in AllNodeIds, because the indexer throws for a missing
            // key.
            var codeUnit = input.Graph.Nodes[nodeId];
            // Direct counts are adjacency set sizes, while the totals come from the reach maps and
            // exclude the node itself even when it can reach itself through a cycle.
            int dependencies = input.Graph.Forward.TryGetValue(nodeId, out var out_) ? out_.Count : 0;
            int dependents = input.Graph.Reverse.TryGetValue(nodeId, out var in_) ? in_.Count : 0;
            int totalDependencies = forwardReach.GetValueOrDefault(nodeId).ExcludingSelf;
            int totalDependents = reverseReach.GetValueOrDefault(nodeId).ExcludingSelf;
            nodeToPartition.TryGetValue(nodeId, out var partition);
            // Ranks exist only for nodes listed in some partition; every other node reports rank
            // 0.
            int rank = ranks.TryGetValue(nodeId, out int rankValue) ? rankValue : 0;

            objects.Add(new WaveObject
            {
                Id = codeUnit.Id ?? nodeId,
                PartitionNumber = partition.PartitionNumber,
                PartitionType = partition.PartitionType ?? "",
                IsWaveSeed = input.PickedGroupObjectIds.Contains(nodeId),
                Rank = rank,
                TotalDirectDependencies = dependencies,
                TotalDirectDependents = dependents,
                TotalDependencies = totalDependencies,
                TotalDependents = totalDependents,
            });
        }

        return objects;
    }

    private static Dictionary<string, (int PartitionNumber, string PartitionType)> BuildNodeToPartitionInfo(
        IReadOnlyList<WavePartitionMetadata> partitions)
    {
        var result = new Dictionary<string, (int, string)>(StringComparer.Ordinal);
        foreach (var partition in partitions)
        {
            string kind = PartitionKindString[partition.PartitionType];
            foreach (string nodeId in partition.Nodes)
            {
                // If a node is listed in several partitions, the last one in input order wins.
                result[nodeId] = (partition.PartitionNumber, kind);
            }
        }

        return result;
    }

    /// <summary>
    /// Distinct-node reachability from <i>every</i> node along <paramref name="adjacency"/>, in one graph
    /// traversal per node.
    /// </summary>
    private static Dictionary<string, ReachInfo> BuildReachMap(
        IReadOnlyDictionary<string, IReadOnlySet<string>> adjacency)
    {
        var result = new Dictionary<string, ReachInfo>(StringComparer.Ordinal);
        // Only nodes that are keys of the adjacency map get an entry; lookups for other nodes fall
        // back to the default ReachInfo, which has zero reach.
        foreach (string nodeId in adjacency.Keys)
        {
            result[nodeId] = BfsReachInfo(adjacency, nodeId);
        }

        return result;
    }

    /// Distinct-node reachability from <paramref name="start"/>, plus whether <paramref name="start"/> can be reached back.
    private static ReachInfo BfsReachInfo(IReadOnlyDictionary<string, IReadOnlySet<string>> adjacency, string start)
    {
        var reached = new HashSet<string>(StringComparer.Ordinal);
        var queue = new Queue<string>();
        // The search is seeded with the start's neighbors rather than the start itself, so the
        // start lands in reached only when some path leads back to it; for A→B and B→A, starting
        // at A reaches B and then A, giving DistinctReachable 2 and ContainsSelf true.
        if (adjacency.TryGetValue(start, out var firstHop))
        {
            foreach (string neighbor in firstHop)
            {
                queue.Enqueue(neighbor);
            }
        }

        while (queue.Count > 0)
        {
            string current = queue.Dequeue();
            // A node can be queued more than once before it is visited, and the Add check skips
            // the repeats so each node is expanded once.
            if (!reached.Add(current))
            {
                continue;
            }

            // A node with no adjacency entry still counts as reached; it is just not expanded.
            if (!adjacency.TryGetValue(current, out var neighbors))
            {
                continue;
            }

            foreach (string neighbor in neighbors)
            {
                if (!reached.Contains(neighbor))
                {
                    queue.Enqueue(neighbor);
                }
            }
        }

        return new ReachInfo(reached.Count, reached.Contains(start));
    }

    /// <summary>
    /// Distinct nodes reachable from/to a node, and whether the node itself is reachable back (i.e. it is in a real
    /// cycle).
    /// </summary>
    private readonly record struct ReachInfo(int DistinctReachable, bool ContainsSelf)
    {
        /// <summary>
        /// Removes the node itself from the count when it lies on a cycle, so for A→B→A the result
        /// for A is 1, not 2.
        /// </summary>
        public int ExcludingSelf => DistinctReachable - (ContainsSelf ? 1 : 0);
    }

    private static IReadOnlyList<WavePartition> BuildPartitions(
        WavesAssemblerInput input,
        IReadOnlyDictionary<string, int> ranks)
    {
        var partitions = new List<WavePartition>();
        foreach (var partitionMetadata in input.Partitions)
        {
            // Nodes without a rank sort after every ranked node via int.MaxValue, and ties within
            // a rank fall back to ordinal id order; for example, ranks {x:2, a:1, b:1} give a, b,
            // x.
            var orderedNodes = partitionMetadata.Nodes
                .OrderBy(node => ranks.TryGetValue(node, out int rank) ? rank : int.MaxValue)
                .ThenBy(node => node, StringComparer.Ordinal)
                .ToList();

            partitions.Add(new WavePartition
            {
                PartitionNumber = partitionMetadata.PartitionNumber,
                Size = orderedNodes.Count,
                DeploymentOrder = orderedNodes,
            });
        }

        // Partitions come out by ascending number regardless of their input order.
        partitions.Sort((a, b) => a.PartitionNumber.CompareTo(b.PartitionNumber));
        return partitions;
    }

    /// <summary>
    /// A rank for every code unit, restarted at 1 for each partition — rank is per-partition, not global.
    /// </summary>
    private static Dictionary<string, int> ComputeRanks(WavesAssemblerInput input)
    {
        // All partitions write into one dictionary, so a node listed in more than one partition
        // keeps the rank from the last of them.
        var ranks = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var partition in input.Partitions)
        {
            ComputePartitionRanks(partition, input, ranks);
        }

        return ranks;
    }

    /// <summary>
    /// Rank = 1 + (rank of the latest prerequisite), within a single partition. Recomputed here from
    /// <c>partition.Nodes</c>, not read from the analysis' intermediate ranks.
    ///
    /// Built at the group level first, then lifted to nodes: ordering never holds <i>within</i> a real
    /// cycle group by definition.
    /// </summary>
    private static void ComputePartitionRanks(
        WavePartitionMetadata partition,
        WavesAssemblerInput input,
        Dictionary<string, int> ranks)
    {
        if (partition.Nodes.Count == 0)
        {
            return;
        }

        // Ranks are computed per group and then copied to every node of that group, so all members
        // of one group share a rank.
        var (predecessors, successors) = BuildInPartitionGroupDag(partition, input);
        var groupRanks = ComputeGroupRanksByLongestPath(predecessors, successors);
        AssignNodeRanks(partition, input, groupRanks, ranks);
    }

    private static (Dictionary<int, HashSet<int>> Predecessors, Dictionary<int, HashSet<int>> Successors)
        BuildInPartitionGroupDag(WavePartitionMetadata partition, WavesAssemblerInput input)
    {
        // Membership set used to test whether an edge target lies inside this partition.
        var partitionNodes = new HashSet<string>(partition.Nodes, StringComparer.Ordinal);
        var groupsInPartition = new HashSet<int>();
        // Nodes without a group mapping contribute no group here, and AssignNodeRanks later gives
        // them rank 1.
        foreach (string node in partition.Nodes)
        {
            if (input.NodeToGroup.TryGetValue(node, out int groupId))
            {
                groupsInPartition.Add(groupId);
            }
        }

        var predecessors = groupsInPartition.ToDictionary(groupId => groupId, _ => new HashSet<int>());
        var successors = groupsInPartition.ToDictionary(groupId => groupId, _ => new HashSet<int>());

        foreach (string node in partition.Nodes)
        {
            if (!input.NodeToGroup.TryGetValue(node, out int sourceGroup) ||
                !input.Graph.Forward.TryGetValue(node, out var neighbors))
            {
                continue;
            }

            foreach (string neighbor in neighbors)
            {
                // Edges that leave the partition, point to ungrouped nodes, or stay inside one
                // group are dropped; only edges between distinct groups in this partition shape
                // the ranks.
                if (!partitionNodes.Contains(neighbor) ||
                    !input.NodeToGroup.TryGetValue(neighbor, out int targetGroup) ||
                    sourceGroup == targetGroup)
                {
                    continue;
                }

                // A forward edge node→neighbor means the node depends on the neighbor, so the
                // target group must come first: it becomes a predecessor of the source group, and
                // the source group becomes one of its successors.
                successors[targetGroup].Add(sourceGroup);
                predecessors[sourceGroup].Add(targetGroup);
            }
        }

        return (predecessors, successors);
    }

    private static Dictionary<int, int> ComputeGroupRanksByLongestPath(
        IReadOnlyDictionary<int, HashSet<int>> predecessors,
        IReadOnlyDictionary<int, HashSet<int>> successors)
    {
        // Kahn-style ordering: groups with no in-partition predecessors start at rank 1, and any
        // other group is ranked only after its last predecessor has been dequeued.
        var remainingPredecessors = predecessors.ToDictionary(entry => entry.Key, entry => entry.Value.Count);
        var groupRanks = new Dictionary<int, int>();
        var queue = new Queue<int>();

        foreach (var (groupId, count) in remainingPredecessors)
        {
            if (count == 0)
            {
                groupRanks[groupId] = 1;
                queue.Enqueue(groupId);
            }
        }

        while (queue.Count > 0)
        {
            int groupId = queue.Dequeue();
            foreach (int successor in successors[groupId])
            {
                if (--remainingPredecessors[successor] == 0)
                {
                    // All predecessors are ranked by now, so this gives the longest-path rank:
                    // with B depending on A, C on B, and D on both A and C, the ranks are A 1, B
                    // 2, C 3 and D 4.
                    int maxPredecessorRank = predecessors[successor]
                        .Select(pred => groupRanks.TryGetValue(pred, out int value) ? value : 0)
                        .DefaultIfEmpty(0)
                        .Max();
                    groupRanks[successor] = maxPredecessorRank + 1;
                    queue.Enqueue(successor);
                }
            }
        }

        // A group whose predecessor count never reaches zero gets no entry here, and
        // AssignNodeRanks then gives its nodes rank 1.
        return groupRanks;
    }

    private static void AssignNodeRanks(
        WavePartitionMetadata partition,
        WavesAssemblerInput input,
        IReadOnlyDictionary<int, int> groupRanks,
        Dictionary<string, int> ranks)
    {
        foreach (string node in partition.Nodes)
        {
            ranks[node] = input.NodeToGroup.TryGetValue(node, out int groupId) &&
                groupRanks.TryGetValue(groupId, out int rank)
                    ? rank
                    : 1;
        }
    }

    /// <summary>
    /// Disjoint-set forest over string ids using union by rank and path compression; every id
    /// passed to Union or Find must first have been given to the constructor.
    /// </summary>
    private sealed class UnionFind
    {
        private readonly Dictionary<string, string> _parent;
        /// <summary>
        /// _rank bounds the height of a root's tree and is only read for roots.
        /// </summary>
        private readonly Dictionary<string, int> _rank;

        public UnionFind(IEnumerable<string> nodes)
        {
            _parent = new Dictionary<string, string>(StringComparer.Ordinal);
            _rank = new Dictionary<string, int>(StringComparer.Ordinal);
            foreach (string node in nodes)
            {
                _parent[node] = node;
                _rank[node] = 0;
            }
        }

        public void Union(string a, string b)
        {
            string rootA = Find(a);
            string rootB = Find(b);
            if (rootA == rootB)
            {
                return;
            }

            // The shorter tree goes under the taller one so trees stay shallow; on a tie, b's root
            // joins a's and a's rank grows by one.
            if (_rank[rootA] < _rank[rootB])
            {
                _parent[rootA] = rootB;
            }
            else if (_rank[rootA] > _rank[rootB])
            {
                _parent[rootB] = rootA;
            }
            else
            {
                _parent[rootB] = rootA;
                _rank[rootA]++;
            }
        }

        public string Find(string node)
        {
            // The first pass only follows parents up to the root and changes nothing.
            string root = node;
            while (_parent[root] != root)
            {
                root = _parent[root];
            }

            // Path compression: second pass re-points every node on the walk at the discovered root.
            string current = node;
            while (_parent[current] != root)
            {
                string next = _parent[current];
                _parent[current] = root;
                current = next;
            }

            return root;
        }
    }
}
