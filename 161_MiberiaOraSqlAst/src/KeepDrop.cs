/*
 * Drop or Keep, with Keyword's codes 174 and 283.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum KeepDrop
  {
		Drop	= 174,
		Keep	= 283,
  }
}
