/*
 * Closes the generic orchestrator DAG projector over the SSIS control-flow projection context and
 * exports it through MEF under that projector contract. All projection behavior comes from the
 * base class, which receives the logger and configurator registry unchanged.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// SSIS-specific DAG projector for control-flow tasks.
/// </summary>
[Export(typeof(IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask,
    SsisControlFlowDagProjectionContext>))]
public class SsisControlFlowDagProjector
    : EtlOrchestratorDagProjector<SsisControlFlowDagProjectionContext>
{
    [ImportingConstructor]
    public SsisControlFlowDagProjector(
        ILogger logger,
        IOrchestratorTaskConfiguratorRegistry<SsisControlFlowDagProjectionContext> configuratorRegistry)
        : base(logger, configuratorRegistry)
    {
    }
}
