/*
 * Picks Partition or Subpartition, each with a fixed integer value.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum PartitionSubpartition
	{
		Partition = 418,
		Subpartition = 1118
	}
}
