/*
 * Points to a mining definition through its name alone.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningDefinitionReference
{
	string GetMiningDefinitionName();
}
