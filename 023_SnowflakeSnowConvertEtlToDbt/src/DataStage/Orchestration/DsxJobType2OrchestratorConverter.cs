/*
 * Exposes the DataStage sequence-job orchestrator converter through MEF. It adds no behavior of
 * its own: the base class receives the logger, every mapper exported under the DataStageToDbt
 * contract name, and the task converter.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

[Export(typeof(IEtlOrchestratorConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext>))]
public class DsxJobType2OrchestratorConverter : EtlOrchestratorConverter<
  DsxOrchestrationJobWrapper,
  DsxOrchestrationConversionContext>
{
  /// <summary>
  /// MEF calls this constructor, and ImportMany collects all mappers exported under that contract
  /// name.
  /// </summary>
  [ImportingConstructor]
  public DsxJobType2OrchestratorConverter(
    ILogger logger,
    [ImportMany("DataStageToDbt")] IEnumerable<IEtlOrchestratorMapper> orchestratorMappers,
    IEtlOrchestratorTasksConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext> orchestratorTasksConverter) :
    base(logger, orchestratorMappers, orchestratorTasksConverter)
  {
  }
}
