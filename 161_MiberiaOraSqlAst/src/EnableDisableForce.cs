/*
 * Enable, Disable or Force, each coded as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum EnableDisableForce
  {
		//[eE][nN][aA][bB][lL][eE]
		Enable	= 791,
		Disable	= 765,
		Force	= 830,
  }
}
