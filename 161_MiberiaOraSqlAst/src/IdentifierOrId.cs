/*
 * Identifier or Id, coded 853 and 851 as in Keyword.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum IdentifierOrId
  {
		Identifier	= 853,
		Id	= 851,
  }
}
