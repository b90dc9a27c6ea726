/*
 * Extends the orchestrator DAG builder for InfPc workflows and is exported under the name
 * InfPcToDbtAndSnowflakeScripting. Each InfPcTaskInstance node is stamped with TreatInputLinkAsAnd
 * set to YES or NO. Each InfPcWorkflowLink edge with a non-empty condition carries that condition,
 * trimmed, under LinkCondition. Other task and link types keep the base shape.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.InfPc.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.Dag;

[Export("InfPcToDbtAndSnowflakeScripting", typeof(IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask>))]
public class InfPcOrchestratorDagBuilder : EtlOrchestratorDagBuilder
{
    public const string LinkConditionMetadataKey = "LinkCondition";

    /// <summary>
    /// Metadata key carrying whether an InfPc task reads its input link in <c>AND</c> mode
    /// (Informatica default — <c>"YES"</c>) or <c>OR</c> mode (<c>"NO"</c>).
    /// </summary>
    public const string TreatInputLinkAsAndMetadataKey = "TreatInputLinkAsAnd";

    [ImportingConstructor]
    public InfPcOrchestratorDagBuilder(ILogger logger) : base(logger)
    {
    }

    protected override void StampNodeMetadata(DagNode<IEtlOrchestratorTask> node, IEtlOrchestratorTask orchestratorTask)
    {
        if (orchestratorTask is not InfPcTaskInstance taskInstance)
        {
            return;
        }

        // A missing attribute or a null value counts as YES. Only a value equal to NO, ignoring
        // case, gives NO; for example "no" gives NO and "maybe" gives YES.
        var value = ReadsTreatInputLinkAsAnd(taskInstance) ? "YES" : "NO";
        node.AddMetadata(TreatInputLinkAsAndMetadataKey, value);
    }

    protected override DagEdge<IEtlOrchestratorTask> CreateDagEdge(
        DagNode<IEtlOrchestratorTask> fromNode,
        DagNode<IEtlOrchestratorTask> toNode,
        IEtlOrchestratorTaskLink link)
    {
        var dagEdge = base.CreateDagEdge(fromNode, toNode, link);

        if (link is not InfPcWorkflowLink workflowLink
            || !workflowLink.Condition.HasValue)
        {
            return dagEdge;
        }

        // Null parts along the chain collapse to null. Whitespace-only conditions trim to empty
        // and are skipped below, so an edge never carries a blank LinkCondition.
        var condition = workflowLink.Condition.Value?.Value?.AsString()?.Trim();
        if (string.IsNullOrEmpty(condition))
        {
            return dagEdge;
        }

        dagEdge.AddMetadata(LinkConditionMetadataKey, condition);
        return dagEdge;
    }

    private static bool ReadsTreatInputLinkAsAnd(InfPcTaskInstance taskInstance)
    {
        if (!taskInstance.TreatInputLinkAsAnd.HasValue)
        {
            return true;
        }

        return !string.Equals(
            taskInstance.TreatInputLinkAsAnd.Value?.Value?.AsString(),
            "NO",
            StringComparison.OrdinalIgnoreCase);
    }
}
