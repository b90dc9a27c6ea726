namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// Why a table name is being asked for.
/// </summary>
public enum EtlMiningTablePurpose
{
	BranchOperand,
	// A table read as a source (150 InfPcSourceElement).
	Source
}
