/*
 * First or All, coded 211 and 9 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum FirstAll
  {
		First	= 211,
		All	= 9,
  }
}
