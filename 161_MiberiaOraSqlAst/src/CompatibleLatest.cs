/*
 * Compatible or Latest, coded 95 and 291; no Keyword member has either.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CompatibleLatest
  {
		Compatible	= 95,
		Latest	= 291,
  }
}
