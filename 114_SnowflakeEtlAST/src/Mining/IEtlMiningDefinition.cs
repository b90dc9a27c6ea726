/*
 * A compound definition identified by its mining definition name.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningDefinition : IEtlCompound
{
	string GetMiningDefinitionName();
}
