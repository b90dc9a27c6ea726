/*
 * Ignore and Null match Keyword, but no Keyword member has Error's 189.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum IgnoreErrorNull
  {
		//[iI][gG][nN][oO][rR][eE]
		Ignore	= 249,
		Error	= 189,
		Null	= 376,
  }
}
