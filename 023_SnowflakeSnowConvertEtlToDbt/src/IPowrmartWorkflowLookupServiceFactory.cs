using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Context;

/// <summary>
/// Builds a per-context <see cref="IPowrmartWorkflowLookupService"/>.
/// </summary>
public interface IPowrmartWorkflowLookupServiceFactory
{
    /// <summary>
    /// Called once per projection context, so each lookup service resolves names against that
    /// context's own workflow tree.
    /// </summary>
    IPowrmartWorkflowLookupService Create(InfPcWorkflowDagProjectionContext context);
}
