/*
 * Drop or Preserve, coded 174 and 433 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DropPreserve
  {
		Drop	= 174,
		Preserve	= 433,
  }
}
