/*
 * Member or Static, coded 321 and 531, and Keyword has neither value.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum MemberOrStatic
  {
		//[mM][eE][mM][bB][eE][rR]
		Member	= 321,
		//[sS][tT][aA][tT][iI][cC]
		Static	= 531,
  }
}
