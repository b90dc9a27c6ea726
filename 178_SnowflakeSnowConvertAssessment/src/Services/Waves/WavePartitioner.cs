using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Jobs.Services.GraphBuilding;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Computes the deterministic dependency-aware partition plan for Snow2Snow waves.
/// </summary>
internal static class WavePartitioner
{
    /// <summary>
    /// The order is the deployment order of simple categories. A category's index decides which
    /// pass its groups fall into.
    /// </summary>
    private static readonly string[] CategoryOrder = ["DATABASE", "SCHEMA", "TABLE", "VIEW", "FUNCTION"];

    private static readonly HashSet<string> SimpleTypes =
        new(StringComparer.OrdinalIgnoreCase) { "DATABASE", "SCHEMA", "TABLE", "VIEW", "FUNCTION" };

    /// <summary>
    /// This set is shared and never mutated, so it is handed out as the read-only result for absent
    /// keys.
    /// </summary>
    private static readonly IReadOnlySet<int> EmptyIntSet = new HashSet<int>();

    /// <summary>
    /// Map a node back to its <see cref="CodeUnitRegistry.ObjectType"/> category name
    /// (DATABASE/SCHEMA/TABLE/VIEW/MATERIALIZED VIEW/PROCEDURE/FUNCTION). Used by the post-grouping passes
    /// to decide which nodes are "simple objects" vs "complex objects".
    /// </summary>
    private static string CategoryOf(IReadOnlyDictionary<string, CodeUnit> nodes, string id)
    {
        // Unknown ids yield an empty category, which is kept out of simple-object waves and is
        // counted under "" in NodeTypes.
        if (!nodes.TryGetValue(id, out CodeUnit? codeUnit))
            return "";

        return codeUnit.Source?.ObjectType switch
        {
            null => "",
            CodeUnitRegistry.ObjectType.Database => "DATABASE",
            CodeUnitRegistry.ObjectType.Schema => "SCHEMA",
            CodeUnitRegistry.ObjectType.Table => "TABLE",
            CodeUnitRegistry.ObjectType.View => "VIEW",
            CodeUnitRegistry.ObjectType.MaterializedView => "MATERIALIZED VIEW",
            CodeUnitRegistry.ObjectType.Procedure => "PROCEDURE",
            CodeUnitRegistry.ObjectType.Function => "FUNCTION",
            _ => codeUnit.Source!.ObjectType.ToString()?.ToUpperInvariant() ?? string.Empty,
        };
    }

    /// <summary>
    /// Direct dependencies of a group, projected as an <see cref="IReadOnlySet{T}"/>.
    /// All read-only adjacency in WavePartitioner goes through this extension so a
    /// missing key never has to be handled at the call site.
    /// </summary>
    private static IReadOnlySet<int> GetDirectDependencies(this IReadOnlyDictionary<int, HashSet<int>> dag, int node)
    {
        // A group with no entry in the DAG is treated as having no dependencies, so it is ready
        // from the start.
        return dag.TryGetValue(node, out var set) ? set : EmptyIntSet;
    }

    public static Result<WavePartitionerResult> Partition(WavePartitionerInput input)
    {
        var assigned = new HashSet<int>();
        var partitions = new List<WavePartitionMetadata>();

        if (input.CategoryWavesEnabled)
        {
            // Category waves run first and share the assigned set, so bin-packing sees only the
            // groups they left unassigned.
            EmitCategoryWaves(input, partitions, assigned);
        }

        var packingResult = EmitBinPackedWaves(input, partitions, assigned);
        if (!packingResult.Ok)
        {
            return Result<WavePartitionerResult>.Failure(packingResult.Error);
        }

        // Merging runs before the last-wave rebalance, so the rebalance works on the final
        // neighbouring pair.
        MergeSmallPartitions(input, partitions);
        RebalanceLastWave(input, partitions);

        // Analysis runs last so it sees the final wave numbers and node placement.
        var dependencyMatrix = AnalyzePartitions(input, partitions);

        return Result<WavePartitionerResult>.Success(new WavePartitionerResult(partitions, dependencyMatrix));
    }

