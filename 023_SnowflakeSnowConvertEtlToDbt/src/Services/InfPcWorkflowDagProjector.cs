/*
 * Exports the shared orchestrator DAG projector for InfPc workflow projection contexts. Every
 * behaviour comes from the base class, which receives the injected logger and task configurator
 * registry.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, InfPcWorkflowDagProjectionContext>))]
public class InfPcWorkflowDagProjector : EtlOrchestratorDagProjector<InfPcWorkflowDagProjectionContext>
{
    [ImportingConstructor]
    public InfPcWorkflowDagProjector(
        ILogger logger,
        IOrchestratorTaskConfiguratorRegistry<InfPcWorkflowDagProjectionContext> taskConfiguratorRegistry
        ) : base(logger, taskConfiguratorRegistry)
    {
    }
}
