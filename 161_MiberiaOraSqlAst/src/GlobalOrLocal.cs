/*
 * Global or Local, coded 232 and 302 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum GlobalOrLocal
  {
		Global	= 232,
		Local	= 302,
  }
}
