/*
 * Table matches RowTable.Table's number, so casts between them agree.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum ScalarTable
	{
		Scalar = 489,
		Table = 548
	}
}
