/*
 * Current_User or Definer, coded 131 and 152 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CurrentUserDefiner
  {
		Current_User	= 131,
		Definer	= 152,
  }
}
