using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Registers each <c>TASK_INSTANCE</c> of the primary workflow in the inventory.
/// Two TASK_INSTANCE shapes are handled:
/// <list type="bullet">
///   <item><description>
///   Tasks visited while inside a <see cref="InfPcWorkflow"/> and outside any worklet are recorded as
///   top-level tasks; worklet tasks are recorded under their folder-qualified name.
///   </description></item>
///   <item><description>
///   WORKLET task instances nested inside a worklet are recorded under their folder-qualified name.
///   </description></item>
/// </list>
/// Other tasks nested inside a worklet are ignored.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class InfPcWorkflowTaskCollector : EtlPreConversionAssessmentDelegate<
    InfPcTaskInstance, InfPcPreConversionAssessmentContext>
{
    private readonly IInfPcCodeUnitInventory _inventory;
    private readonly IMigrationDataService _migrationDataService;

    [ImportingConstructor]
    public InfPcWorkflowTaskCollector(
        IInfPcCodeUnitInventory inventory,
        IMigrationDataService migrationDataService)
    {
        _inventory = inventory;
        _migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Only runs while the primary workflow is being walked. Tasks are registered under the primary
    /// workflow name, not the name of the enclosing workflow node.
    /// </summary>
    protected override void Visit(InfPcTaskInstance node, InfPcPreConversionAssessmentContext ctx)
    {
        if (!ctx.IsWorkflowPrimary || ctx.CurrentFolder is null)
        {
            return;
        }

        var folderName = ctx.CurrentFolder.Name.Value?.AsString();
        var workflowName = ctx.WorkflowPrimaryName;
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(workflowName))
        {
            return;
        }

        var taskType = node.TaskType?.Value?.AsString();
        var isWorklet = string.Equals(taskType, "WORKLET", StringComparison.OrdinalIgnoreCase);

        // Direct child of a Workflow (no enclosing worklet yet) — register at the top level.
        string? taskName;
        // WorkletDepth of 0 inside a workflow marks a top-level task. Worklets there get a
        // folder-qualified name, while other tasks keep their plain instance name.
        if (ctx.CurrentWorkflow is not null && ctx.WorkletDepth == 0)
        {
            taskName = isWorklet
                ? QualifyWorkletName(ctx.NormalizedFolderName, node)
                : node.Name.Value?.AsString();
        }
        // Worklet nested inside a worklet — register under its qualified name. Non-WORKLET tasks
        // inside a worklet body are skipped.
        else if (ctx.WorkletDepth > 0 && isWorklet)
        {
            taskName = QualifyWorkletName(ctx.NormalizedFolderName, node);
        }
        else
        {
            return;
        }

        // A blank name, or a worklet with no TaskName, produces no entry.
        if (string.IsNullOrWhiteSpace(taskName))
        {
            return;
        }

        var relativePath = Path.GetRelativePath(
            _migrationDataService.EtlInputPath ?? _migrationDataService.InputPath,
            ctx.ParentFilePath);

        _inventory.AddTask(folderName, workflowName, taskName, taskType, relativePath);
    }

    /// <summary>
    /// Produces "normalizedFolder.formattedTaskName". TaskName is used rather than the instance
    /// Name. Returns null when TaskName is blank.
    /// </summary>
    private static string? QualifyWorkletName(string normalizedFolderName, InfPcTaskInstance node)
    {
        var rawName = node.TaskName?.Value?.AsString();
        if (string.IsNullOrWhiteSpace(rawName))
        {
            return null;
        }

        return $"{normalizedFolderName}.{InfPcNameUtilities.GetFormattedFullNameForDdl(rawName)}";
    }
}
