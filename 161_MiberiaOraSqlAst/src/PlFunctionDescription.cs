/*
 * Lists three descriptors with explicit values; default(PlFunctionDescription) is none of them.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum PlFunctionDescription
	{
		Deterministic = 163,
		Parallel_enable = 1010,
		Pipelined = 1021
	}
}
