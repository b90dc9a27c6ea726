/*
 * Projects ETL orchestrator tasks into orchestrator tasks for a generic projection context,
 * handing the creation and configuration of each node to a registry of task configurators.
 */
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    public abstract class EtlOrchestratorDagProjector<TProjectionContext>
        : DagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, TProjectionContext>
        where TProjectionContext : IDagProjectionContext
    {
        private readonly IOrchestratorTaskConfiguratorRegistry<TProjectionContext> configuratorRegistry;

        protected EtlOrchestratorDagProjector(ILogger logger, IOrchestratorTaskConfiguratorRegistry<TProjectionContext> configuratorRegistry)
            : base(logger)
        {
            this.configuratorRegistry = configuratorRegistry;
        }

        protected override IOrchestratorTask CreateNodeFromInput(IEtlOrchestratorTask inputNode, TProjectionContext context)
        {
            // A null result from the registry means no configurator produced a task for this
            // input. It becomes an exception naming the node, so projection stops instead of
            // skipping that node.
            var task = configuratorRegistry.CreateAndConfigure(inputNode, context);
            return task
                ?? throw new Exception($"Could not create task from input node: {inputNode.GetName()}");
        }
    }
}
