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
	Join,
	// The roles the PowerCenter model (150 InfPcInstanceElement, InfPcMapplet) gives its instances.
	Unknown,
	SourceDefinition,
	TargetDefinition,
	SourceQualifier,
	Mapplet,
	InputTransformation,
	OutputTransformation,
	LookupProcedure,
	Joiner,
	Sink
}
