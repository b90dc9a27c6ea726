/*
 * Six names whose codes equal those of Keyword's Lag, Lead and underscored Lag_diff-style members.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LeadLagFunctionName
  {
		//[lL][aA][gG]
		Lag	= 286,
		LagDiff	= 883,
		LagDifPercent	= 884,
		//[lL][eE][aA][dD]
		Lead	= 293,
		LeadDiff	= 888,
		LeadDiffPercent	= 889,
  }
}
