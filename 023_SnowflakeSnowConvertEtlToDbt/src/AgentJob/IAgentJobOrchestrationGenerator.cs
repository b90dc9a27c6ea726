/*
 * Declares a generator of agent-job orchestration units, returned as a list or written under a
 * path.
 */
namespace Snowflake.SnowConvert.EtlToDbt.AgentJob;

public interface IAgentJobOrchestrationGenerator
{
    void GenerateAndWrite(string etlOutputPath);
    IReadOnlyList<AgentJobOrchestrationUnit> Generate();
}
