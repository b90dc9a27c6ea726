/*
 * A port with an optional expression, a replacement flag and a lineage key.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningDerivedPort : IEtlMiningPort, IEtlCompound
{
	string? GetMiningExpression();

	bool GetMiningIsReplacement();

	string GetMiningLineageKey();
}
