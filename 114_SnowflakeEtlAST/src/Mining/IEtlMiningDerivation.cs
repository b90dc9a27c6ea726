/*
 * A compound exposing its derived ports as a read-only list.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningDerivation : IEtlCompound
{
	IReadOnlyList<IEtlMiningDerivedPort> GetMiningDerivedPorts();
}
