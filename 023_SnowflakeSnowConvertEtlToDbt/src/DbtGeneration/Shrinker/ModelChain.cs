using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Body of an absorbed DBT model, expressed as a connected chain of DAG nodes:
/// an entry node, the inner nodes in chain order, and the final node.
/// </summary>
/// <param name="Head">The entry CTE node.</param>
/// <param name="Body">Inner CTE nodes in chain order.</param>
/// <param name="Tail">The final node of the chain.</param>
public sealed record ModelChain(
    DagNode<DbtArtifactNode> Head,
    IReadOnlyList<DagNode<DbtArtifactNode>> Body,
    DagNode<DbtArtifactNode> Tail);
