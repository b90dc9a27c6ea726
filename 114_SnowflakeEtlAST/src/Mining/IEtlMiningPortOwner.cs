/*
 * A compound that owns a read-only list of flow ports.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningPortOwner : IEtlCompound
{
	IReadOnlyList<IEtlMiningFlowPort> GetMiningPorts();
}
