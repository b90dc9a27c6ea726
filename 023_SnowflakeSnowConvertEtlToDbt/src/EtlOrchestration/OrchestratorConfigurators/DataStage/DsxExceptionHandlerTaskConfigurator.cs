/*
 * Converts a DataStage exception handler stage into a task that groups the tasks built for the
 * stages on its route. ShouldConfigure accepts the element only when DsxExceptionHandlerRoute.Find
 * returns a route for it in the orchestrator, and CreateAndConfigure looks the route up again.
 * Each stage on the route is converted through the lazily resolved registry, so route stages use
 * the same configurator dispatch as any other element.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.DataStage;

[Export(
    typeof(
        IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
    )
)]
[method: ImportingConstructor]
public class DsxExceptionHandlerTaskConfigurator(
    Lazy<IOrchestratorTaskConfiguratorRegistry<DsxJobType2DagProjectionContext>> configuratorRegistry
) : IOrchestratorTaskConfigurator<DsRecordEtlTaskWrapper, DsxJobType2DagProjectionContext>
{
    public string TaskType => "CExceptionHandler";

    public bool ShouldConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        return DsxExceptionHandlerRoute.Find(context.Orchestrator, pipelineElement.GetName())
            != null;
    }

    public IOrchestratorTask CreateAndConfigure(
        DsRecordEtlTaskWrapper pipelineElement,
        DsxJobType2DagProjectionContext context
    )
    {
        var route = DsxExceptionHandlerRoute.Find(context.Orchestrator, pipelineElement.GetName());
        if (route == null)
        {
            // With no route, the registry converts the element itself.
            return configuratorRegistry.Value.CreateAndConfigure(pipelineElement, context);
        }
        // Route stages are converted in route order and passed with the handled stage ids to the
        // resulting task.
        var stages = route
            .Stages.Select(stage => configuratorRegistry.Value.CreateAndConfigure(stage, context))
            .ToList();

        return new DsxExceptionHandlerTask(
            pipelineElement.GetName(),
            context.Orchestrator.GetName(),
            route.HandledStageIds,
            stages
        );
    }
}
