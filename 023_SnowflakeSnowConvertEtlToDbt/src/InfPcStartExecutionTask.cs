/*
 * Workflow start node that reports "START" as its platform task type.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

public class InfPcStartExecutionTask(string name, string folderName, string orchestratorName = "")
    : InfPcOrchestratorTask(name, folderName, orchestratorName)
{
    public override string PlatformTaskType => "START";
}
