namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

/// <summary>
/// Result of launching an out-of-band [terraform-revisit] revalidation workflow via
/// ISnowflakeDbtService.LaunchRevalidationWorkflowAsync (PATHING §4.3, §4.4). The launched
/// workflow carries parentWorkflowId == EffectiveParentWorkflowId, so it inherits the original
/// deployment's user vars by the in-place env merge. AnchorWorkflowId keeps multi-orchestration flows
/// tree-scoped: repeated create/destroy passes against the same anchor run one at a time.
/// Affinity is the deployment's mode-check / orchestrator affinity (SCAI_ORCHESTRATION_AFFINITY),
/// carried so the CLI can republish pathing.orchestration_affinity in the same pass.
/// </summary>
/// <param name="AnchorWorkflowId">The tree anchor — the parent passed in, unwalked.</param>
/// <param name="EffectiveParentWorkflowId">What the revalidation workflow is parented to (may be a chain hop).</param> 
/// <param name="RevalidationWorkflowId">The launched revalidation workflow's own id.</param>
/// <param name="RevalidationWorkflowName">Display/debug name (the scratch model tag).</param>
public sealed record RevalidationWorkflowResult(long AnchorWorkflowId,long EffectiveParentWorkflowId,
    long RevalidationWorkflowId,string RevalidationWorkflowName,string? Affinity);
