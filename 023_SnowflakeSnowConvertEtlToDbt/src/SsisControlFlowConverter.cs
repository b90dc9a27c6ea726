/*
 * Converts an SSIS package executable into a Snowflake orchestration unit. Whether the package is
 * reusable decides two things: whether a stored procedure is generated, and which mapper, stored
 * procedure or task graph, renders the body. Package-level event handlers are configured and
 * translated before the inner tasks, and their tasks are kept on the context. For reusable
 * packages, conversion runs inside a package procedure scope that is exited in a finally block,
 * with delegates that build variable persist and reload statements. After the inner tasks are
 * converted, an OnPreExecute handler procedure flagged as uncalled is tagged with an issue comment
 * and recorded in the assessment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt
{
    [Export(typeof(IEtlOrchestratorConverter<DtsxExecutable, SsisOrchestrationConversionContext>))]
    public class SsisControlFlowConverter
        : EtlOrchestratorConverter<DtsxExecutable, SsisOrchestrationConversionContext>
    {
        private readonly ISsisPackageReusabilityTracker reusabilityTracker;
        private readonly IOrchestratorTaskTranslatorRegistry translatorRegistry;
        private readonly IIssueCommentGenerator issueCommentGenerator;

        /// <summary>
        /// The mappers are all collected under the "SsisToDbt" contract, and the translator
        /// registry is imported under the same name; the tasks converter is resolved by type.
        /// </summary>
        [ImportingConstructor]
        public SsisControlFlowConverter(
            ILogger logger,
            [ImportMany("SsisToDbt")] IEnumerable<IEtlOrchestratorMapper> orchestratorMappers,
            IEtlOrchestratorTasksConverter<DtsxExecutable, SsisOrchestrationConversionContext> orchestratorTasksConverter,
            ISsisPackageReusabilityTracker reusabilityTracker,
            [Import("SsisToDbt")] IOrchestratorTaskTranslatorRegistry translatorRegistry,
            IIssueCommentGenerator issueCommentGenerator)
            : base(logger, orchestratorMappers, orchestratorTasksConverter)
        {
            this.reusabilityTracker = reusabilityTracker;
            this.translatorRegistry = translatorRegistry;
            this.issueCommentGenerator = issueCommentGenerator;
        }

        protected override ISnowflakeEtlOrchestrationUnit ConvertOrchestrator(
            DtsxExecutable orchestrator,
            SsisOrchestrationConversionContext context,
            IEtlAssessmentBuilderForPipelineContainer assessmentBuilderForPipelineContainer)
        {
            // Reusability is looked up by input file path. GetMapper repeats the same lookup, so
            // the generated-procedure flag and the choice of mapper follow the tracker's answer
            // for that path.
            var isReusable = reusabilityTracker.IsPackageReusable(context.InputFilePath);
            context.IsGeneratingStoredProcedure = isReusable;

            // A missing object name collapses to an empty string through the null-conditional
            // chain, and a null DTSID string also becomes empty.
            context.PackageObjectName = orchestrator.ObjectName.Value?.Value.AsString() ?? string.Empty;
            context.PackageDtsId = orchestrator.DTSID.Value.AsString() ?? string.Empty;

            // This runs before the inner tasks, so PackageEventHandlerTasks is already set when
            // MarkUncalledPackageOnPreExecute searches it.
            ProcessPackageLevelEventHandlers(orchestrator, context, assessmentBuilderForPipelineContainer);

            SsisExecutableScope? enteredPackageProcedure = null;
            if (isReusable)
            {
                // Persist and reload statements are passed as delegates, so they are built from
                // the context's definitions whenever the wrapper invokes them.
                enteredPackageProcedure = SsisOnErrorHandlerWrapper.EnterPackageProcedure(
                    context,
                    persistStatements: () => ProcedureVariableUpdates(context),
                    reloadStatements: () => ProcedureVariableReloads(context));
            }

            string orchestratorBody;
            try
            {
                var tasks = OrchestratorTasksConverter.ConvertInnerTasks(orchestrator, context, assessmentBuilderForPipelineContainer);
                MarkUncalledPackageOnPreExecute(context, assessmentBuilderForPipelineContainer);
                var orchestratorMapper = GetMapper(context.InputFilePath);
                orchestratorBody = orchestratorMapper.GetSnowflakeSqlOrchestrator(
                    orchestrator,
                    tasks,
                    context,
                    new OrchestrationConversionDetails(assessmentBuilderForPipelineContainer));
            }
            finally
            {
                // Exiting in finally closes the package procedure scope even when task conversion
                // or mapper lookup throws.
                if (enteredPackageProcedure != null)
                {
                    SsisOnErrorHandlerWrapper.Exit(context, enteredPackageProcedure);
                }
            }

            return new SnowflakeEtlOrchestrator(
                orchestrator.GetMainExecutableName(context),
                context.InputFilePath,
                orchestratorBody);
        }

        private void ProcessPackageLevelEventHandlers(
            DtsxExecutable orchestrator,
            SsisOrchestrationConversionContext context,
            IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
        {
            // With no event handlers nothing is configured, and PackageEventHandlerTasks keeps
            // whatever value it already had.
            if (orchestrator.EventHandlers.Count == 0) return;

            var projectionContext = SsisControlFlowDagProjectionContext.CreateFrom(context);
            var eventHandlerTasks = SsisEventHandlerHelper.ConfigurePackageLevelEventHandlers(
                orchestrator, projectionContext);

            if (eventHandlerTasks.Count == 0) return;

            context.PackageEventHandlerTasks = eventHandlerTasks;

            // The event handler tasks are translated from the configured list in its own order,
            // with an empty pipeline and a traversal name derived from the root task name.
            var pipelineForEventHandlers = new DagPipeline<IOrchestratorTask>();
            var traversalDetailsProviderForEventHandlers = new OrchestratorTraversalDetailsProvider(
                assessmentBuilder,
                pipelineForEventHandlers,
                SsisNameUtilities.GetFormattedSsisIdentifier(context.GetRootTaskName()));

            translatorRegistry.TranslateTasksToSnowflakeSql(
                eventHandlerTasks,
                context,
                traversalDetailsProviderForEventHandlers);
        }

        private void MarkUncalledPackageOnPreExecute(
            SsisOrchestrationConversionContext context,
            IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
        {
            // Marking needs both the uncalled flag and an OnPreExecute procedure; the pattern also
            // binds that procedure for the lookup below.
            if (!context.HasUncalledPackageOnPreExecute ||
                context.PackageOnPreExecuteProcedure is not { } onPreExecuteProc)
            {
                return;
            }

            // The procedure is replaced at its own index, so the order of AdditionalProcedures is
            // kept; if it is absent, nothing is marked or registered.
            var procIndex = context.AdditionalProcedures.IndexOf(onPreExecuteProc);
            if (procIndex < 0)
            {
                return;
            }

            context.AdditionalProcedures[procIndex] = issueCommentGenerator.AddIssueCommentToSqlNode(
                onPreExecuteProc,
                (IssueName.SsisEventHandlerRaisedExternally, Array.Empty<object>()));

            // The match ignores case, so "onpreexecute" also matches. First throws if no
            // OnPreExecute task exists in the stored event handler tasks.
            var onPreExecuteTask = context.PackageEventHandlerTasks.First(eventHandler =>
                eventHandler.EventType.Equals("OnPreExecute", StringComparison.OrdinalIgnoreCase));
            // The task is recorded with the externally-raised issue and a Partial status under its
            // full name.
            assessmentBuilder.RegisterEwi(onPreExecuteTask.FullName, IssueName.SsisEventHandlerRaisedExternally);
            assessmentBuilder.RegisterStatus(onPreExecuteTask.FullName, EtlReplatformStatus.Partial);
        }

        private static IReadOnlyList<ISqlStatement> ProcedureVariableUpdates(SsisOrchestrationConversionContext context)
        {
            // Produces one control-variable update call per persisted variable, using its constant
            // reference and scope.
            return PersistedProcedureVariables(context)
                .Select(variable =>
                    VariableCodeGenerationHelper.CreateUpdateControlVariableCall(variable.ConstantReference, variable.Scope))
                .ToList();
        }

        private static IReadOnlyList<ISqlStatement> ProcedureVariableReloads(SsisOrchestrationConversionContext context)
        {
            // Only persisted variables without an expression are reloaded from the control table,
            // typed through the SSIS-to-Snowflake mapper and keyed by the orchestrator name.
            return PersistedProcedureVariables(context)
                .Where(variable => !variable.HasExpression)
                .Select(variable =>
                    VariableCodeGenerationHelper.CreateReloadFromControlTable(
                        variable,
                        SsisToSnowflakeTypeMapper.Instance,
                        context.OrchestratorName))
                .ToList();
        }

        private static IEnumerable<EtlVariableDefinition> PersistedProcedureVariables(
            SsisOrchestrationConversionContext context)
        {
            // A variable is persisted when it is writable and is not an SSIS system variable.
            return context.AllDefinitions.Where(variable =>
                !variable.IsReadOnly && !SsisSystemVariableMapper.IsSystemVariable(variable));
        }

        private IEtlOrchestratorMapper GetMapper(string packageIdentity)
        {
            var isReusable = reusabilityTracker.IsPackageReusable(packageIdentity);
            // A reusable package selects the StoredProcedure mapper, and any other package selects
            // TaskGraph; if several mappers share a target, the first one wins.
            var targetOutput = isReusable
                ? EtlOrchestrationTargetOutput.StoredProcedure
                : EtlOrchestrationTargetOutput.TaskGraph;
            var mapper = OrchestratorMappers.FirstOrDefault(mapper => mapper.TargetOutput == targetOutput);
            // If no imported mapper matches the target output, conversion stops with an
            // InvalidOperationException.
            if (mapper == null)
            {
                throw new InvalidOperationException($"No orchestrator mapper found for target output {targetOutput}");
            }

            return mapper;
        }
    }
}
