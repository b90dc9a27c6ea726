/*
 * Row and Table share numbers with RowColumn and ScalarTable members.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum RowTable
	{
		Row = 485,
		Table = 548
	}
}
