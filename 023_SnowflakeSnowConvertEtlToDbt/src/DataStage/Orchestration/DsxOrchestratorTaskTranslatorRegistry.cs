/*
 * Exposes, under the DsxToDbt contract name, the translator registry that the task converter
 * imports. It gathers every translator exported under that name and uses the create-task emitter
 * exported as DataStageToDbt. It reports unsupported tasks with the DsxNotSupported issue and
 * creates a DataStage translation context for each orchestrator.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

[Export("DsxToDbt", typeof(IOrchestratorTaskTranslatorRegistry))]
public class DsxOrchestratorTaskTranslatorRegistry : OrchestratorTaskTranslatorRegistry
{
  [ImportingConstructor]
  public DsxOrchestratorTaskTranslatorRegistry(
    [ImportMany("DsxToDbt")] IEnumerable<IOrchestratorTaskTranslator> translators,
    ILogger logger,
    IEwiFormatter ewiFormatter,
    [Import("DataStageToDbt")] ISfCreateTaskEmitter createTaskEmitter,
    ISfCreateProcedureEmitter createProcedureEmitter) :
    base(translators, logger, ewiFormatter, createTaskEmitter, createProcedureEmitter)
  {
  }

  protected override IssueName NotSupportedIssueName => IssueName.DsxNotSupported;

  protected override IOrchestratorTaskTranslationContext CreateContext(IOrchestrationConversionContext context,
    OrchestratorTraversalDetailsProvider orchestratorTraversalDetailsProvider)
  {
    // Starts each context with an empty additional-procedure list and passes the input file path
    // as its file name. The DAG, assessment builder and DDL name come from the traversal details.
    return new DsxOrchestratorTaskTranslationContext(context.InputFilePath,
                                                     orchestratorTraversalDetailsProvider.OrchestratorAssessmentBuilder,
                                                     new List<Zenletia.Common.AST.ICompound>(),
                                                     orchestratorTraversalDetailsProvider.OrchestratorDagPipeline,
                                                     orchestratorTraversalDetailsProvider.OrchestratorDdlName,
                                                     context);
  }
}
