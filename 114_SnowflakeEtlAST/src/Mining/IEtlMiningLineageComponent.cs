/*
 * A lineage component that maps a port name to an optional feed key.
 */
using Zenletia.Common.AST;

namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningLineageComponent : IEtlMiningComponent
{
	string? GetMiningFeedKey(string portName);
}
