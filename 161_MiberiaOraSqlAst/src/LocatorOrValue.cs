/*
 * Locator or Value, coded 306 and 611 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LocatorOrValue
  {
		//[lL][oO][cC][aA][tT][oO][rR]
		Locator	= 306,
		Value	= 611,
  }
}
