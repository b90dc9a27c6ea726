/*
 * Check or Nocheck, reusing Keyword's codes 75 and 956.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CheckNocheck
  {
		Check	= 75,
		Nocheck	= 956,
  }
}
