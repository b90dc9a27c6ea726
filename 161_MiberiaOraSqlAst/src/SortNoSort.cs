/*
 * Chooses Sort or NoSort, each pinned to a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum SortNoSort
	{
		Sort = 1107,
		NoSort = 978
	}

}
