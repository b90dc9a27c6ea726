/*
 * Char or Byte, coded 67 and 697 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LengthSemantics
  {
		Char	= 67,
		//[bB][yY][tT][eE]
		Byte	= 697,
  }
}
