/*
 * All, Default or None, each value equal to its Keyword counterpart.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AllDefaultNone
  {
		All	= 9,
		Default	= 147,
		None	= 370,
  }
}
