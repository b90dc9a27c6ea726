/*
 * Chooses Preserve or Purge, each pinned to an explicit integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum PreservePurge
	{
		Preserve = 433,
		Purge = 440
	}
}
