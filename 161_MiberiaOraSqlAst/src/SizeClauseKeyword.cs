/*
 * Lists six single-letter size suffixes, each with an explicit value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum SizeClauseKeyword
	{
		K = 881,
		M = 312,
		G = 835,
		T = 1136,
		P = 1007,
		E = 786
	}
}
