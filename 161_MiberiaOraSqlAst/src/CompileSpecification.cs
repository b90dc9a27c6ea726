/*
 * Package and Body match Keyword's codes, but no Keyword member has Specification's 521.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CompileSpecification
  {
		//[pP][aA][cC][kK][aA][gG][eE]
		Package	= 1008,
		//[bB][oO][dD][yY]
		Body	= 691,
		//[sS][pP][eE][cC][iI][fF][iI][cC][aA][tT][iI][oO][nN]
		Specification	= 521,
  }		
}
