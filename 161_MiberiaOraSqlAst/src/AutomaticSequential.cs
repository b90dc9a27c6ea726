/*
 * Automatic or Sequential, reusing Keyword's codes 673 and 1089.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AutomaticSequential
  {
		//[aA][uU][tT][oO][mM][aA][tT][iI][cC]
		Automatic	= 673,
		Sequential	= 1089,
  }
}
