/*
 * Little or Big, coded 896 and 684 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LittleBig
  {
		//[lL][iI][tT][tT][lL][eE]
		Little	= 896,
		//[bB][iI][gG]
		Big	= 684,
  }
}
