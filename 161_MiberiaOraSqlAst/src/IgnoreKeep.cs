/*
 * Ignore or Keep, with Keyword's codes 249 and 283.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum IgnoreKeep
  {
		Ignore	= 249,
		Keep	= 283,
  }
}
