/*
 * Specializes the generic task converter for DataStage sequence jobs in two ways. Before traversal
 * details are built, it takes every task reached from an exception handler's route out of the
 * pipeline, along with each edge touching such a task. It also supplies the projection context
 * used when projecting tasks.
 */
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

[Export(typeof(IEtlOrchestratorTasksConverter<DsxOrchestrationJobWrapper, DsxOrchestrationConversionContext>))]
public class DsxOrchestratorTaskConverter : EtlOrchestratorTasksConverter<DsxOrchestrationJobWrapper,
DsxOrchestrationConversionContext, DsxJobType2DagProjectionContext>
{
  [ImportingConstructor]
  public DsxOrchestratorTaskConverter(
    IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask> dagBuilder,
    IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, DsxJobType2DagProjectionContext> dagProjectorService,
    [Import("DsxToDbt")] IOrchestratorTaskTranslatorRegistry translatorRegistry,
    IEtlOrchestratorVariablesConverter<DsxOrchestrationConversionContext> variablesConverter) :
    base(dagBuilder, dagProjectorService, translatorRegistry, variablesConverter)
  {
  }

  protected override OrchestratorTraversalDetailsProvider CreateTraversalDetails(
    IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder,
    DagPipeline<IOrchestratorTask> dagPipeline,
    DsxOrchestrationJobWrapper orchestrator,
    DsxOrchestrationConversionContext context)
  {
    // Gathers the names of all route tasks of every exception handler. Removal is decided by name,
    // so any node sharing such a name is dropped.
    HashSet<string> routeTaskNames = dagPipeline.Nodes
      .Select(node => node.Element)
      .OfType<DsxExceptionHandlerTask>()
      .SelectMany(handler => handler.RouteTasks)
      .Select(routeTask => routeTask.Name)
      .ToHashSet();

    // Builds a new pipeline instead of changing the input. An edge survives only when neither end
    // is a route task, so no edge is left dangling. For example, with nodes A, H, R and edges A→H
    // and H→R, where R is a route of H, only A, H and A→H remain.
    DagPipeline<IOrchestratorTask> filteredPipeline = new()
    {
      Nodes = dagPipeline.Nodes.Where(node => !routeTaskNames.Contains(node.Element.Name)).ToList(),
      Edges = dagPipeline.Edges.Where(edge =>
        !routeTaskNames.Contains(edge.From.Element.Name) &&
        !routeTaskNames.Contains(edge.To.Element.Name)).ToList(),
    };

    return base.CreateTraversalDetails(orchestratorAssessmentBuilder, filteredPipeline, orchestrator, context);
  }

  protected override DsxJobType2DagProjectionContext CreateProjectionContext(
    DsxOrchestrationJobWrapper orchestrator,
    DsxOrchestrationConversionContext context)
  {
    // Uses the context's FileName rather than its input path.
    return new DsxJobType2DagProjectionContext
    {
      InputFileName = context.FileName,
      Orchestrator = orchestrator
    };
  }
}
