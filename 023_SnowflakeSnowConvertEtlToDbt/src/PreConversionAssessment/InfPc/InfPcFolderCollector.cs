/*
 * Walks Informatica folders during pre-conversion assessment, setting per-folder state on the
 * shared context before the folder's children are visited and clearing it afterwards.
 * BeforeChildren marks the folder as workflow-primary when it holds exactly one workflow and no
 * mappings. In that case it also stores the workflow's name and the folder's DDL-formatted name;
 * otherwise both stay null. AfterChildren records into the code-unit inventory each distinct
 * mapping that the first workflow's sessions run. It then resets the context even if recording
 * throws, so the folder state is visible only while the folder's children are visited.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

/// <summary>
/// Exported under the "EtlPreConversionAssessment" contract as an extensible AST delegate, so MEF
/// composition picks it up with the other assessment delegates.
/// </summary>
[Export("EtlPreConversionAssessment",
    typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class InfPcFolderCollector
    : EtlPreConversionAssessmentDelegate<InfPcFolder, InfPcPreConversionAssessmentContext>
{
    private readonly IInfPcCodeUnitInventory inventory;
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public InfPcFolderCollector(
        IInfPcCodeUnitInventory inventory, IMigrationDataService migrationDataService)
    {
        this.inventory = inventory;
        this.migrationDataService = migrationDataService;
    }

    protected override void BeforeChildren(
        InfPcFolder node, InfPcPreConversionAssessmentContext ctx)
    {
        ctx.CurrentFolder = node;

        // Arrangement evidence: exactly one Workflow, zero Mappings.
        // Collection itself stays unconditional.
        var isWorkflowPrimary = node.Workflows.Count == 1 && node.Mappings.Count == 0;
        ctx.IsWorkflowPrimary = isWorkflowPrimary;
        // Example: one workflow named W and no mappings gives IsWorkflowPrimary true and
        // WorkflowPrimaryName W. Two workflows, or one workflow plus one mapping, leave the flag
        // false and both names null.
        ctx.WorkflowPrimaryName = isWorkflowPrimary
            ? node.Workflows.FirstOrDefault()?.Name.Value?.AsString()
            : null;
        // Primary folder's normalized name (null keeps the original naming).
        ctx.NormalizedFolderName = isWorkflowPrimary
            ? InfPcNameUtilities.GetFormattedFullNameForDdl(
                node.Name.Value?.AsString() ?? string.Empty)
            : null;
        // Worklet depth restarts at zero for every folder.
        ctx.WorkletDepth = 0;
    }

    protected override void AfterChildren(
        InfPcFolder node, InfPcPreConversionAssessmentContext ctx)
    {
        // The finally block clears the folder state even when recording throws, so the next folder
        // never inherits this folder's values.
        try
        {
            RecordMappingRefsFromSessions(node, ctx);
        }
        finally
        {
            ctx.CurrentFolder = null;
            ctx.IsWorkflowPrimary = false;
            ctx.WorkflowPrimaryName = null;
            ctx.NormalizedFolderName = null;
            ctx.WorkletDepth = 0; // defensive reset on scope exit
        }
    }

    /// <summary>
    /// Returns without recording anything when the folder name is blank, the folder has no
    /// workflow, or the first workflow's name is blank.
    /// </summary>
    private void RecordMappingRefsFromSessions(
        InfPcFolder node, InfPcPreConversionAssessmentContext ctx)
    {
        var folderName = node.Name.Value?.AsString();
        if (string.IsNullOrWhiteSpace(folderName))
        {
            return;
        }

        // The script path is stored relative to EtlInputPath, falling back to InputPath when
        // EtlInputPath is null.
        var relativeScriptFile = Path.GetRelativePath(
            migrationDataService.EtlInputPath ?? migrationDataService.InputPath, ctx.ParentFilePath);
        // Only the first workflow is examined; mappings run by any other workflow in the folder
        // are not recorded here.
        var workflow = node.Workflows.FirstOrDefault();
        if (workflow is null)
        {
            return;
        }

        var workflowName = workflow.Name.Value?.AsString();
        if (string.IsNullOrWhiteSpace(workflowName))
        {
            return;
        }

        // Folder sessions are deduped by trimmed name (first wins). Session
        // task instances of the workflow that are not already among its
        // linked sessions are resolved against them and appended.
        var sessionByName = node.Sessions
            .Where(s => !string.IsNullOrWhiteSpace(s.Name.Value?.AsString()))
            .GroupBy(s => s.Name.Value.AsString().Trim(), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        var linked = new HashSet<string>(
            workflow.Sessions.Select(s => s.Name.Value?.AsString()?.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)),
            StringComparer.OrdinalIgnoreCase);
        IEnumerable<InfPcSession> sessions = workflow.Sessions;
        // Example: the workflow links session A and has Session task instances A and B. A is
        // skipped because it is already linked. B is appended only if the folder has a session
        // named B. Names are trimmed and compared ignoring case.
        foreach (var instance in workflow.TaskInstances)
        {
            if (string.Equals(instance.TaskType?.Value?.AsString()?.Trim(), "Session", StringComparison.OrdinalIgnoreCase))
            {
                var taskName = instance.TaskName?.Value?.AsString()?.Trim();
                if (!string.IsNullOrWhiteSpace(taskName) && !linked.Contains(taskName) &&
                    sessionByName.TryGetValue(taskName, out var taskSession))
                {
                    sessions = sessions.Append(taskSession);
                }
            }
        }

        // Two sessions running "M" and " m " yield a single mapping reference.
        foreach (var mappingName in sessions
            .Select(s => s.MappingName?.Value?.AsString()?.Trim())
            .Where(m => !string.IsNullOrWhiteSpace(m))
            .Distinct(StringComparer.OrdinalIgnoreCase))
        {
            var (sourceFilename, resolvedMappingName) =
                InfPcShortcutResolver.ResolveMappingOrigin(node, mappingName);
            // A mapping is recorded only when shortcut resolution returns both a source filename
            // and a mapping name. The two are joined with a dot, so source "f" and mapping "M"
            // give "f.M".
            if (!string.IsNullOrWhiteSpace(sourceFilename)
                && !string.IsNullOrWhiteSpace(resolvedMappingName))
            {
                inventory.AddWorkflowMappingRef(
                    folderName,
                    workflowName,
                    relativeScriptFile,
                    sourceFilename + "." + resolvedMappingName);
            }
        }
    }
}
