using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Converter for SSIS embedded orchestration tasks.
/// Handles the conversion of orchestrator containers into Snowflake SQL statements.
/// Use this class when converting SSIS packages that contain embedded orchestration logic
/// (e.g., Foreach Loop containers, control flow tasks).
/// </summary>
/// <remarks>
/// Common scenarios:
/// 1. Converting SSIS orchestrator containers to Snowflake procedures
/// 2. Translating control flow logic to SQL equivalents
/// 3. Managing task hierarchies and dependencies in the DAG
/// </remarks>
[Export("SsisToDbt", typeof(IEmbeddedOrchestrationTasksConverter))]
public class SsisEmbeddedOrchestrationTasksConverter : IEmbeddedOrchestrationTasksConverter
{
    private readonly IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask> dagBuilder;
    private readonly IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, SsisControlFlowDagProjectionContext> dagProjectorService;
    private readonly Lazy<IOrchestratorTaskTranslatorRegistry> translatorRegistry;

    /// <summary>
    /// Constructor using MEF dependency injection.
    /// The "SsisToDbt" attribute ensures we get the SSIS-specific implementation of each service.
    /// </summary>
    /// <remarks>
    /// Common scenarios:
    /// 1. Used by MEF during composition to inject the correct service implementations
    /// 2. Ensures all dependencies are available for orchestration conversion
    /// 3. Sets up the SSIS-specific DAG projection context for task translation
    /// </remarks>
    /// <param name="dagBuilder"> Builder for creating DAG (Directed Acyclic Graph) pipeline from orchestrator tasks.</param>
    /// <param name="dagProjectorService">Service for projecting and flattening nested task hierarchies.</param>
    /// <param name="translatorRegistry">Registry for task handler mapping used for converting tasks.</param>
    [ImportingConstructor]
    public SsisEmbeddedOrchestrationTasksConverter(
        [Import("SsisToDbt")] IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask> dagBuilder,
        IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, SsisControlFlowDagProjectionContext> dagProjectorService,
        [Import("SsisToDbt")] Lazy<IOrchestratorTaskTranslatorRegistry> translatorRegistry)
    {
        this.dagBuilder = dagBuilder;
        this.dagProjectorService = dagProjectorService;
        this.translatorRegistry = translatorRegistry;
    }

