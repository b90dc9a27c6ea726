/*
 * Characterset, Language or Territory, whose codes 704, 287 and 1139 equal Keyword's.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CharactersetLanguageTerritory
  {
		Characterset	= 704,
		Language	= 287,
		Territory	= 1139,
  }
}
