/*
 * Lobs or Tables, with Keyword's codes 901 and 549.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LobsTables
  {
		Lobs	= 901,
		Tables	= 549,
  }
}
