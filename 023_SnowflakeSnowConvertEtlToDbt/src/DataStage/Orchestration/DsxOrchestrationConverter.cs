/*
 * Plugs DataStage sequence jobs into the generic orchestration converter, which does the
 * conversion through the injected orchestrator converter. This class tags orchestrators with the
 * SequenceJob category. For each job it builds an assessment builder from the job's resolved
 * category and the project id of the decorated source.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

[Export(typeof(IEtlOrchestrationConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext>))]
public class DsxOrchestrationConverter :
  EtlOrchestrationConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext>
{
  [ImportingConstructor]
  public DsxOrchestrationConverter(
    ILogger logger,
    IEtlOrchestratorConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext> orchestratorConverter)
    :
    base(logger, orchestratorConverter)
  {
  }

  protected override string Category => "SequenceJob";

  protected override IEtlAssessmentBuilderForPipelineContainer CreateAssessmentBuilderForOrchestrator(
    DsxOrchestrationJobWrapper orchestrator,
    DsxOrchestrationConversionContext context)
  {
    var category = DsxCategoryResolver.Resolve(orchestrator.Job);
    // Both casts require the context to hold a DsxSource and a DsxEtlAssesmentBuilderForFile; any
    // other type throws InvalidCastException here.
    var projectId = DsxProjectIdResolver.Resolve((DsxSource)context.DecoratedSource);
    var builder = (DsxEtlAssesmentBuilderForFile)context.AssessmentInfoBuilder;
    return builder.CreateBuilderForDataStageJob(category, orchestrator.Job, projectId);
  }
}
