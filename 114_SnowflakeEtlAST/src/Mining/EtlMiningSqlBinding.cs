namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// ByName matches columns by name only; PositionThenName tries position first, then name.
/// </summary>
public enum EtlMiningSqlBinding
{
	ByName,
	PositionThenName,
	// A SQL override that binds one source only (150 InfPcTransformation).
	BindsOneSource,
	// Columns the SQL names are bound by name, never by position (023 EtlEmbeddedSqlOrigins).
	NameExtracted
}
