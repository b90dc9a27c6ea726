/*
 * Chooses Rowdependencies or Norowdependencies, each with an explicit integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum RowNoRowDependencies
	{
		Rowdependencies = 1070,
		Norowdependencies = 975
	}
}