    /// <summary>
    /// Total ordering on within-wave ready-group seed priority. Lower keys sort first:
    /// TierAsc (UserPrioritized &lt; Etl &lt; Regular), TotalDependentsAsc (direct
    /// dependents of the group's nodes in the graph), TransitiveDepsNegDesc (group's own transitive-dep
    /// count, via -transDeps for descending sort), GroupSizeAsc, MinNodeAsc (ordinal
    /// tail key).
    /// </summary>
    private static int CompareGroupsByPriority(int a, int b, WavePartitionerInput input)
    {
        // Tiers and sort keys are recomputed on every comparison, including the transitive walk.
        // Sorting n ready groups therefore repeats that work O(n log n) times.
        var tierA = ComputePriorityTier(input.Groups[a], input.Nodes, input.PrioritizePatterns);
        var tierB = ComputePriorityTier(input.Groups[b], input.Nodes, input.PrioritizePatterns);
        var keyA = ComputeGroupSortKey(a, input.Groups[a], input.GroupDag, input.Graph, tierA);
        var keyB = ComputeGroupSortKey(b, input.Groups[b], input.GroupDag, input.Graph, tierB);

        var cmp = keyA.TierAsc.CompareTo(keyB.TierAsc);
        if (cmp != 0)
            return cmp;
        cmp = keyA.TotalDependentsAsc.CompareTo(keyB.TotalDependentsAsc);
        if (cmp != 0)
            return cmp;
        cmp = keyA.TransitiveDepsNegDesc.CompareTo(keyB.TransitiveDepsNegDesc);
        if (cmp != 0)
            return cmp;
        cmp = keyA.GroupSizeAsc.CompareTo(keyB.GroupSizeAsc);
        if (cmp != 0)
            return cmp;
        return string.CompareOrdinal(keyA.MinNodeAsc, keyB.MinNodeAsc);
    }

    private static List<int> FindReadyGroups(
        WavePartitionerInput input,
        HashSet<int> assigned,
        IEnumerable<int> candidates)
    {
        return candidates
            .Where(id => !assigned.Contains(id))
            .Where(id => GetDirectDependencies(input.GroupDag, id).All(assigned.Contains))
            .ToList();
    }

    /// <summary>
    /// Maps each node name to the index of the partition that contains it, to avoid
    /// O(N²) linear scans through the partition list.
    /// </summary>
    private static Dictionary<string, int> BuildNodeToPartitionIndex(IReadOnlyList<WavePartitionMetadata> partitions)
    {
        var map = new Dictionary<string, int>(StringComparer.Ordinal);
        for (var i = 0; i < partitions.Count; i++)
        {
            foreach (var node in partitions[i].Nodes)
            {
                // Each node is expected in one wave. If a node appeared twice, the later wave
                // would win.
                map[node] = i;
            }
        }
        return map;
    }

    /// <summary>
    /// Computes the seed priority tier for a group. <see cref="PriorityTier.UserPrioritized"/>
    /// when any node in the group matches a <see cref="WavePartitionerInput.PrioritizePatterns"/> entry,
    /// otherwise <see cref="PriorityTier.Etl"/> when any node is ETL, otherwise
    /// <see cref="PriorityTier.Regular"/>. Tiers participate in the comparator as the
    /// primary key (see <see cref="CompareGroupsByPriority"/>); they never override the
    /// <c>MaxSize</c> packing decision in <see cref="PackGroupsToMaxSize"/>.
    /// </summary>
    public static PriorityTier ComputePriorityTier(
        IReadOnlyList<string> group,
        IReadOnlyDictionary<string, CodeUnit> nodes,
        IReadOnlyList<string> prioritizePatterns)
    {
        // User patterns take precedence over ETL. A group that contains both kinds of node is
        // ranked UserPrioritized.
        if (prioritizePatterns.Count > 0 &&
            group.Any(id => NodeMatchesAnyPattern(nodes, id, prioritizePatterns)))
            return PriorityTier.UserPrioritized;

        // The "ETL" comparison relies on CategoryOf returning the upper-cased enum name for object
        // types it does not map explicitly.
        if (!group.Any(node => string.Equals(CategoryOf(nodes, node), "ETL", StringComparison.OrdinalIgnoreCase)))
            return PriorityTier.Regular;

        return PriorityTier.Etl;
    }

    private static bool NodeMatchesAnyPattern(
        IReadOnlyDictionary<string, CodeUnit> nodes,
        string id,
        IReadOnlyList<string> patterns)
    {
        // A node that is missing, or has no canonical name, never matches, even against a
        // catch-all pattern.
        if (!nodes.TryGetValue(id, out var codeUnit) || codeUnit.Source?.CanonicalName is not { Length: > 0 } name)
        {
            return false;
        }

        return IsMatch(patterns, name);
    }

