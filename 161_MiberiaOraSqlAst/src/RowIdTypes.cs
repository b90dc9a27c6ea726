/*
 * RowId and URowId reuse OraTypeAlias' numbers, so values cast across unchanged.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum RowIdTypes
	{
		RowId = 1071,
		URowId = 1168
	}
}
