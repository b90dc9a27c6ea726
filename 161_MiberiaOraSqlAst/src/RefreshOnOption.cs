/*
 * Picks Demand, Commit or Statement, each with a fixed integer.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum RefreshOnOption
	{
		Demand = 757,
		Commit = 93,
		Statement = 530
	}
}
