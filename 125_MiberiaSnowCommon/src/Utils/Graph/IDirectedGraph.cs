namespace Miberia.Snow.Common.Utils.Graph;

/// <summary>
/// Directed graph keyed by node value; node equality decides whether an added node or edge is new.
/// </summary>
public interface IDirectedGraph<TNodeType>
{
    IEnumerable<TNodeType> Nodes { get; }

    /// <summary>
    /// The edge points from the node to its child, which is the direction GetChildsFrom follows.
    /// </summary>
    void AddEdge(TNodeType node, TNodeType child);

    void AddNode(TNodeType node);

    IEnumerable<TNodeType> GetChildsFrom(TNodeType node);

    /// <summary>
    /// Gets the level of the node in the graph relative to the origin node.
    /// </summary>
    /// <param name="node">The node for which to calculate the topological level.</param>
    /// <returns>The topological level of the node. Level 0 indicates that the node is the origin node.</returns>
    int GetTopologicalLevel(TNodeType node);
}
