/*
 * Nocache matches Keyword's 366, but no Keyword member has Cache's 56.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CacheNoCache
  {
		Cache	= 56,
		Nocache	= 366,
  }
}
