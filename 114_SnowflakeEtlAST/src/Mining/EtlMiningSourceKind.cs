namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// Kinds combine, for example Table | File is 3.
/// </summary>
[Flags]
public enum EtlMiningSourceKind
{
	None    = 0,
	Table   = 1 << 0,
	File    = 1 << 1,
	// The names the SSIS package model (037 DtsxComponent) and the ETL assessment (023) give these.
	Database = Table,
	Unknown  = None,
	// An instance fed by a PowerCenter source definition (150 InfPcMapping).
	Source   = 1 << 2,
	// A source reading the result of its SQL command (023 SSIS consumer reads, source projections).
	SqlQuery = 1 << 3,
	Query    = SqlQuery
}
