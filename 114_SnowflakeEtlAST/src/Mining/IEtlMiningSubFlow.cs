/*
 * A sub-flow that maps external ports to output endpoints, and input ports back to external ports.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningSubFlow : IEtlMiningFlow
{
	IReadOnlyList<EtlMiningEndpoint> GetMiningOutputEndpoints(string externalPort);

	string? GetMiningExternalPort(string inputComponent, string port);
}
