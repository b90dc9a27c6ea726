/*
 * Increment or Decrement, with Keyword's codes 256 and 748.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum IncrementDecrement
  {
		Increment	= 256,
		Decrement	= 748,
  }
}
