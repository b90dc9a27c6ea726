/*
 * All carries Keyword's 9, but no Keyword member has Current's 132.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AllCurrent
  {
		All	= 9,
		Current	= 132,
  }
}
