/*
 * Extend or NoExtend, with Keyword's codes 810 and 961.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ExtendNoExtend
  {
		Extend	= 810,
		NoExtend	= 961,
  }
}
