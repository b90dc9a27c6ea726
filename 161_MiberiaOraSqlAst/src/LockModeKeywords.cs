/*
 * Four lock mode words, each coded as its Keyword namesake.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LockModeKeywords
  {
		Exclusive	= 807,
		//[rR][oO][wW]
		Row	= 485,
		//[sS][hH][aA][rR][eE]
		Share	= 1097,
		//[uU][pP][dD][aA][tT][eE]
		Update	= 603,
  }
}
