/*
 * Metadata or None, with Keyword's codes 937 and 370.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum MetadataNone
  {
		//[mM][eE][tT][aA][dD][aA][tT][aA]
		Metadata	= 937,
		//[nN][oO][nN][eE]
		None	= 370,
  }
}
