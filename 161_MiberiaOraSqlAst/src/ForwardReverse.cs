/*
 * Forward or Reverse, with Keyword's codes 831 and 475.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ForwardReverse
  {
		//[fF][oO][rR][wW][aA][rR][dD]
		Forward	= 831,
		Reverse	= 475,
  }
}
