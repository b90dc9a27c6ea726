/*
 * Delete, Disable or Enable; DeleteDisableEnableAll holds the _All forms at 754, 766 and 792.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DeleteDisableEnable
  {
		//[dD][eE][lL][eE][tT][eE]
		Delete	= 155,
		Disable	= 765,
		Enable	= 791,
  }
}
