/*
 * Lists five trim options, each pinned to an explicit integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum TrimSpec
	{
		Lrtrim = 913,
		Notrim = 981,
		Ltrim = 914,
		Rtrim = 1075,
		Ldrtrim = 887
	}
}
