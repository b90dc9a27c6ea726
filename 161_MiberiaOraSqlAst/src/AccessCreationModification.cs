/*
 * Access, Creation or Modification, coded as in Keyword, though Access's 3 also equals
 * Keyword.Dot.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AccessCreationModification
  {
		
		Access	= 3,
		Creation	= 733,
		Modification	= 944,
  }
}
