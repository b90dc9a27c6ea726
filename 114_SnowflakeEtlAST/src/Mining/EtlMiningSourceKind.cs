namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// Kinds combine, for example Table | File is 3.
/// </summary>
[Flags]
public enum EtlMiningSourceKind
{
	None    = 0,
	Table   = 1 << 0,
	File    = 1 << 1
}
