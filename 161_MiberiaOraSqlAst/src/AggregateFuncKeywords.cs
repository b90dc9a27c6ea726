/*
 * Seven aggregate function names, each coded as the same-named Keyword member.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AggregateFuncKeywords
  {
		Avg	= 33,
		Count	= 118,
		Max	= 319,
		Min	= 331,
		Stddev	= 1114,
		Sum	= 541,
		Variance	= 1171,
  }
}
