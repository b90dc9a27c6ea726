/*
 * Immediate or Deferred, coded 250 and 151 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ImmediateOrDeffered
  {
		//[iI][mM][mM][eE][dD][iI][aA][tT][eE]
		Immediate	= 250,
		//[dD][eE][fF][eE][rR][rR][eE][dD]
		Deferred	= 151,
  }
}
