/*
 * Two access parameter names carrying Keyword's codes 796 and 1137.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DatapumpAccessParameters
  {
		Encryptpasswordisnull	= 796,
		//[tT][aA][bB][lL][eE][_][eE][xX][iI][sS][tT][sS]
		Tableexists	= 1137,
  }
}
