using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Orchestrator configurator for SSIS ForEach From Variable Enumerator Container.
/// This configurator creates SsisForEachFromVarEnumeratorContainerTask instances
/// for ForEach containers that enumerate over items in an SSIS object variable.
/// Inherits ForEach pattern (TaskType = "STOCK:FOREACHLOOP") using CRTP-like pattern
/// with abstract CreateForEachTask method.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisForEachFromVarEnumeratorContainerConfigurator : SsisForEachLoopContainerConfiguratorBase
{
    [ImportingConstructor]
    public SsisForEachFromVarEnumeratorContainerConfigurator() { }

    /// <summary>
    /// Higher priority than the base default since this supports only FromVariableEnumerator.
    /// </summary>
    public override PriorityLevel Priority => PriorityLevel.MergeStat;

    /// <summary>
    /// Determines if this configurator should handle the given ForEach container.
    /// Only handles FromVariableEnumerator type.
    /// </summary>
    public override bool ShouldConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // This claims the type without the supported-set check, so an override of
        // IsSupportedEnumerator does not affect it.
        return DetectEnumeratorType(pipelineElement) == ForEachEnumeratorType.FromVariableEnumerator;
    }

    /// <summary>
    /// Creates the ForEach From Variable Enumerator task.
    /// </summary>
    protected override IOrchestratorTask CreateForEachTask(
        string name,
        string refId,
        DtsxControlFlowExecutable containerAst,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables,
        IReadOnlyList<string> variableMappings,
        bool isDisabled,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        string packageName,
        SsisControlFlowDagProjectionContext context)
    {
        var sourceVariableName = ExtractSourceVariableName(containerAst);

        return new SsisForEachFromVarEnumeratorContainerTask(
            name, refId, containerAst,
            propertyExpressions, variables, variableMappings,
            sourceVariableName, packageName, isDisabled, eventHandlerTasks);
    }

    /// <summary>
    /// Extracts the source variable name from the FromVariableEnumerator AST.
    /// </summary>
    private string ExtractSourceVariableName(DtsxControlFlowExecutable pipelineElement)
    {
        // Unlike the file enumerator, a missing enumerator or variable yields an empty name
        // instead of throwing, so the task is still created.
        var forEachEnumerator = pipelineElement.ForEachEnumerator.FirstOrDefault();
        if (forEachEnumerator == null)
        {
            return string.Empty;
        }

        var objectData = forEachEnumerator.ObjectData;

        if (objectData.ForeachElement.HasValue &&
            objectData.ForeachElement.Value is DtsxFeeFve feeFveProperties)
        {
            // The null fallback keeps the task's source name non-null.
            return feeFveProperties.VariableName.Value.AsString() ?? string.Empty;
        }

        return string.Empty;
    }
}
