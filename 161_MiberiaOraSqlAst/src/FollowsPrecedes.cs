/*
 * Follows or Precedes, with Keyword's codes 828 and 1028.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum FollowsPrecedes
  {
		Follows	= 828,
		Precedes	= 1028,
  }
}
