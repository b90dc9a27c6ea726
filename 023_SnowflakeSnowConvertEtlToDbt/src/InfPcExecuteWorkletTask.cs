/*
 * Describes a PowerCenter task that runs a worklet, reported as WORKLET, holding the referenced
 * worklet's name and the value-pair assignments passed to it.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

public class InfPcExecuteWorkletTask : InfPcOrchestratorTask
{
    public InfPcExecuteWorkletTask(
        string name,
        string folderName,
        string orchestratorName,
        string referencedWorkletName,
        IReadOnlyList<InfPcWorkletValuePairAssignment>? valuePairs = null)
        : base(name, folderName, orchestratorName)
    {
        ReferencedWorkletName = referencedWorkletName;
        // A null argument becomes an empty list, so ValuePairs is never null.
        ValuePairs = valuePairs ?? Array.Empty<InfPcWorkletValuePairAssignment>();
    }

    public override string PlatformTaskType => "WORKLET";

    public string ReferencedWorkletName { get; }

    public IReadOnlyList<InfPcWorkletValuePairAssignment> ValuePairs { get; }
}
