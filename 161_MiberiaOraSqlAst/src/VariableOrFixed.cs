/*
 * Picks Fixed or Variable, each pinned to a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum VariableOrFixed
	{
		Fixed = 823,
		Variable = 1174
	}
}
