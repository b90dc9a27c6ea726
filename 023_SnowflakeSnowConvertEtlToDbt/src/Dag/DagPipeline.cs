/*
 * Holds a graph's nodes and edges as two mutable lists, both starting empty.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public class DagPipeline<T>
{
  public List<DagNode<T>> Nodes { get; set; } = [];

  public List<DagEdge<T>> Edges { get; set; } = [];
}
