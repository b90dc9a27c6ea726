namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// How a join combines its inputs.
/// </summary>
public enum EtlMiningJoinKind
{
	Flows,
	Lookup,
	Query,
	Fragment
}
