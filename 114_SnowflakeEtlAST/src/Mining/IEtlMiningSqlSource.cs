/*
 * A SQL source giving its query text and how its columns bind to it.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningSqlSource : IEtlCompound
{
	string GetMiningSourceQuery();

	EtlMiningSqlBinding GetMiningSqlBinding();
}
