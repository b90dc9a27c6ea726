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
/// Registers every <see cref="InfPcWorkflow"/> node encountered during the walk in the inventory, with the
/// folder it lives in and the path of the source file. The registration is keyed by
/// <c>(folder.Name, workflow.Name)</c>.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public class InfPcWorkflowCollector : EtlPreConversionAssessmentDelegate<
    InfPcWorkflow, InfPcPreConversionAssessmentContext>
{
    private readonly IInfPcCodeUnitInventory _inventory;
    private readonly IMigrationDataService _migrationDataService;

    [ImportingConstructor]
    public InfPcWorkflowCollector(
        IInfPcCodeUnitInventory inventory,
        IMigrationDataService migrationDataService)
    {
        _inventory = inventory;
        _migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Sets the current workflow before any early return, so task visitors see it even when
    /// registration is skipped.
    /// </summary>
    protected override void BeforeChildren(InfPcWorkflow node, InfPcPreConversionAssessmentContext ctx)
    {
        // Track the active workflow while we're inside it so the INFPC_TASK_INSTANCE collector can pick
        // up the children.
        ctx.CurrentWorkflow = node;

        if (ctx.CurrentFolder is null)
        {
            return;
        }

        var folderName = ctx.CurrentFolder.Name.Value?.AsString();
        var workflowName = node.Name.Value?.AsString();
        // Workflows with a blank folder or workflow name are not registered, but the current
        // workflow stays set for child visitors.
        if (string.IsNullOrWhiteSpace(folderName) || string.IsNullOrWhiteSpace(workflowName))
        {
            return;
        }

        var relativePath = Path.GetRelativePath(
            _migrationDataService.EtlInputPath ?? _migrationDataService.InputPath,
            ctx.ParentFilePath);

        _inventory.RegisterWorkflow(folderName, workflowName, relativePath);
    }

    /// <summary>
    /// Clears the current workflow so later tasks are not treated as direct children of this
    /// workflow.
    /// </summary>
    protected override void AfterChildren(InfPcWorkflow node, InfPcPreConversionAssessmentContext ctx)
    {
        ctx.CurrentWorkflow = null;
    }
}
