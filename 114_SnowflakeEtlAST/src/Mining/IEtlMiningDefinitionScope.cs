/*
 * A mining scope compound that enumerates the definitions it holds.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningDefinitionScope : IEtlMiningScope, IEtlCompound
{
	IEnumerable<IEtlMiningDefinition> GetMiningDefinitions();
}
