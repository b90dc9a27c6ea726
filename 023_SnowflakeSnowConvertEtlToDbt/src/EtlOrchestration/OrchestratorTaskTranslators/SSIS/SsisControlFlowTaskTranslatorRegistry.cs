/*
 * Translates SSIS control-flow tasks through the shared registry base, adding SSIS-specific
 * context creation and handling for tasks no translator supports. CreateContext asks the
 * reusability tracker whether the input package is reusable and stores that flag in each SSIS task
 * context. GetTranslatedUnsupportedTask reads that flag back: it records container and
 * event-handler information, builds a not-converted statement, adds boundary comments, and wraps
 * only top-level tasks in a create-task statement.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

[Export("SsisToDbt", typeof(IOrchestratorTaskTranslatorRegistry))]
public class SsisControlFlowTaskTranslatorRegistry : OrchestratorTaskTranslatorRegistry
{
    private readonly ISsisPackageReusabilityTracker _reusabilityTracker;

    [ImportingConstructor]
    public SsisControlFlowTaskTranslatorRegistry(
        [ImportMany("SsisToDbt")] IEnumerable<IOrchestratorTaskTranslator> translators,
        ILogger logger,
        IEwiFormatter ewiFormatter,
        [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ISfCreateProcedureEmitter createProcedureEmitter,
        ITaskVariableWrapperService variableWrapperService,
        ISsisPackageReusabilityTracker reusabilityTracker
        ) : base(translators, logger, ewiFormatter, createTaskEmitter, createProcedureEmitter)
    {
        _reusabilityTracker = reusabilityTracker;
    }

    protected override IssueName NotSupportedIssueName => IssueName.SSIS_TaskNotConvertedYet;

    protected override IOrchestratorTaskTranslationContext CreateContext(
        IOrchestrationConversionContext context,
        OrchestratorTraversalDetailsProvider orchestratorTraversalDetailsProvider)
    {
        // Reusability is looked up by input file path, so every task context built for the same
        // package carries the same flag.
        bool isReusable = _reusabilityTracker.IsPackageReusable(context.InputFilePath);

        return new SsisControlFlowTaskTranslationContext(
            context.InputFilePath,
            orchestratorTraversalDetailsProvider.OrchestratorAssessmentBuilder,
            context.AdditionalProcedures,
            orchestratorTraversalDetailsProvider.OrchestratorDagPipeline,
            orchestratorTraversalDetailsProvider.OrchestratorDdlName,
            context.AllDefinitions,
            context.TopLevelTaskNames,
            context,
            isReusable
        );
    }

    protected override ISqlStatement GetTranslatedUnsupportedTask(
        IOrchestratorTask orchestratorTask, IOrchestratorTaskTranslationContext translationContext)
    {
        // The enclosing container id is recorded in the assessment under the task's full name only
        // while a container is current.
        if (translationContext.OrchestrationContext?.CurrentContainerId != null)
        {
            translationContext.OrchestratorAssessmentBuilder.RegisterAdditionalInfo(
                orchestratorTask.FullName,
                "controlFlowContainer",
                translationContext.OrchestrationContext.CurrentContainerId);
        }

        if (translationContext.OrchestrationContext is SsisOrchestrationConversionContext ssisContext)
        {
            // Any unsupported task outside a package-level event handler sets this flag to true;
            // this method never resets it.
            if (!SsisPackageEventHandlerSql.IsInsidePackageLevelEventHandler(orchestratorTask.FullName))
                ssisContext.HasUncalledPackageOnPreExecute = true;
        }

        var notConvertedStatement = GetNotConvertedTaskStatement(orchestratorTask, translationContext);

        // In a reusable package no task counts as top-level, so its unsupported tasks get only a
        // start comment and no create-task wrapper. A top-level task in a non-reusable package
        // gets container boundary comments and then a create task.
        bool isTopLevel = !(translationContext is SsisControlFlowTaskTranslationContext controlFlowContext &&
                            controlFlowContext.IsReusablePackage) &&
                          translationContext.IsTopLevel(orchestratorTask.Name);

        // The comment helpers take and return sequences; exactly one statement goes in, and
        // First() takes it back out.
        ISqlStatement commentedStatement = isTopLevel
            ? TaskBoundaryCommentHelper.AddContainerBoundaryComments(new[] { notConvertedStatement }, orchestratorTask.FullName).First()
            : TaskBoundaryCommentHelper.AddTaskStartComment(new[] { notConvertedStatement }, orchestratorTask.FullName).First();

        if (!isTopLevel)
            return commentedStatement;

        return GetUnsupportedCreateTask(orchestratorTask, translationContext, commentedStatement);
    }
}
