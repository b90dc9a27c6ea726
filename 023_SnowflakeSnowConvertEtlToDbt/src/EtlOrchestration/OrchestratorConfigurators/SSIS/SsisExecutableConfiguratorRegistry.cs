/*
 * Registry that MEF fills with every exported SSIS task configurator through the [ImportMany]
 * constructor argument; it hands them with a logger to the base registry. Its CreateAndConfigure
 * lets the base build the task, then stamps SSIS-specific data onto the result: the executable's
 * DTSID and any forced execution result. The overrides also supply the element's serialized XML as
 * original task code and build SSIS unsupported-task placeholders that carry the package name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Newtonsoft.Json;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// MEF-based configurator registry for SSIS control flow executables.
/// Uses MEF to discover and load all available SSIS task configurators.
/// </summary>
[Export(typeof(IOrchestratorTaskConfiguratorRegistry<SsisControlFlowDagProjectionContext>))]
public class SsisExecutableConfiguratorRegistry : OrchestratorTaskConfiguratorRegistry<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    [ImportingConstructor]
    public SsisExecutableConfiguratorRegistry(
        [ImportMany] IEnumerable<IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>> configurators,
        Microsoft.Extensions.Logging.ILogger logger) : base(configurators, logger)
    {
    }

    public override IOrchestratorTask CreateAndConfigure(Etl.AST.IEtlOrchestratorTask pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        var task = base.CreateAndConfigure(pipelineElement, context);
        // Results that are not SsisOrchestratorTask, and elements that are not
        // DtsxControlFlowExecutable, are returned untouched.
        if (task is not SsisOrchestratorTask ssisTask || pipelineElement is not DtsxControlFlowExecutable executable)
        {
            return task;
        }

        ssisTask.DtsId = executable.DTSID.Value?.Value.AsString();
        // The property keeps its existing value when ForceExecutionResult is absent or its text is
        // none of the three known codes.
        if (executable.ForceExecutionResult.HasValue &&
            ParseForcedExecutionResult(executable.ForceExecutionResult.Value.Value.AsString()) is { } forcedExecutionResult)
        {
            ssisTask.ForceExecutionResult = forcedExecutionResult;
        }

        return task;
    }

    /// <summary>
    /// Trims first, so " 2 " maps to Completion, "0" to Success and "1" to Failure. Any other text,
    /// including null, gives null.
    /// </summary>
    private static SsisForcedExecutionResult? ParseForcedExecutionResult(string? value)
    {
        return value?.Trim() switch
        {
            "0" => SsisForcedExecutionResult.Success,
            "1" => SsisForcedExecutionResult.Failure,
            "2" => SsisForcedExecutionResult.Completion,
            _ => null
        };
    }

    protected override string GetOriginalTaskCode(Etl.AST.IEtlOrchestratorTask pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // Elements that are not XML-serializable compounds give an empty original task code.
        if (pipelineElement is not Etl.AST.IEtlXmlSerializableCompound compound)
        {
            return string.Empty;
        }

        return EtlCompoundXmlSerializer.Serialize(compound);
    }

    protected override IUnsupportedOrchestratorTask CreatePlatformUnsupportedTask(
        Etl.AST.IEtlOrchestratorTask pipelineElement,
        SsisControlFlowDagProjectionContext context,
        string originalTaskCode)
    {
        return SsisUnsupportedTask.CreatePlatformUnsupportedTask(pipelineElement, originalTaskCode, context.PackageName);
    }
}
