/*
 * Picks Rowcount or BulkRowCount, each pinned to a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum RowCountBulkRowCount
	{
		Rowcount = 1069,
		BulkRowCount = 695
	}
}
