/*
 * A compound exposing its mining joins as a read-only list.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningJoin : IEtlCompound
{
	IReadOnlyList<EtlMiningJoin> GetMiningJoins();
}
