/*
 * Six levels, Basic among them, each coded as its Keyword namesake.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum OraCriticalHighLowMediumNone
  {
		//[bB][aA][sS][iI][cC]
		Basic	= 677,
		Critical	= 735,
		High	= 849,
		Low	= 911,
		Medium	= 934,
		None	= 370,
  }
}
