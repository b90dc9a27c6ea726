/*
 * Level or Depth, with Keyword's codes 298 and 158.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LevelDepth
  {
		Level	= 298,
		Depth	= 158,
  }
}
