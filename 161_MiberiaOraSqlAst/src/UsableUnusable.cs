/*
 * Chooses Usable or Unusable, each pinned to a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum UsableUnusable
	{
		Usable = 1169,
		Unusable = 1163
	}
}
