/*
 * Procedure and Function carry the same numbers as in UnitKind, so casting between the two enums
 * keeps the member.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ProcedureOrFunction
	{
		Procedure = 437,
		Function = 225
	}
}
