/*
 * Lists Sharded, Duplicated and Blockchain, each with an explicit number.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum TableScopeKeyword
	{
		Sharded = 1095,
		Duplicated = 784,
		Blockchain = 690
	}
}
