/*
 * Dml and Ddl match Keyword, but no Keyword member has Query's 443.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DmlDdlQuery
  {
		Dml	= 773,
		Ddl	= 747,
		Query	= 443,
  }
}
