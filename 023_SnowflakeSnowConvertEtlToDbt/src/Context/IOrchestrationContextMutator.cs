/*
 * Declares setters for an orchestrator name and for registering top-level task names.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Context;

public interface IOrchestrationContextMutator
{
    void SetOrchestratorName(string orchestratorName);
    void RegisterTopLevelTaskName(string taskName);
}
