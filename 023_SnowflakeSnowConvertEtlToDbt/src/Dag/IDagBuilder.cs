/*
 * Builds a node DAG and its execution order from a source; TSource is contravariant.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dag;

public interface IDagBuilder<in TSource, TNode>
{
    DagPipeline<TNode> BuildDag(TSource source);
    ExecutionOrderResult<TNode> GetExecutionOrderResult(TSource source);
}
