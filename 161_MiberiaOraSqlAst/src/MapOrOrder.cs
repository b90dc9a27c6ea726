/*
 * Order matches Keyword's 396, but no Keyword member has Map's 314.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum MapOrOrder
  {
		//[mM][aA][pP]
		Map	= 314,
		//[oO][rR][dD][eE][rR]
		Order	= 396,
  }
}
