/*
 * Logfile or Nologfile, with Keyword's codes 906 and 963.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LogfileNologfile
  {
		//[lL][oO][gG][fF][iI][lL][eE]
		Logfile	= 906,
		//[nN][oO][lL][oO][gG][fF][iI][lL][eE]
		Nologfile	= 963,
  }
}
