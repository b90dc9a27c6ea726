/*
 * Bytes or Characters, each coded as the same-named Keyword member.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum BytesCharacters
  {
		Bytes	= 699,
		Characters	= 71,
  }
}
