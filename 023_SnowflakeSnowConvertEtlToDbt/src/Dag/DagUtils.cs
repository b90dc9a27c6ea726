/*
 * Orders the elements of a pipeline graph with Kahn's algorithm, returning a flat topological
 * order, a list of levels whose members depend only on earlier levels, and whether every node was
 * reached.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public static class DagUtils
{
  public static ExecutionOrderResult<TNode> ApplyKahnAlgorithm<TNode>(DagPipeline<TNode> dag)
  {
    var result = new ExecutionOrderResult<TNode>();
    var inDegree = new Dictionary<DagNode<TNode>, int>();
    var adjacencyList = new Dictionary<DagNode<TNode>, List<DagNode<TNode>>>();

    // Initialize in-degree values and adjacency list
    foreach (var node in dag.Nodes)
    {
      inDegree[node] = 0;
      adjacencyList[node] = [];
    }
    foreach (var edge in dag.Edges)
    {
      adjacencyList[edge.From].Add(edge.To);
      // Every edge endpoint must be in Nodes, or the dictionary lookup throws; a duplicated edge
      // adds its target twice and raises its in-degree twice, so the two stay consistent.
      inDegree[edge.To]++;
    }

    // Kahn's Algorithm
    var queue = new Queue<DagNode<TNode>>(dag.Nodes.Where(n => inDegree[n] == 0));
    while (queue.Count > 0)
    {
      var level = new List<TNode>();
      // The queue length is fixed before the pass, so nodes freed during this pass go into the
      // next level rather than this one.
      var levelSize = queue.Count;

      for (var i = 0; i < levelSize; i++)
      {
        var current = queue.Dequeue();
        level.Add(current.Element);

        // Add to topological order
        result.TopologicalOrder.Add(current.Element);

        // Process each neighbor
        foreach (var neighbor in adjacencyList[current])
        {
          inDegree[neighbor]--;
          if (inDegree[neighbor] == 0)
          {
            queue.Enqueue(neighbor);
          }
        }
      }

      result.ExecutionLevels.Add(level);
    }

    // Check for cycles
    result.IsAcyclic = result.TopologicalOrder.Count == dag.Nodes.Count;

    return result;
  }
}
