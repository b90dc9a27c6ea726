/*
 * Answers graph queries around one instance: the connectors leading into it, and its predecessor
 * and successor names as mutable string lists.
 */
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IPowrmartPipelineGraph
{
    IEnumerable<InfPcConnector> GetConnectorsToInstance(InfPcInstanceElement instance);

    List<string> GetPredecessorInstances(InfPcInstanceElement instance);

    List<string> GetSuccessorInstances(InfPcInstanceElement instance);
}
