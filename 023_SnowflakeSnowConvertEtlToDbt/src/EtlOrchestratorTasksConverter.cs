/*
 * Converts an orchestrator's inner tasks into SQL statements through a fixed sequence of steps.
 * The steps are: an analysis hook, building a DAG of the source tasks, rejecting cycles,
 * projecting that DAG into orchestrator tasks, creating traversal details, registering top-level
 * task names on the context, and translating the projected tasks in topological order. Subclasses
 * must supply the projection context. They may also override the analysis hook, the traversal
 * details and the final shaping of the statement list. Variable setup statements are computed
 * before translation but stored on the context after it, and only for contexts that implement
 * IContextWithVariables.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt
{
    public abstract class EtlOrchestratorTasksConverter<TOrchestrator, TContext, TProjectionContext>
        : IEtlOrchestratorTasksConverter<TOrchestrator, TContext> 
        where TOrchestrator : IEtlOrchestrator
        where TContext : IOrchestrationConversionContext, IOrchestrationContextMutator
    {
        private readonly IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask> dagBuilder;
        private readonly IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, TProjectionContext> dagProjectorService;
        private readonly IOrchestratorTaskTranslatorRegistry translatorRegistry;
        private readonly IEtlOrchestratorVariablesConverter<TContext> variablesConverter;

        /// <summary>
        /// Called once per ConvertInnerTasks, after the cycle check, to build the state that the
        /// projector uses to turn source tasks into orchestrator tasks.
        /// </summary>
        protected abstract TProjectionContext CreateProjectionContext(TOrchestrator orchestrator, TContext context);
        protected EtlOrchestratorTasksConverter(
            IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask> dagBuilder,
            IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, TProjectionContext> dagProjectorService,
            IOrchestratorTaskTranslatorRegistry translatorRegistry,
            IEtlOrchestratorVariablesConverter<TContext> variablesConverter)
        {
            this.dagBuilder = dagBuilder;
            this.dagProjectorService = dagProjectorService;
            this.translatorRegistry = translatorRegistry;
            this.variablesConverter = variablesConverter;
        }

        public IEnumerable<ISqlStatement> ConvertInnerTasks(
            TOrchestrator orchestrator,
            TContext context,
            IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
        {
            AnalyzeOrchestrator(orchestrator, assessmentBuilder);
            var pipeline = dagBuilder.BuildDag(orchestrator);
            // The cycle check runs before projection, so a cyclic orchestrator throws here and
            // neither projection nor translation happens.
            if (!dagBuilder.GetExecutionOrderResult(orchestrator).IsAcyclic)
                throw new System.Exception("The orchestrator contains cycles.");
            var projectionContext = CreateProjectionContext(orchestrator, context);
            var projectedDag = dagProjectorService.ProjectDag(pipeline, projectionContext);
            var traversalDetails = CreateTraversalDetails(assessmentBuilder, projectedDag, orchestrator, context);
            // Names come from the source DAG nodes, not the projected ones. They are registered
            // before ExecuteTranslation, so they are already on the context when tasks are
            // translated.
            RegisterTopLevelTaskNames(pipeline.Nodes.Select(node => node.Id), context);
            return ExecuteTranslation(traversalDetails, context);
        }

        /// <summary>
        /// The default does nothing; subclasses can override it to record assessment data before
        /// the DAG is built.
        /// </summary>
        protected virtual void AnalyzeOrchestrator(
            TOrchestrator orchestrator,
            IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
        {
        }

        /// <summary>
        /// The default traversal name is the orchestrator's name with whitespace replaced by
        /// underscores.
        /// </summary>
        protected virtual OrchestratorTraversalDetailsProvider CreateTraversalDetails(
            IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder,
            DagPipeline<IOrchestratorTask> dagPipeline,
            TOrchestrator orchestrator,
            TContext context)
        {
            return new OrchestratorTraversalDetailsProvider(orchestratorAssessmentBuilder, dagPipeline,
                orchestrator.GetName().ReplaceWhiteSpacesWithUnderscores());
        }

        private IEnumerable<ISqlStatement> ExecuteTranslation(
            OrchestratorTraversalDetailsProvider traversalDetailsProvider,
            TContext context)
        {
            // Kahn's algorithm orders the projected DAG so that each task comes after all of its
            // predecessors, and the translator receives the tasks in that order.
            var applyTopologicalOrder = DagUtils.ApplyKahnAlgorithm(traversalDetailsProvider.OrchestratorDagPipeline);
            var variablesSetupStatements = variablesConverter.GetVariablesSetup(context);
            var statements = translatorRegistry.TranslateTasksToSnowflakeSql(applyTopologicalOrder.TopologicalOrder, context, traversalDetailsProvider);
            // Contexts that do not implement IContextWithVariables never receive the setup
            // statements, so those statements are dropped.
            var contextWithVariables = context as IContextWithVariables;
            if (contextWithVariables != null)
            {
                contextWithVariables.VariableStatements = variablesSetupStatements;
            }
            return FinishBody(traversalDetailsProvider.OrchestratorDagPipeline, context, statements);
        }

        /// <summary>
        /// Hook for wrapping or appending to the translated statements; by default the list is
        /// passed through unchanged.
        /// </summary>
        protected virtual IEnumerable<ISqlStatement> FinishBody(DagPipeline<IOrchestratorTask> dagPipeline, TContext context, IEnumerable<ISqlStatement> statements)
        {
            return statements;
        }

        private void RegisterTopLevelTaskNames(IEnumerable<string> topLevelTaskNames, TContext context)
        {
            // Each node id is passed to the context once per appearance in the source pipeline.
            foreach (var topLevelTaskName in topLevelTaskNames)
            {
                context.RegisterTopLevelTaskName(topLevelTaskName);
            }
        }
    }
}
