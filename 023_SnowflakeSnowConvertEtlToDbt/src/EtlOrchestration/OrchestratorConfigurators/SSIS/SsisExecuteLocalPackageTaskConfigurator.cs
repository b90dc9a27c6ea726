/*
 * Variant of the execute-package configurator for packages referenced within the same project; it
 * produces SsisExecuteLocalOrchestratorTask. It reports the same TaskType as the external
 * configurator but also overrides Priority with PriorityLevel.Second. Its ShouldConfigure returns
 * true only for executables whose project-reference flag is set.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Configurator for SSIS execute package tasks that execute packages from the same project (local packages).
/// Creates SsisExecuteLocalOrchestratorTask instances with recursive pipeline execution capabilities.
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisExecuteLocalPackageTaskConfigurator : SsisExecutePackageTaskConfiguratorBase
{
    public override string TaskType => "Microsoft.ExecutePackageTask";
    public override PriorityLevel Priority => PriorityLevel.Second;

    /// <summary>
    /// Inspects only the first ObjectData entry. Empty ObjectData, or a first entry of another
    /// type, gives false.
    /// </summary>
    public override bool ShouldConfigure(DtsxControlFlowExecutable pipelineElement, SsisControlFlowDagProjectionContext context)
    {
        // Check if the task is configured for project references (local packages)
        if (!pipelineElement.ObjectData.IsEmpty)
        {
            var objectData = pipelineElement.ObjectData.First;
            if (objectData is DtsxExecutePackageTaskObjectData executePackageTaskObjectData)
            {
                return IsLocalReference(executePackageTaskObjectData);
            }
        }

        return false;
    }

    protected override string ResolvePackageName(
        DtsxExecutePackageTaskObjectData executePackageTaskObjectData,
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // Uses the stored name minus its .dtsx suffix, without the identifier formatting the
        // external configurator applies.
        return SsisNameUtilities.RemoveDtsxSuffix(executePackageTaskObjectData.PackageName.Value?.Value.AsString());
    }

    protected override IOrchestratorTask CreateOrchestratorTask(
        string taskName,
        string refId,
        string referencedPackageName,
        Dictionary<string, string> parameterAssignments,
        Dictionary<string, string> propertyExpressions,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks,
        string callerPackageName,
        bool isDisabled)
    {
        return new SsisExecuteLocalOrchestratorTask(
            taskName,
            refId,
            referencedPackageName,
            parameterAssignments,
            callerPackageName,
            eventHandlerTasks,
            propertyExpressions,
            IndexIds: ReadOnlyDictionary<string, string>.Empty)
        { IsDisabled = isDisabled };
    }

    /// <summary>
    /// True only when UseProjectReference reads "true" in any letter case. A missing value makes
    /// the chain null, and null == true is false.
    /// </summary>
    private static bool IsLocalReference(DtsxExecutePackageTaskObjectData executePackageTaskObjectData)
    {
        return executePackageTaskObjectData.UseProjectReference.Value?.Value.AsString()?
                   .Equals("true", System.StringComparison.OrdinalIgnoreCase) == true;
    }
}
