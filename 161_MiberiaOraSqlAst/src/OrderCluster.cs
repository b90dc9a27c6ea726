/*
 * Gives the two alternatives, Order and Cluster, fixed integer values.
 */
namespace Miberia.Ora.Sql.Ast
{
	public enum OrderCluster
	{
		Order = 396,
		Cluster = 80
	}
}
