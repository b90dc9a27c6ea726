/*
 * A reference given by an optional table, an optional query, or both.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningReference : IEtlCompound
{
	string? GetMiningReferenceTable();

	string? GetMiningReferenceQuery();
}
