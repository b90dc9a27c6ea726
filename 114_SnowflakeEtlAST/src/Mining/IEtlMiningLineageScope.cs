namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// Added (not in the first commit; written from its callers: 037 DtsxPipeline, 150 InfPcMapping and the
/// ETL assessment of 023): a scope whose flow carries column lineage. The assessment takes the innermost
/// such scope as the current data flow and reads its components and links.
/// </summary>
public interface IEtlMiningLineageScope : IEtlMiningScope, IEtlMiningFlow
{
}
