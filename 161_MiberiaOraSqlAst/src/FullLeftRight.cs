/*
 * Full, Left or Right, each coded as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum FullLeftRight
  {
		Full	= 224,
		Left	= 296,
		Right	= 477,
  }
}
