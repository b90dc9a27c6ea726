/*
 * A destination component reporting its kind, optional target table and the columns it consumes.
 */
using Zenletia.Common.AST;

namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningDestination : IEtlMiningComponent
{
	EtlMiningSourceKind GetMiningDestinationKind();

	string? GetMiningDestinationTable();

	IReadOnlyList<EtlMiningConsumedColumn> GetMiningConsumedColumns();
}
