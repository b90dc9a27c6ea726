/*
 * None and Metadata match Keyword, but no Keyword member has Data's 136.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DataNoneMetadata
  {
		//[dD][aA][tT][aA]
		Data	= 136,
		None	= 370,
		Metadata	= 937,
  }
}
