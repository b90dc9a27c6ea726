/*
 * Level or Parent, with Keyword's codes 298 and 1011.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LevelParent
  {
		Level	= 298,
		Parent	= 1011,
  }
}
