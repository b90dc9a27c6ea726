/*
 * Registers an inventory entry for each worklet, following the workflow collector but without
 * scheduler handling. BeforeChildren pushes the worklet name and the Worklet category and
 * AfterChildren pops them, so nested entries are qualified by the worklet name; the pushes and
 * pops must stay paired.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.InfPc.AST;
using static Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory.InfPcRuleConstants;
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

/// <summary>
/// Collects information about Worklets.
/// </summary>
[Export("InfPcInventory", typeof(IExtensibleAstDelegate))]
public class InfPcWorkletCollector : InfPcBaseWorkflowCollector<InfPcWorklet, InfPcInventoryCollectorContext>
{
    private const string WorkletCategory = "Worklet";
    
    public override int Priority { get; } = 100;
    
    protected override void BeforeChildren(
        InfPcWorklet node,
        InfPcInventoryCollectorContext ctx)
    {
        ctx.PushNamePart(node.Name.Value.AsString());
        ctx.PushCategory(WorkletCategory);
    }
    
    protected override void AfterChildren(
        InfPcWorklet node,
        InfPcInventoryCollectorContext ctx)
    {
        ctx.PopNamePart();
        ctx.PopCategory();
    }
    
    protected override void Visit(InfPcWorklet node, InfPcInventoryCollectorContext ctx)
    {
        // A worklet is flagged invalid only when IsValid is present and exactly NO. Task
        // instances, variables and events are summarised by the inherited
        // CollectWorkflowProperties.
        var additionalInformation = CollectWorkflowProperties(
            node.IsValid.HasValue && node.IsValid.Value.Value.AsString() == "NO",
            node.TaskInstances,
            node.WorkflowVariables,
            node.WorkflowEvents
        );
        
        ctx.BuilderForFile.RegisterReplatformEntry(
            ctx.GetCategory(),
            ctx.FormatFullName(node.Name.Value.AsString()),
            WorkletCategory,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
            [],
            DeclarationEntryType,
            additionalInformation
        );
    }
}
