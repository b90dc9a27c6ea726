using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

// Creates the workflow lookup service (IPowrmartWorkflowLookupService) from a workflow DAG projection context.
[Export(typeof(IPowrmartWorkflowLookupServiceFactory))]
public class PowrmartWorkflowLookupServiceFactory : IPowrmartWorkflowLookupServiceFactory
{
    /// <summary>
    /// Every call returns a new service; nothing is cached between contexts.
    /// </summary>
    public IPowrmartWorkflowLookupService Create(InfPcWorkflowDagProjectionContext context)
    {
        return new PowrmartWorkflowLookupService(context);
    }
}
