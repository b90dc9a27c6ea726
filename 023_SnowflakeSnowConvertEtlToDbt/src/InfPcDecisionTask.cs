using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// A PowerCenter Decision task whose condition is kept as its raw expression text.
/// </summary>
public class InfPcDecisionTask : InfPcOrchestratorTask
{
    /// <summary>
    /// Typed variable references that the condition string reads. Defaults to an empty list.
    /// </summary>
    public IReadOnlyList<EtlVariableReference> ConditionVariableReferences { get; init; } = Array.Empty<EtlVariableReference>();

    public InfPcDecisionTask(string name, string folderName, string orchestratorName, string conditionExpression)
        : base(name, folderName, orchestratorName)
    {
        ConditionExpression = conditionExpression;
    }

    /// <summary>Raw PowerCenter task type used on the assessment boundary.</summary>
    public override string PlatformTaskType => "DECISION";

    public string ConditionExpression { get; }
}
