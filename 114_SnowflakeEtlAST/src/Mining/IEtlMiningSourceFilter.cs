/*
 * A filter giving its SQL fragment and an optional filtered query.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningSourceFilter : IEtlCompound
{
	string GetMiningFilterFragment();

	string? GetMiningFilteredQuery();
}
