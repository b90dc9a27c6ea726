using System;
using System.Collections.Generic;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.Utils.Graph;

/// <summary>
/// Common graph methods.
/// </summary>
public static class CommonGraphMethod
{
    /// <summary>
    /// Common graph method to add an specific node to the adjacency lists.
    /// </summary>
    /// <param name="adjacencyLists">The adjacency list</param>
    /// <param name="node">Node to add.</param>
    public static void AddNode(this IDictionary<string, IList<string>> adjacencyLists, string node) =>
        adjacencyLists[node] = new List<string>();

   /// <summary>
   /// Same as the string overload: it replaces any existing child list, so re-adding a node drops
   /// the edges it already had.
   /// </summary>
   public static void AddNode(this IDictionary<ISymbolKey, IList<ISymbolKey>> adjacencyLists, ISymbolKey symbolKey) =>
        adjacencyLists[symbolKey] = new List<ISymbolKey>();

    /// <summary>
    /// Common graph method to add an edge to an specific node.
    /// </summary>
    /// <param name="adjacencyLists">The adjacency list</param>
    /// <param name="node">Node to add the edge.</param>
    /// <param name="child">Child edge.</param>
    public static void AddEdge(
        this IDictionary<string, IList<string>> adjacencyLists,
        string node,
        string child)
    {
        // There is no point in adding an edge to itself
        if (node.Equals(child))
        {
            // A self-edge is ignored rather than stored. Because of this, a node never counts as
            // its own child when levels are computed.
            return;
        }

        // The parent must be registered first with AddNode. The child does not have to be
        // registered.
        if (!adjacencyLists.TryGetValue(node, out var mainNodeChilds))
        {
            // This only reports a missing parent. Nothing has been changed at this point.
            throw new ArgumentException(node + " node is not registered in the graph.");
        }

        // Duplicate edges are skipped, so each child appears at most once. This is a linear scan
        // over the child list.
        if (!mainNodeChilds.Contains(child))
        {
            mainNodeChilds.Add(child);
        }
    }

    /// <summary>
    /// Common graph method to add an edge to an specific node.
    /// </summary>
    /// <param name="adjacencyLists">The adjacency list</param>
    /// <param name="node">Node to add the edge.</param>
    /// <param name="child">Child edge.</param>
    public static void AddEdge(
        this IDictionary<ISymbolKey, IList<ISymbolKey>> adjacencyLists,
        ISymbolKey node,
        ISymbolKey child)
    {
        // There is no point in adding an edge to itself
        if (node.Equals(child))
        {
            // A self-edge is ignored and never stored.
            return;
        }

        // The parent must already be registered through AddNode, or the call fails.
        if (!adjacencyLists.TryGetValue(node, out var mainNodeChilds))
        {
            throw new ArgumentException(node + " node is not registered in the graph.");
        }

        // Duplicates are skipped using ISymbolKey equality.
        if (!mainNodeChilds.Contains(child))
        {
            mainNodeChilds.Add(child);
        }
    }
}
