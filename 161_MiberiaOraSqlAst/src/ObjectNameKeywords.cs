/*
 * Edition, Directory, IndexType and Operator carry Keyword's codes, but no Keyword member has
 * User's 608.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ObjectNameKeywords
  {
		//[uU][sS][eE][rR]
		User	= 608,
		//[eE][dD][iI][tT][iI][oO][nN]
		Edition	= 787,
		//[dD][iI][rR][eE][cC][tT][oO][rR][yY]
		Directory	= 764,
		//[iI][nN][dD][eE][xX][tT][yY][pP][eE]
		IndexType	= 860,
		//[oO][pP][eE][rR][aA][tT][oO][rR]
		Operator	= 994,
  }
}
