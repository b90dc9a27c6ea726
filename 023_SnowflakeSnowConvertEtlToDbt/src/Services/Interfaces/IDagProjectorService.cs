using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Defines the projection services provides a service to convert a DAG into a Projected DAG.
/// By Projected DAG, we considerate a DAG of different types that each connection is almost equal to an SQL
/// transformation. But the types are different, like a DAG AST to dict,DbtYaml, or other useful forms to compute.
/// </summary>
public interface IDagProjectorService<TInputNode, TOutputNode, in TProjectionContext>
{
    /// <summary>
    /// Keeps the DAG shape while projecting each node type; for example a DAG of AST nodes becomes
    /// a DAG of YAML nodes.
    /// </summary>
    DagPipeline<TOutputNode> ProjectDag(DagPipeline<TInputNode> inputDag, TProjectionContext context);
}
