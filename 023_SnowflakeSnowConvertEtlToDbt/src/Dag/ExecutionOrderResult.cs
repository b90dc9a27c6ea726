/*
 * Result of a topological sort: an acyclic flag, nodes in order, and nodes grouped into execution
 * levels.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public class ExecutionOrderResult<TNode>
{
    public bool IsAcyclic { get; set; }

    public List<TNode> TopologicalOrder { get; set; } = new();

    public List<List<TNode>> ExecutionLevels { get; set; } = new();
}
