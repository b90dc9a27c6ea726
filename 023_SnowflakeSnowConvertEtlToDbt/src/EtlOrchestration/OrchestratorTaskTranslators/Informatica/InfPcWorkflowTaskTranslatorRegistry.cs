/*
 * Registers the Informatica workflow task translators under the InfPcToDbtAndSnowflakeScripting
 * contract and tailors the base registry to them. It builds an Informatica translation context for
 * each traversal and reports unsupported tasks with the Informatica issue name. Start tasks
 * produce no unsupported-task output. For any other unsupported task, it first records the task's
 * successors. It then returns a bare not-converted comment inside a generated stored procedure, or
 * wraps that comment in a create-task statement at workflow level.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

/// <summary>
/// Informatica workflow task translator registry. InfPcStartExecutionTask is
/// intentionally NOT emitted as an unsupported task.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IOrchestratorTaskTranslatorRegistry))]
public class InfPcWorkflowTaskTranslatorRegistry : OrchestratorTaskTranslatorRegistry
{
    [ImportingConstructor]
    public InfPcWorkflowTaskTranslatorRegistry(
        [ImportMany("InfPcToDbtAndSnowflakeScripting")]
        IEnumerable<IOrchestratorTaskTranslator> translators,
        ILogger logger,
        IEwiFormatter ewiFormatter,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        ISfCreateTaskEmitter createTaskEmitter,
        Services.Interfaces.ISfCreateProcedureEmitter createProcedureEmitter,
        Services.ITaskVariableWrapperService variableWrapperService)
        : base(translators, logger, ewiFormatter, createTaskEmitter, createProcedureEmitter)
    {
    }

    protected override IssueName NotSupportedIssueName => IssueName.InformaticaPcWorkflowTaskNotSupported;

    /// <summary>
    /// Only InfPcStartExecutionTask is suppressed; every other unsupported task still goes through
    /// GetTranslatedUnsupportedTask.
    /// </summary>
    protected override bool SuppressUnsupportedTaskEmission(IOrchestratorTask task)
        => task is InfPcStartExecutionTask;

    /// <summary>
    /// Each context starts with a new, empty compound list. It takes the input file path and
    /// definitions from the conversion context, and the assessment builder, DAG pipeline and DDL
    /// name from the traversal provider.
    /// </summary>
    protected override Context.IOrchestratorTaskTranslationContext CreateContext(
        Context.IOrchestrationConversionContext context,
        OrchestratorTraversalDetailsProvider orchestratorTraversalDetailsProvider)
        => new Context.InfPcWorkflowTaskTranslationContext(
            context.InputFilePath,
            orchestratorTraversalDetailsProvider.OrchestratorAssessmentBuilder,
            new List<ICompound>(),
            orchestratorTraversalDetailsProvider.OrchestratorDagPipeline,
            orchestratorTraversalDetailsProvider.OrchestratorDdlName,
            context.AllDefinitions,
            context);

    protected override Miberia.AnsiSql.AST.ISqlStatement GetTranslatedUnsupportedTask(
        IOrchestratorTask orchestratorTask,
        Context.IOrchestratorTaskTranslationContext translationContext)
    {
        // Successors are registered before the branch, so they are recorded both inside a
        // procedure and at workflow level.
        InfPcOrchestratorSuccessorsHelper.RegisterSuccessors(orchestratorTask, translationContext);

        var notConvertedComment = GetNotConvertedTaskStatement(orchestratorTask, translationContext);

        // Inside a generated stored procedure the comment is returned on its own. At workflow
        // level it becomes the body of an unsupported create-task statement.
        if (translationContext.OrchestrationContext is Context.InfPcOrchestrationConversionContext
            {
                IsGeneratingStoredProcedure: true
            })
        {
            return notConvertedComment;
        }

        return GetUnsupportedCreateTask(orchestratorTask, translationContext, notConvertedComment);
    }
}
