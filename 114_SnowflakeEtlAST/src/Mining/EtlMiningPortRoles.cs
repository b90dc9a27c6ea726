/*
 * Port role flags: each value is its own bit, so roles combine, and None is zero.
 */
namespace Snowflake.Etl.AST.Mining;

[Flags]
public enum EtlMiningPortRoles
{
	None                = 0,
	Input               = 1 << 0,
	Output              = 1 << 1,
	Reference           = 1 << 2,
	Return              = 1 << 3,
	// A lookup port (150 InfPcTransformField).
	Lookup              = 1 << 4
}
