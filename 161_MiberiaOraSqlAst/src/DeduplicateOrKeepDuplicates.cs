/*
 * Deduplicate or Keep_Duplicates, reusing Keyword's codes 750 and 882.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DeduplicateOrKeepDuplicates
  {
		Deduplicate	= 750,
		Keep_Duplicates	= 882,
  }
}
