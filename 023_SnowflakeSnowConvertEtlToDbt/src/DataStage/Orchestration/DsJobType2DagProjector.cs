/*
 * Registers with MEF, under the IDagProjectorService contract for IEtlOrchestratorTask to
 * IOrchestratorTask with DsxJobType2DagProjectionContext, a projector whose behaviour all comes
 * from the EtlOrchestratorDagProjector base; its importing constructor only passes the logger and
 * configurator registry on.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

using System.ComponentModel.Composition;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(EtlToDbt.Services.Interfaces.IDagProjectorService<
    IEtlOrchestratorTask,
    IOrchestratorTask,
    DsxJobType2DagProjectionContext
>))]
public class DsJobType2DagProjector : EtlOrchestratorDagProjector<DsxJobType2DagProjectionContext>
{
    [ImportingConstructor]
    public DsJobType2DagProjector(
        Microsoft.Extensions.Logging.ILogger logger,
        IOrchestratorTaskConfiguratorRegistry<DsxJobType2DagProjectionContext> configuratorRegistry
    )
        : base(logger, configuratorRegistry) { }
}
