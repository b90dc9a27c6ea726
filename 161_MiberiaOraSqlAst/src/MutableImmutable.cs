/*
 * Mutable matches Keyword's 949, but no Keyword member has Immutable's 252.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum MutableImmutable
  {
		//[mM][uU][tT][aA][bB][lL][eE]
		Mutable	= 949,
		//[iI][mM][mM][uU][tT][aA][bB][lL][eE]
		Immutable	= 252,
  }
}