    /// <summary>
    /// Glob match against the expanded name first, then against the bracket-stripped form of
    /// both sides. Lets a user write either <c>[DBO].[MV_Sales]</c> or <c>DBO.MV_Sales</c> as
    /// the pattern and hit either display style.
    /// </summary>
    private static bool IsMatch(IReadOnlyList<string> patterns, string candidate)
    {
        foreach (var pattern in patterns)
        {
            if (WildcardMatcher.IsMatch(pattern, candidate))
                return true;

            // The bracket-stripped comparison runs only after the literal match fails. For
            // example, the pattern DBO.MV_Sales matches the candidate [DBO].[MV_Sales] through
            // this second step.
            var patternStripped = SqlServerIdentifiers.RemoveBrackets(pattern);
            var candidateStripped = SqlServerIdentifiers.RemoveBrackets(candidate);
            if (WildcardMatcher.IsMatch(patternStripped, candidateStripped))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Total ordering on a group, used as the comparator key for ready-set seed selection.
    /// Constructed for both groups on each call of <see cref="CompareGroupsByPriority"/> so the
    /// comparisons themselves are pure primitive comparisons.
    /// <para>
    /// Ascending sort on the record puts the
    /// highest-priority group first: tier ranking puts UserPrioritized first, then TotalDependents is taken
    /// raw ascending (so a smaller dependent count wins), TransitiveDeps is negated so a larger
    /// transitive count wins, GroupSize is taken raw ascending (so a smaller group wins), and
    /// MinNodeAsc is ordinal-compared as the deterministic tail.
    /// </para>
    /// </summary>
    internal readonly record struct GroupSortKey(
        int TierAsc,
        int TotalDependentsAsc,
        int TransitiveDepsNegDesc,
        int GroupSizeAsc,
        string MinNodeAsc);

    private static GroupSortKey ComputeGroupSortKey(
        int groupId,
        IReadOnlyList<string> groupNodes,
        IReadOnlyDictionary<int, HashSet<int>> groupDag,
        DependencyCodeUnitsGraph<CodeUnit> graph,
        PriorityTier tier)
    {
        // This counts direct dependents of each node across the whole node graph, not group-level
        // dependents. Edges between nodes of the same group are counted too.
        var totalDependents = groupNodes.Sum(n => graph.DirectDependents(n).Count);

        // Transitive dependencies of the group itself (not of each node).
        var transitiveDependents = new HashSet<int>();
        if (groupDag.TryGetValue(groupId, out var direct))
        {
            var queue = new Queue<int>();
            foreach (var n in direct)
            {
                queue.Enqueue(n);
            }

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                // The DAG can reach the same group along several paths. Skipping groups already
                // seen keeps the count exact and the walk finite.
                if (!transitiveDependents.Add(current))
                    continue;

                if (groupDag.TryGetValue(current, out var next))
                {
                    foreach (var n in next)
                    {
                        if (!transitiveDependents.Contains(n))
                            queue.Enqueue(n);
                    }
                }
            }
        }

        var transitiveDepsCount = transitiveDependents.Count;
        // Throws on an empty group, so every group must hold at least one node.
        var minNode = groupNodes[0];
        foreach (var n in groupNodes)
        {
            if (string.CompareOrdinal(n, minNode) < 0)
                minNode = n;
        }

        return new GroupSortKey(
            TierAsc: (int)tier,
            TotalDependentsAsc: totalDependents,
            TransitiveDepsNegDesc: -transitiveDepsCount,
            GroupSizeAsc: groupNodes.Count,
            MinNodeAsc: minNode);
    }

    /// <summary>
    /// Emits waves per simple-object category before the priority-driven bin-packing runs,
    /// processing categories in dependency order (DB &gt; SCHEMA &gt; TABLE &gt; VIEW &gt; FUNCTION)
    /// and packing the ready groups of each category into MaxSize-bounded waves. Only groups whose
    /// nodes all belong to simple categories qualify. Categories are repeated until no category
    /// has any ready group, because assigning groups in one category can make groups ready in another.
    /// </summary>
    private static void EmitCategoryWaves(
        WavePartitionerInput input,
        List<WavePartitionMetadata> partitions,
        HashSet<int> assigned)
    {
        var candidatesByCategory = CategoryOrder
            .ToDictionary(c => c, _ => new List<int>(), StringComparer.OrdinalIgnoreCase);

        for (var id = 0; id < input.Groups.Count; id++)
        {
            var categories = new HashSet<string>(
                input.Groups[id].Select(n => CategoryOf(input.Nodes, n)),
                StringComparer.OrdinalIgnoreCase);

            // Group qualifies when every node in it belongs to a simple category.
            if (!categories.IsSubsetOf(SimpleTypes))
                continue;

            // Assign to the latest category the group touches, using the
            // fixed dependency order (DB > SCHEMA > TABLE > VIEW > FUNCTION).
            var dependencyIndex = CategoryOrder
                .Select((category, idx) => (category, idx))
                .Where(x => categories.Contains(x.category))
                .Max(x => x.idx);
            candidatesByCategory[CategoryOrder[dependencyIndex]].Add(id);
        }

        // Process categories repeatedly until no category can make progress, since a pass over
        // CategoryOrder may make groups in other categories ready.
        var anyProgress = true;
        // Repeat passes are needed because a group in an earlier category may depend on a group in
        // a later one. That group becomes ready only after the later category has emitted a wave.
        while (anyProgress)
        {
            anyProgress = false;

            foreach (var category in CategoryOrder)
            {
                while (true)
                {
                    // The ready set is recomputed after every wave, because assigning groups can
                    // make more groups in the same category ready. Ascending id order keeps the
                    // waves deterministic.
                    var ready = FindReadyGroups(input, assigned, candidatesByCategory[category])
                        .OrderBy(id => id).ToList();
                    if (ready.Count == 0)
                        break;

                    var pickedGroupIds = PackGroupsToMaxSize(ready, input);

                    var wave = new WavePartitionMetadata
                    {
                        PartitionNumber = partitions.Count + 1,
                        PartitionType = PartitionKind.SimpleObject,
                        IsSimpleObjectWave = true
                    };
                    var pickedNodes = pickedGroupIds.SelectMany(id => input.Groups[id]).ToList();
                    wave.Nodes.AddRange(pickedNodes);
                    wave.PickedGroupIds.AddRange(pickedGroupIds.OrderBy(x => x));
                    wave.PickedGroupNodes.AddRange(pickedNodes.OrderBy(n => n, StringComparer.Ordinal));
                    partitions.Add(wave);

                    foreach (var id in pickedGroupIds)
                    {
                        assigned.Add(id);
                    }

                    anyProgress = true;
                }
            }
        }
    }

    /// <summary>
    /// When non-seed nodes are known, moves the first ready group that contains at least one
    /// node outside <see cref="WavePartitionerInput.NonSeedNodes"/> to the front of the ready
    /// list, so that it seeds the next wave.
    /// </summary>
    private static void PromoteFirstSeedableGroup(List<int> ready, WavePartitionerInput input)
    {
        // Without non-seed nodes, promotion is disabled.
        if (input.NonSeedNodes.Count == 0)
        {
            return;
        }

        // Promotion applies only when a group with a seedable node is not already first. When
        // every ready group consists only of non-seed nodes, FindIndex returns -1 and the order is
        // unchanged.
        var firstNonSeed = ready.FindIndex(id => !input.Groups[id].All(input.NonSeedNodes.Contains));
        if (firstNonSeed > 0)
        {
            var promoted = ready[firstNonSeed];
            ready.RemoveAt(firstNonSeed);
            ready.Insert(0, promoted);
        }
    }

    /// <summary>
    /// Walks <paramref name="ready"/> in priority order, picks whole groups, skipping any group
    /// whose addition would exceed <see cref="WavePartitionerInput.MaxSize"/>, and returns the
    /// picked IDs. The first group is always taken so an oversized group still becomes its
    /// own wave. The merge cleanup in <see cref="MergeSmallPartitions"/> absorbs small waves
    /// into neighbors.
    /// </summary>
    private static List<int> PackGroupsToMaxSize(IReadOnlyList<int> ready, WavePartitionerInput input)
    {
        var pickedGroupIds = new List<int>();
        var pickedSize = 0;
        foreach (var id in ready)
        {
            var gSize = input.Groups[id].Count;
            // The first pick is always taken, even when it is larger than MaxSize. After that, a
            // group that does not fit is skipped rather than ending the scan, so later smaller
            // groups can still fill the gap. For example, with MaxSize 10 and sizes 6, 5, 3, the
            // picks are 6 and 3, a total of 9.
            if (pickedSize > 0 && pickedSize + gSize > input.MaxSize)
            {
                continue;
            }

            pickedGroupIds.Add(id);
            pickedSize += gSize;
        }
        return pickedGroupIds;
    }

    private static Result EmitBinPackedWaves(
        WavePartitionerInput input,
        List<WavePartitionMetadata> partitions,
        HashSet<int> assigned)
    {
        var groupCount = input.Groups.Count;

        // Each pass assigns at least the head group, so the loop ends once every group is
        // assigned. An empty ready set while groups remain means the leftover groups depend on
        // each other in a cycle.
        while (assigned.Count < groupCount)
        {
            var ready = FindReadyGroups(input, assigned, Enumerable.Range(0, groupCount));

            if (ready.Count == 0)
            {
                return Result.Failure("ASM0012", "Residual cycle in group DAG — cannot progress.");
            }

            // Sort the entire pre-pack ready set so a wave seeds from the highest-priority group.
            // TierAsc puts UserPrioritized/Etl ahead of Regular.
            // Within a wave, groups are topologically sorted after packing.
            ready.Sort((a, b) => CompareGroupsByPriority(a, b, input));

            // Seedable-group promotion (after the head sort, before packing).
            PromoteFirstSeedableGroup(ready, input);

            // Seed the wave with the head group's tier, then size-pack against MaxSize.
            var headGroupId = ready[0];
            var headTier = ComputePriorityTier(input.Groups[headGroupId], input.Nodes, input.PrioritizePatterns);
            // Packing runs over the whole sorted ready list after promotion, so the promoted group
            // is always the first one picked.
            var pickedGroupIds = PackGroupsToMaxSize(ready, input);

            // Topologically sort the merged wave nodes so deps appear before dependents.
            var groupSet = pickedGroupIds.ToHashSet();
            var sortedGroups = TopologicalSortGroups(groupSet, input);
            var allNodes = sortedGroups.SelectMany(id => input.Groups[id]).ToList();

            // The wave type follows the seed group's tier.
            var partitionKind = headTier == PriorityTier.UserPrioritized ? PartitionKind.UserPrioritized : PartitionKind.Regular;

            var wave = new WavePartitionMetadata
            {
                PartitionNumber = partitions.Count + 1,
                PartitionType = partitionKind,
                IsSimpleObjectWave = false
            };
            wave.Nodes.AddRange(allNodes);
            // Only the seed group is recorded in PickedGroupIds, even when several groups were
            // packed into this wave.
            wave.PickedGroupIds.Add(headGroupId);
            wave.PickedGroupNodes.AddRange(input.Groups[headGroupId].OrderBy(n => n, StringComparer.Ordinal));
            partitions.Add(wave);

            foreach (var id in pickedGroupIds)
            {
                assigned.Add(id);
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// Topologically sorts groups within a partition so every dependency appears
    /// before its dependents, using Kahn's algorithm with tie-breaking on
    /// smaller group size first, then the ordinal minimum node name.
    /// </summary>
    private static IReadOnlyList<int> TopologicalSortGroups(
        HashSet<int> groupSet,
        WavePartitionerInput input)
    {
        // Only dependencies inside the wave count toward in-degree. Dependencies in earlier waves
        // are already deployed and must not hold a group back. Without this filter, every group
        // with an outside dependency would never reach zero and would drop out of the result.
        var inDegree = groupSet.ToDictionary(g => g, _ => 0);
        var dependents = groupSet.ToDictionary(g => g, _ => new List<int>());

        foreach (var gId in groupSet)
        {
            var directDeps = input.GroupDag.GetDirectDependencies(gId);
            foreach (var dep in directDeps)
            {
                if (groupSet.Contains(dep))
                {
                    dependents[dep].Add(gId);
                    inDegree[gId]++;
                }
            }
        }

        var groupMetrics = groupSet.ToDictionary(g => g, g =>
            (groupSize: input.Groups[g].Count, minAlphabetical: input.Groups[g].Min(StringComparer.Ordinal) ?? string.Empty));

        // Ready groups are dequeued smallest group first, then by ordinal minimum node name. The
        // first tuple item holds the raw group size, so a 2-node group leaves before a 5-node
        // group, and a tie between "A.X" and "A.Y" goes to "A.X".
        var queue = new PriorityQueue<int, (int negSize, string minAlpha)>(
            Comparer<(int, string)>.Create((a, b) =>
                a.Item1 != b.Item1
                    ? a.Item1 - b.Item1
                    : string.CompareOrdinal(a.Item2, b.Item2)));

        foreach (var g in groupSet)
        {
            if (inDegree[g] == 0)
            {
                queue.Enqueue(g, groupMetrics[g]);
            }
        }

        var result = new List<int>(groupSet.Count);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            result.Add(current);

            foreach (var next in dependents[current])
            {
                inDegree[next]--;
                if (inDegree[next] == 0)
                {
                    queue.Enqueue(next, groupMetrics[next]);
                }
            }
        }

        return result;
    }

    private static void MergeSmallPartitions(
        WavePartitionerInput input,
        List<WavePartitionMetadata> partitions)
    {
        bool merged;
        do
        {
            merged = false;
            // The scan restarts after every merge because RemoveAt shifts indices, and the merged
            // wave may itself now fall below or rise above MinSize. The loop ends because each
            // merge removes one partition.
            for (var i = 0; i < partitions.Count; i++)
            {
                var current = partitions[i];
                if (current.Size >= input.MinSize)
                {
                    continue;
                }

                // Two merge directions, both gated by kind + size guards:
                //   (a) backward — same `IsSimpleObjectWave` value AND same `PartitionType`.
                //   (b) forward — same kind as in (a), or current is SimpleObject AND
                //       target is NOT SimpleObject.
                if (i > 0 && TryMerge(current, partitions[i - 1], i - 1, input, partitions, forward: false))
                {
                    partitions.RemoveAt(i);
                    merged = true;
                    break;
                }

                if (i + 1 < partitions.Count && TryMerge(current, partitions[i + 1], i + 1, input, partitions, forward: true))
                {
                    partitions.RemoveAt(i);
                    merged = true;
                    break;
                }
            }
        } while (merged);

        // Numbers are reassigned only after all merges, so AnalyzePartitions sees contiguous wave
        // numbers starting at 1.
        for (var i = 0; i < partitions.Count; i++)
            partitions[i].PartitionNumber = i + 1;
    }

    /// <summary>
    /// Attempts to absorb <paramref name="source"/>'s nodes into <paramref name="target"/>.
    /// Returns true on success (mutating <paramref name="target"/> in place). The caller is
    /// responsible for removing <paramref name="source"/> from <paramref name="partitions"/>.
    /// <para>
    /// Eligibility per direction:
    /// <list type="bullet">
    /// <item><b>Backward</b> (<paramref name="forward"/> = false): same
    /// <see cref="WavePartitionMetadata.IsSimpleObjectWave"/> value AND same
    /// <see cref="WavePartitionMetadata.PartitionType"/>.</item>
    /// <item><b>Forward</b> (<paramref name="forward"/> = true): the backward condition holds,
    /// or source is SimpleObject and target is not. Source nodes are prepended to the target.</item>
    /// </list>
    /// Both directions require that the merged size respects <c>MaxSize</c> and that
    /// <see cref="CanMerge"/> allows the merge.
    /// </para>
    /// </summary>
    private static bool TryMerge(
        WavePartitionMetadata source,
        WavePartitionMetadata target,
        int targetIndex,
        WavePartitionerInput input,
        List<WavePartitionMetadata> partitions,
        bool forward)
    {
        var backwardSame = target.IsSimpleObjectWave == source.IsSimpleObjectWave &&
                           target.PartitionType == source.PartitionType;
        var forwardCrossSimpleObject = source.IsSimpleObjectWave && !target.IsSimpleObjectWave;
        // Backward merges need matching IsSimpleObjectWave and PartitionType. Forward merges also
        // let a simple-object wave fold into the following non-simple wave. The source nodes are
        // prepended there, so they still deploy ahead of the target's own nodes.
        if (!(forward ? backwardSame || forwardCrossSimpleObject : backwardSame))
        {
            return false;
        }

        // MaxSize is never exceeded by a merge, even to clear a wave below MinSize. A small wave
        // with no eligible neighbour stays as it is.
        if (target.Size + source.Size > input.MaxSize)
        {
            return false;
        }

        if (!CanMerge(source, target, input, partitions, targetIndex))
        {
            return false;
        }

        if (forward)
        {
            target.Nodes.InsertRange(0, source.Nodes);
            target.PickedGroupIds.InsertRange(0, source.PickedGroupIds);
            target.PickedGroupNodes.InsertRange(0, source.PickedGroupNodes);
        }
        else
        {
            target.Nodes.AddRange(source.Nodes);
            target.PickedGroupIds.AddRange(source.PickedGroupIds);
            target.PickedGroupNodes.AddRange(source.PickedGroupNodes);
        }
        return true;
    }

    /// <summary>
    /// Trailing-tail rebalance: when the last wave is small and its direct predecessor of the
    /// same kind has enough surplus, move trailing groups from the predecessor to the head of
    /// the last wave so both stay at or above <c>MinSize</c> where possible. Only the final pair
    /// of waves is considered, and only when both share <c>IsSimpleObjectWave</c> and
    /// <c>PartitionType</c>.
    /// </summary>
    private static void RebalanceLastWave(
        WavePartitionerInput input,
        List<WavePartitionMetadata> partitions)
    {
        if (partitions.Count < 2)
        {
            return;
        }

        var last = partitions[^1];
        var lastPrev = partitions[^2];
        if (last.Size >= input.MinSize)
        {
            return;
        }

        if (last.IsSimpleObjectWave != lastPrev.IsSimpleObjectWave)
        {
            return;
        }

        if (last.PartitionType != lastPrev.PartitionType)
        {
            return;
        }

        // Identify the predecessor's groups in order of appearance, deduplicated
        // so a multi-node group counts as one unit.
        var seenGroups = new HashSet<int>();
        var groupsInPredecessor = new List<int>();
        foreach (var node in lastPrev.Nodes)
        {
            // Nodes missing from NodeToGroup are never donated, so they always stay in the
            // predecessor.
            if (input.NodeToGroup.TryGetValue(node, out var groupId) && seenGroups.Add(groupId))
            {
                groupsInPredecessor.Add(groupId);
            }
        }

        // The donation is the smallest of three amounts. For example, with MinSize 5, MaxSize 10,
        // last size 2 and predecessor size 9: the deficit is 3, the surplus is 4 and the capacity
        // is 8, so the target donation is 3.
        var lastDeficit = input.MinSize - last.Size;
        var predecessorSurplus = lastPrev.Size - input.MinSize;
        var lastCapacity = input.MaxSize - last.Size;
        var targetDonation = Math.Min(lastDeficit, Math.Min(predecessorSurplus, lastCapacity));
        if (targetDonation <= 0)
        {
            return;
        }

        // Donate trailing groups from the predecessor, tail first. Stop at the deficit, the
        // predecessor's surplus, or when adding the next group would push `last` past MaxSize.
        var donatedGroupIds = new List<int>();
        var donated = 0;
        // Groups are taken from the predecessor's tail, so the nodes that move are those ordered
        // last. Whole groups move, so the amount donated can exceed the target when one group is
        // larger than the remaining need.
        for (var i = groupsInPredecessor.Count - 1; i >= 0 && donated < targetDonation; i--)
        {
            var groupId = groupsInPredecessor[i];
            var size = input.Groups[groupId].Count;

            // Donating the next tail group must not push the predecessor below MinSize.
            if (lastPrev.Size - donated - size < input.MinSize)
            {
                break;
            }

            if (last.Size + donated + size > input.MaxSize)
            {
                break;
            }

            donatedGroupIds.Add(groupId);
            donated += size;
        }

        if (donated == 0)
        {
            return;
        }

        var donatedSet = new HashSet<int>(donatedGroupIds);

        // Split the predecessor's `Nodes` in their existing order into the donated nodes
        // and the nodes that stay.
        var donatedNodeSequence = new List<string>();
        var keepNodes = new List<string>();
        foreach (var node in lastPrev.Nodes)
        {
            if (input.NodeToGroup.TryGetValue(node, out var groupId) && donatedSet.Contains(groupId))
            {
                donatedNodeSequence.Add(node);
            }
            else
            {
                keepNodes.Add(node);
            }
        }

        // Only `Nodes` move; PickedGroupIds and PickedGroupNodes are left as they are.
        lastPrev.Nodes.Clear();
        lastPrev.Nodes.AddRange(keepNodes);
        // Donated nodes go to the front of the last wave, keeping them ahead of nodes that may
        // depend on them.
        last.Nodes.InsertRange(0, donatedNodeSequence);
    }

    /// <summary>
    /// A merge is allowed only if no dependency of a source node lies in a wave after the
    /// target, other than nodes of the source or the target themselves.
    /// </summary>
    private static bool CanMerge(
        WavePartitionMetadata source,
        WavePartitionMetadata target,
        WavePartitionerInput input,
        List<WavePartitionMetadata> partitions,
        int targetIndex)
    {
        // Build once instead of scanning the partition list per dependency.
        var nodeToPartitionIndex = BuildNodeToPartitionIndex(partitions);

        var combined = new HashSet<string>(source.Nodes, StringComparer.Ordinal);
        var afterTarget = new HashSet<string>(target.Nodes, StringComparer.Ordinal);

        foreach (var node in source.Nodes)
        {
            foreach (var dep in input.Graph.DirectDeps(node))
            {
                // A source dependency placed after the target would land in a wave deployed before
                // it once the source is absorbed. Nodes already in the target or the source are
                // excluded, because merging puts them in the same wave.
                if (nodeToPartitionIndex.TryGetValue(dep, out var depIdx)
                    && depIdx > targetIndex
                    && !afterTarget.Contains(dep)
                    && !combined.Contains(dep))
                {
                    return false;
                }
            }
        }

        return true;
    }

    private static IReadOnlyList<PartitionDependencyMatrixEntryData> AnalyzePartitions(
        WavePartitionerInput input,
        List<WavePartitionMetadata> partitions)
    {
        // Populate node metadata: roots, leaves, node types, internal vs external deps.
        var nodeToPartitionIndex = BuildNodeToPartitionIndex(partitions);

        foreach (var partition in partitions)
        {
            var partitionNodes = new HashSet<string>(partition.Nodes, StringComparer.Ordinal);

            foreach (var node in partition.Nodes)
            {
                // A root here is a node with no dependents anywhere in the graph, and a leaf is a
                // node with no dependencies. Neither depends on the wave boundaries.
                if (input.Graph.DirectDependents(node).Count == 0)
                    partition.RootNodes.Add(node);
                if (input.Graph.DirectDeps(node).Count == 0)
                    partition.LeafNodes.Add(node);

                foreach (var dep in input.Graph.DirectDeps(node))
                {
                    if (partitionNodes.Contains(dep))
                    {
                        partition.InternalDependencies++;
                    }
                    else
                    {
                        partition.ExternalDependencies++;
                        // Dependencies outside every wave still count as external but are not
                        // attributed to any partition.
                        if (nodeToPartitionIndex.TryGetValue(dep, out var depIdx))
                        {
                            var depPartitionNumber = partitions[depIdx].PartitionNumber;
                            partition.DependenciesByPartition.TryGetValue(depPartitionNumber, out var depCount);
                            partition.DependenciesByPartition[depPartitionNumber] = depCount + 1;
                        }
                    }
                }

                var nodeCat = CategoryOf(input.Nodes, node);
                partition.NodeTypes.TryGetValue(nodeCat, out var typeCount);
                partition.NodeTypes[nodeCat] = typeCount + 1;
            }
        }

        // Build dependency matrix: only each partition's dependencies on earlier
        // partitions, ordered by the target partition number.
        var entries = new List<PartitionDependencyMatrixEntryData>();
        for (var i = 0; i < partitions.Count; i++)
        {
            var fromNumber = partitions[i].PartitionNumber;
            var counts = new Dictionary<int, int>();
            foreach (var node in partitions[i].Nodes)
            {
                foreach (var dep in input.Graph.DirectDeps(node))
                {
                    // Only edges pointing to earlier waves become matrix entries. An edge to a
                    // later wave is counted in ExternalDependencies but left out of the matrix.
                    if (nodeToPartitionIndex.TryGetValue(dep, out var depIdx) && depIdx < i)
                    {
                        var toNumber = partitions[depIdx].PartitionNumber;
                        counts.TryGetValue(toNumber, out var c);
                        counts[toNumber] = c + 1;
                    }
                }
            }

            // Entries are ordered by target number within each source wave, so the matrix comes
            // out in a stable order.
            foreach (var pair in counts.OrderBy(e => e.Key))
            {
                entries.Add(new PartitionDependencyMatrixEntryData(fromNumber, pair.Key, pair.Value));
            }
        }

        return entries;
    }
}
