/*
 * Registers an inventory entry for each PowerCenter workflow and, when the workflow carries a
 * scheduler, a second entry for that scheduler. BeforeChildren pushes the workflow name and the
 * Workflow category onto the context and AfterChildren pops both, so entries registered for nested
 * nodes are qualified by this workflow; the pushes and pops must stay paired. Visit summarises
 * validity, task instances, variables and events through the inherited CollectWorkflowProperties.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.InfPc.AST;

using static Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory.InfPcRuleConstants;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

/// <summary>
/// Collects workflow information.
/// </summary>
[Export("InfPcInventory", typeof(IExtensibleAstDelegate))]
public class InfPcWorkflowCollector : InfPcBaseWorkflowCollector<InfPcWorkflow, InfPcInventoryCollectorContext>
{
    private const string WorkflowCategoryName = "Workflow";
    
    public override int Priority { get; } = 100;
    
    protected override void BeforeChildren(
        InfPcWorkflow node,
        InfPcInventoryCollectorContext ctx)
    {
        ctx.PushNamePart(node.Name.Value.AsString());
        ctx.PushCategory(WorkflowCategoryName);
    }
    
    protected override void Visit(InfPcWorkflow node, InfPcInventoryCollectorContext ctx)
    {
        // Invalid is true only when IsValid is present and exactly NO; a missing flag counts as
        // valid.
        var additionalInformation = CollectWorkflowProperties(
            node.IsValid.HasValue && node.IsValid.Value.Value.AsString() == "NO",
            node.TaskInstances,
            node.WorkflowVariables,
            node.WorkflowEvents
            );
        
        ctx.BuilderForFile.RegisterReplatformEntry(
            ctx.GetCategory(),
            ctx.FormatFullName(node.Name.Value.AsString()),
            WorkflowCategoryName,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
            [],
            DeclarationEntryType,
            additionalInformation);
        
        // Scheduler information needs to be collected in each Workflow definition as it is embedded
        // in the Workflow metadata in INFA .XML files.
        if (node.Scheduler.HasValue)
        {
            var scheduler = node.Scheduler.Value;

            // Type of scheduler
            string? schedulerType = scheduler.ScheduleInfo.ScheduleType.Value?.Value.AsString()
                ?? scheduler.ScheduleInfo.ScheduleOptions.Value?.ScheduleType.Value.AsString();
            // The type comes from ScheduleInfo or, failing that, from ScheduleOptions. The
            // additional info is a small JSON object such as { "type": "X"} when a type is found,
            // and an empty string otherwise.
            var type = schedulerType is null ? string.Empty : "{ \"type\": \"" + schedulerType + "\"}";
            
            // Filed under the literal Workflow category rather than the context's current one,
            // with a name of the form workflow.scheduler (e.g. WF_LOAD.SCH_DAILY) and type
            // Scheduler.
            ctx.BuilderForFile.RegisterReplatformEntry(
                WorkflowCategoryName,
                ctx.FormatFullName(node.Name.Value.AsString() + "." + scheduler.Name.Value.AsString()),
                "Scheduler",
                Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
                [],
                DeclarationEntryType,
                type);
        }
    }
    
    protected override void AfterChildren(
        InfPcWorkflow node,
        InfPcInventoryCollectorContext ctx)
    {
        ctx.PopNamePart();
        ctx.PopCategory();
    }
}
