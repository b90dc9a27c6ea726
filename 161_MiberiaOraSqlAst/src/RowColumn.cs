/*
 * Row has the same number as RowTable.Row, so casting between them keeps it.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum RowColumn
	{
		Row = 485,
		Column = 88
	}
}
