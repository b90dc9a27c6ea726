/*
 * Holds the Absent and Null choices, coded 1 and 376 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AbsentNull
  {
		Absent	= 1,
		Null	= 376,
  }
}
