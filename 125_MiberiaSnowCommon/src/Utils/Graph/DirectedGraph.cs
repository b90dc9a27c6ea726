/*
 * Stores a directed graph of string nodes as adjacency lists and computes each node's topological
 * level. A node with no children has level 0, and any other node is one more than its deepest
 * child. Levels are found by depth-first recursion and cached per node. A node met again on the
 * current path raises NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Utils.Graph;

/// <summary>
/// Directed graph class.
/// </summary>
public class DirectedGraph: IDirectedGraph<string>
{
    /// <summary>
    /// Keys are compared ignoring case, so "a" and "A" are the same node.
    /// </summary>
    private readonly Dictionary<string, IList<string>> adjacencyLists;

    private readonly Dictionary<string, int> topologicalLevels;

    private readonly ILogger? logger;

    /// <summary>
    /// Default constructor for the Directed Graph class.
    /// </summary>
    public DirectedGraph(ILogger? logger = null)
    {
        adjacencyLists = new Dictionary<string, IList<string>>(StringComparer.OrdinalIgnoreCase);
        topologicalLevels = new Dictionary<string, int>();
        this.logger = logger;
    }

    public IEnumerable<string> Nodes => adjacencyLists.Keys;

    public void AddNode(string node) => adjacencyLists.AddNode(node);

    public void AddEdge(string node, string child) => adjacencyLists.AddEdge(node, child);

    public IEnumerable<string>? GetChildsFrom(string node)
    {
        if (adjacencyLists.TryGetValue(node, out var childs))
        {
            return childs;
        }

        logger?.LogInformation("There are one or more nodes depending on {nodeName} that do not share file with it", node);
        return null;
    }

    public int GetTopologicalLevel(string node)
    {
        if (node is null || !Nodes.Contains(node))
        {
            return -1;
        }

        return GetTopologicalLevelInternal(node, new HashSet<string>());
    }

    /// <summary>
    /// Example: with edges A-&gt;B and B-&gt;C, C gets 0, B gets 1 and A gets 2.
    /// </summary>
    private int GetTopologicalLevelInternal(string node, ISet<string> visitedNodes)
    {
        if (topologicalLevels.TryGetValue(node, out var level))
        {
            return level;
        }

        if (visitedNodes.Contains(node))
        {
            throw new NotSupportedException("There is a cycle in the graph");
        }

        visitedNodes.Add(node);

        // A child that was never added with AddNode has no list here, so it is logged, null comes
        // back and it counts as level 0.
        var childs = GetChildsFrom(node);
        level = childs != null && childs.Any() ?
            childs.Max(c => GetTopologicalLevelInternal(c, visitedNodes)) + 1 :
            0;
        // Removing the node once its subtree is done limits visitedNodes to the current path. A
        // node reached by two routes, as D in A->B->D and A->C->D, is then not taken for a cycle.
        visitedNodes.Remove(node);
        topologicalLevels[node] = level;
        return level;
    }
}
