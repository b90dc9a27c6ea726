/*
 * Default, Keep or Recycle, each coded as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum KeepRecycleDefault
  {
		Default	= 147,
		Keep	= 283,
		Recycle	= 1045,
  }
}
