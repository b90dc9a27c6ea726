/*
 * The three _All forms, each coded as its Keyword namesake.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DeleteDisableEnableAll
  {
		Delete_All	= 754,
		Disable_All	= 766,
		Enable_All	= 792,
  }
}