    /// <summary>
    /// Translates orchestrator tasks into Snowflake SQL statements.
    /// This is the main entry point for converting SSIS orchestration containers.
    /// </summary>
    /// <param name="orchestrator">The container containing tasks to convert</param>
    /// <param name="translationContext">Context containing translation settings and name sanitization</param>
    /// <returns>Return a enumeration of SqlStatements</returns>
    /// <remarks>
    /// Common scenarios:
    /// 1. Used as the main entry point for orchestrator container conversion
    /// 2. Builds a DAG (Directed Acyclic Graph) of tasks to resolve dependencies
    /// 3. Projects nested tasks for easier translation
    /// 4. Translates tasks in execution order
    /// 5. Throws exception if cycles are detected in task dependencies
    /// </remarks>
    /// <exception cref="Exception">If cyclic dependencies are detected in the containerTasks</exception>
    public IEnumerable<ISqlStatement> TranslateTasksToSnowflakeSql(
        IEtlOrchestrator orchestrator,
        IOrchestratorTaskTranslationContext translationContext,
        bool excludeDisabledTasks = false)
    {
        // The DAG is built first and its execution order checked before any projection, so a
        // cyclic container fails here with its name instead of deeper in the projection or
        // ordering steps.
        var orchestratorDagPipeline = dagBuilder.BuildDag(orchestrator);
        var orchestratorDagResult = dagBuilder.GetExecutionOrderResult(orchestrator);

        // Cycles are rejected rather than broken, because a topological order does not exist for
        // them and any partial order would silently drop or misorder tasks.
        if (!orchestratorDagResult.IsAcyclic)
            throw new Exception(
                $"The container '{orchestrator.GetName()}' contains cycles in its nested tasks.");

        var orchestrationContext = translationContext.OrchestrationContext;
        var controlFlowProjectionContext = CreateProjectionContext(orchestrationContext);

        /*
            Flatten all the nested tasks and merge them into a linear acyclic graph
            See: https://learn.microsoft.com/en-gb/sql/integration-services/control-flow/use-nested-containers-in-a-control-flow?view=sql-server-ver17#using-nested-containers
        */
        var projectedDagPipeline = dagProjectorService.ProjectDag(
            orchestratorDagPipeline,
            controlFlowProjectionContext);

        // Traversal details are built from the projected pipeline, not the original one, so they
        // describe the same flattened tasks that are translated below.
        var traversalDetails = CreateTraversalDetails(
            translationContext.OrchestratorAssessmentBuilder,
            projectedDagPipeline,
            translationContext.OrchestratorName);

        // Apply Kahn's Algorithm to get the Topological ordering when the tasks are nested
        var projectedDagResult = DagUtils.ApplyKahnAlgorithm(projectedDagPipeline);

        // The push and pop pair must stay balanced even when translation throws; otherwise later
        // containers would report ref_id paths under this container's name.
        try
        {
            // Track the orchestrator container name so embedded tasks can report their full ref_id paths.
            orchestrationContext.PushContainerId(orchestrator.GetName());

            var orderedOrchestratorTasks = projectedDagResult.TopologicalOrder;
            // Disabled tasks are removed only after ordering, so they still took part in the
            // dependency order; if every task is disabled the list is empty and translation
            // receives no tasks.
            if (excludeDisabledTasks)
                orderedOrchestratorTasks = orderedOrchestratorTasks
                    .Where(task => task is not SsisOrchestratorTask { IsDisabled: true })
                    .ToList();

            var taskStatements = translatorRegistry.Value.TranslateTasksToSnowflakeSql(
                orderedOrchestratorTasks,
                orchestrationContext,
                traversalDetails);

            // Continue-on-failure is required for every container except a package-level
            // OnPostExecute handler.
            return SsisPrecedenceStatusTracker.TrackBody(
                projectedDagPipeline,
                orchestrator.GetName(),
                raisesFailure: !IsPackageOnPostExecuteHandler(orchestrator, orchestrationContext),
                taskStatements,
                orchestrationContext);
        }
        finally
        {
            orchestrationContext.PopContainerId();
        }
    }

    private static bool IsPackageOnPostExecuteHandler(
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext context)
    {
        // All four conditions must hold; a handler with that event type that is not registered on
        // the package context still counts as not being the post-execute handler.
        return orchestrator is SsisEventHandlerTask eventHandler &&
            eventHandler.EventType.Equals("OnPostExecute", StringComparison.OrdinalIgnoreCase) &&
            context is SsisOrchestrationConversionContext ssisContext &&
            ssisContext.PackageEventHandlerTasks.Contains(eventHandler);
    }

    /// <summary>
    /// Internal helper to create control flow context from orchestration context.
    /// </summary>
    /// <param name="orchestrationContext">The orchestration context.</param>
    /// <returns>The created control flow context.</returns>
    /// <remarks>
    /// Common scenarios:
    /// 1. High-level helper for creating projection context during orchestration
    /// 2. Wraps the creation logic for better testability
    /// </remarks>
    private SsisControlFlowDagProjectionContext CreateProjectionContext(IOrchestrationConversionContext orchestrationContext)
    {
        // The cast throws InvalidCastException when the orchestration context is not the SSIS one,
        // so this converter only works with SSIS conversion contexts.
        return SsisControlFlowDagProjectionContext.CreateFrom((SsisOrchestrationConversionContext)orchestrationContext);
    }

    /// <summary>
    /// Internal helper to create a traversal details provider for the current orchestration run.
    /// </summary>
    private OrchestratorTraversalDetailsProvider CreateTraversalDetails(
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        DagPipeline<IOrchestratorTask> dagPipeline,
        string orchestratorName)
        => new(assessmentBuilder, dagPipeline, orchestratorName);
}
