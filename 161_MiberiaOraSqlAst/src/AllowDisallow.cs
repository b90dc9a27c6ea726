/*
 * Allow or Disallow, coded with Keyword's codes 657 and 768.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AllowDisallow
  {
		//[aA][lL][lL][oO][wW]
		Allow	= 657,
		Disallow	= 768,
  }
}
