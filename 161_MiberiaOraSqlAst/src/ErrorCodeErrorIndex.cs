/*
 * Error_Code or Error_Index, coded 799 and 800 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ErrorCodeErrorIndex
  {
		Error_Code	= 799,
		Error_Index	= 800,
  }
}
