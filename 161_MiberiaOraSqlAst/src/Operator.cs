/*
 * Uses its own numbering from 0, so LAST equals the count of members before it, 2.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum Operator
  {
		Exponent	= 0,
		Equal	= 1,
		LAST	= 2,
  }
}
