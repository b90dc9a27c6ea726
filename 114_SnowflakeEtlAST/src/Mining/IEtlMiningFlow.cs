/*
 * A flow compound exposing its components and the links between them.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningFlow : IEtlCompound
{
	IEnumerable<EtlMiningLink> GetMiningLinks();

	IEnumerable<IEtlMiningComponent> GetMiningComponents();
}
