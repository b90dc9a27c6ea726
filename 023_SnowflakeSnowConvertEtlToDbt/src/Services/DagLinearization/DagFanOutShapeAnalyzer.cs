/*
 * Decides whether the branches leaving a fan-out node in a DAG stay apart or meet only at
 * permitted merge nodes. Each public check rebuilds a successor map from the edges, the set of
 * merge nodes and the branch roots. Merge nodes are target definitions when every branch is
 * reusable, or any node the union predicate accepts. Branch roots are the fan-out node's direct
 * successors. Node ids are compared case-insensitively throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

/// <summary>
/// Analyzes the shape of fan-out subgraphs using predicate-based node classification.
/// Node names are not used except as stable internal identifiers.
/// </summary>
public static class DagFanOutShapeAnalyzer
{
    /// <summary>
    /// The type test is an exact, case-sensitive string match, and no node counts as a target merge
    /// when allBranchesReusable is false.
    /// </summary>
    public static bool IsTargetMerge<T>(DagNode<T> node, bool allBranchesReusable) =>
        allBranchesReusable && node.Type == "Target Definition";

    public static bool IsUnionSink<T>(DagNode<T> node, Func<T, bool> isUnionTransformation) =>
        isUnionTransformation(node.Element);

    public static bool IsDiamond<T>(
        DagPipeline<T> dag,
        string fanOutNodeId,
        string nodeId,
        bool allBranchesReusable,
        Func<T, bool> isUnionTransformation)
    {
        var successorsByNodeId = BuildSuccessorsByNodeId(dag);
        var mergeNodeIds = FindMergeNodeIds(dag, allBranchesReusable, isUnionTransformation);
        var branchRootNodeIds = FindBranchRootNodeIds(successorsByNodeId, fanOutNodeId);
        return IsDiamond(nodeId, branchRootNodeIds, successorsByNodeId, mergeNodeIds);
    }

    /// <summary>
    /// Validates that the fan-out is a pure parallel split where each
    /// branch has its own unique, non-overlapping downstream path.
    /// Fails if any nodes are reachable from multiple fan-out roots.
    /// </summary>
    public static bool IsPureParallelFanOut<T>(
        DagPipeline<T> dag,
        string fanOutNodeId,
        bool allBranchesReusable,
        Func<T, bool> isUnionTransformation)
    {
        var successorsByNodeId = BuildSuccessorsByNodeId(dag);
        var mergeNodeIds = FindMergeNodeIds(dag, allBranchesReusable, isUnionTransformation);
        var branchRootNodeIds = FindBranchRootNodeIds(successorsByNodeId, fanOutNodeId);

        // Shared across branches: a node recorded here by one branch and reached again from
        // another makes the fan-out fail, apart from the exceptions handled below.
        var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var branchRoot in branchRootNodeIds)
        {
            // A root can already be present because an earlier branch walked into it; that is
            // accepted only when this root is itself a diamond.
            if (!visited.Add(branchRoot))
            {
                // Another branch already reached this; check if it's allowed
                if (!IsDiamond(branchRoot, branchRootNodeIds, successorsByNodeId, mergeNodeIds))
                    return false;
                continue;
            }

            var branchVisited = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { branchRoot };
            var queue = new Queue<string>([branchRoot]);

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                if (!successorsByNodeId.TryGetValue(current, out var successors))
                    continue;

                foreach (var successor in successors)
                {
                    // branchVisited keeps a branch from revisiting its own nodes; merge nodes are
                    // recorded only here and never expanded, so several branches may reach the
                    // same merge without counting as overlap.
                    if (!branchVisited.Add(successor))
                        continue;

                    // Stop at merge nodes (diamond pattern is OK)
                    if (mergeNodeIds.Contains(successor))
                        continue;

                    if (IsDiamond(successor, branchRootNodeIds, successorsByNodeId, mergeNodeIds))
                        continue;

                    // Example: F fans out to A and B, and both lead to a plain node C; branch A
                    // records C, then branch B finds it already in visited and the method returns
                    // false. If C were a union, both branches would stop there and the result
                    // would be true.
                    if (!visited.Add(successor))
                        return false; // Overlap detected

                    queue.Enqueue(successor);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// A node is a diamond only if it is a branch root that is itself a merge node, or one with at
    /// least one successor where every successor is a merge node.
    /// </summary>
    private static bool IsDiamond(
        string nodeId,
        IReadOnlySet<string> branchRootNodeIds,
        IReadOnlyDictionary<string, HashSet<string>> successorsByNodeId,
        IReadOnlySet<string> mergeNodeIds)
    {
        if (!branchRootNodeIds.Contains(nodeId))
            return false;

        if (mergeNodeIds.Contains(nodeId))
            return true;

        if (!successorsByNodeId.TryGetValue(nodeId, out var successors))
            return false;

        return successors.All(mergeNodeIds.Contains);
    }

    private static HashSet<string> FindMergeNodeIds<T>(
        DagPipeline<T> dag,
        bool allBranchesReusable,
        Func<T, bool> isUnionTransformation) =>
        dag.Nodes
            .Where(node => IsTargetMerge(node, allBranchesReusable) || IsUnionSink(node, isUnionTransformation))
            .Select(node => node.Id)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

    private static HashSet<string> FindBranchRootNodeIds(
        IReadOnlyDictionary<string, HashSet<string>> successorsByNodeId,
        string fanOutNodeId) =>
        successorsByNodeId.GetValueOrDefault(fanOutNodeId) ?? [];

    /// <summary>
    /// Nodes without outgoing edges get no entry, and duplicate edges collapse into one successor.
    /// </summary>
    private static Dictionary<string, HashSet<string>> BuildSuccessorsByNodeId<T>(
        DagPipeline<T> dag) =>
        dag.Edges
            .GroupBy(edge => edge.From.Id, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                group => group.Key,
                group => group.Select(edge => edge.To.Id).ToHashSet(StringComparer.OrdinalIgnoreCase),
                StringComparer.OrdinalIgnoreCase);
}
