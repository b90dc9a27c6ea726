/*
 * High or Low, with Keyword's codes 849 and 911.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum HighOrLow
  {
		High	= 849,
		Low	= 911,
  }
}
