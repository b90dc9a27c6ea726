/*
 * Max, None or Auto, and all three codes equal Keyword's.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AutoMaxNone
  {
		Max	= 319,
		None	= 370,
		Auto	= 672,
  }
}
