/*
 * Exclude matches Keyword's 195, but no Keyword member has Include's 254.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum IncludeOrExclude
  {
		Include	= 254,
		Exclude	= 195,
  }
}
