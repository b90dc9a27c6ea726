/*
 * Defaultif, Nullif or Nonullif, each value equal to its Keyword namesake's.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum NullifNoNullifDefaultif
  {
		//[dD][eE][fF][aA][uU][lL][tT][iI][fF]
		Defaultif	= 751,
		//[nN][uU][lL][lL][iI][fF]
		Nullif	= 377,
		//[nN][oO][nN][uU][lL][lL][iI][fF]
		Nonullif	= 969,
  }
}
