/*
 * Internal matches Keyword's 868, but no Keyword member has External's 203.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum InternalExternal
  {
		//[iI][nN][tT][eE][rR][nN][aA][lL]
		Internal	= 868,
		//[eE][xX][tT][eE][rR][nN][aA][lL]
		External	= 203,
  }
}
