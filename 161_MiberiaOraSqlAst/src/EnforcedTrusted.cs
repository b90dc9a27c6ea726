/*
 * Enforced or Trusted, reusing Keyword's codes 188 and 588.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum EnforcedTrusted
  {
		//[eE][nN][fF][oO][rR][cC][eE][dD]
		Enforced	= 188,
		Trusted	= 588,
  }
}
