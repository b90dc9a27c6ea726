/*
 * Wait, NoWait, Immediate or Batch, coded as Keyword's Wait, Nowait, Immediate and Batch.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum CommitWriteOption
  {
		Wait	= 1179,
		NoWait	= 983,
		Immediate	= 250,
		Batch	= 679,
  }
}
