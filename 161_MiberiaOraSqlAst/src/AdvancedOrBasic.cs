/*
 * Advanced or Basic, carrying Keyword's codes 653 and 677.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AdvancedOrBasic
  {
		//[aA][dD][vV][aA][nN][cC][eE][dD]
		Advanced	= 653,
		Basic	= 677,
  }
}
