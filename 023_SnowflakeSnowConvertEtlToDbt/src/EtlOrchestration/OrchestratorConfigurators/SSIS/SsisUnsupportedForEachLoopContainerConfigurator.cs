using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Fallback configurator for Foreach Loop containers whose enumerator is not supported.
/// </summary>
/// <remarks>
/// <para>
/// Priority is lowered so supported-enumerator containers are configured by the generic
/// configurator before this fallback path is considered.
/// </para>
/// </remarks>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisUnsupportedForEachLoopContainerConfigurator : SsisForEachLoopContainerConfiguratorBase
{
    /// <summary>
    /// MEF builds this fallback through this parameterless constructor.
    /// </summary>
    [ImportingConstructor]
    public SsisUnsupportedForEachLoopContainerConfigurator()
    {
    }

    /// <summary>
    /// Lowest priority lets every configurator that claims supported enumerators run first. Raising
    /// it would let this fallback take containers the generic path can convert.
    /// </summary>
    public override PriorityLevel Priority => PriorityLevel.Lowest;

    /// <summary>
    /// Claims only containers whose enumerator is not supported.
    /// </summary>
    public override bool ShouldConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // The enumerator type is detected the same way the base class does, so both configurators
        // agree on which containers are unsupported.
        var enumeratorType = DetectEnumeratorType(pipelineElement);
        // This is the exact negation of the supported check, so every Foreach container is claimed
        // by exactly one of the two paths.
        return !IsSupportedEnumerator(enumeratorType);
    }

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
        // ShouldConfigure claims only unrecognized-enumerator containers here.
        return new SsisForEachLoopContainerTask(
            name,
            refId,
            containerAst,
            propertyExpressions,
            variables,
            variableMappings,
            packageName,
            isDisabled,
            eventHandlerTasks);
    }
}
