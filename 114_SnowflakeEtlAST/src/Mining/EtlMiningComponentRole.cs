namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// Role a flow component plays when tracing lineage.
/// </summary>
public enum EtlMiningComponentRole
{
	Component,
	Source,
	Target,
	SubFlow,
	SubFlowInput,
	SubFlowOutput,
	SqlSource,
	Reference,
	Join
}
