/*
 * Seven sequence options, each code equal to a Keyword member's; NoKeep matches Nokeep.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CommonSequenceKeyword
  {
		Keep	= 283,
		NoKeep	= 962,
		Session	= 508,
		Global	= 232,
		NoScale	= 976,
		NoShard	= 977,
		NoPartition	= 971,
  }
}
