/*
 * Master or Local, coded 315 and 302 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum MasterLocal
  {
		//[mM][aA][sS][tT][eE][rR]
		Master	= 315,
		//[lL][oO][cC][aA][lL]
		Local	= 302,
  }
}
