/*
 * Picks Updated or All, each with an explicit integer; neither is zero.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum UpdatedAll
	{
		Updated = 1164,
		All = 9
	}
}
