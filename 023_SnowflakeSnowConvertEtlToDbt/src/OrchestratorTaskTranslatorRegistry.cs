// Written from its callers (no file of the first commit holds it): the base of the SSIS, DataStage
// and PowerCenter task translator registries; only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Translates each task, in the order given, with the translator whose OrchestratorTaskType is
/// the task's TaskType; a task without one becomes a not-converted statement.
/// </summary>
public abstract class OrchestratorTaskTranslatorRegistry : IOrchestratorTaskTranslatorRegistry
{
    /// <summary>
    /// Translators are keyed by their OrchestratorTaskType, and lookups ignore case, so a task
    /// typed "script" finds the translator registered as "Script".
    /// </summary>
    private readonly Dictionary<string, IOrchestratorTaskTranslator> translators;
    private readonly ILogger logger;
    private readonly IEwiFormatter ewiFormatter;
    private readonly ISfCreateTaskEmitter createTaskEmitter;

    protected OrchestratorTaskTranslatorRegistry(IEnumerable<IOrchestratorTaskTranslator> translators,
        ILogger logger,
        IEwiFormatter ewiFormatter,
        ISfCreateTaskEmitter createTaskEmitter,
        ISfCreateProcedureEmitter createProcedureEmitter)
    {
        // ToDictionary throws if two translators share a type or differ only in case, so
        // construction fails on such duplicates rather than one of them being silently ignored.
        this.translators = translators.ToDictionary(t => t.OrchestratorTaskType, StringComparer.OrdinalIgnoreCase);
        this.logger = logger;
        this.ewiFormatter = ewiFormatter;
        this.createTaskEmitter = createTaskEmitter;
    }

    /// <summary>
    /// This one issue name is used both for the EWI registered in the assessment and for the
    /// comment text, so the two always agree.
    /// </summary>
    protected abstract IssueName NotSupportedIssueName { get; }

    /// <summary>
    /// This is called once per TranslateTasksToSnowflakeSql call, and every task in that call
    /// shares the context it returns.
    /// </summary>
    protected abstract IOrchestratorTaskTranslationContext CreateContext(IOrchestrationConversionContext context,
        OrchestratorTraversalDetailsProvider orchestratorTraversalDetailsProvider);

    /// <summary>
    /// Returning true drops an untranslatable task entirely: no statement is emitted, and no
    /// status, subtype or EWI is registered for it.
    /// </summary>
    protected virtual bool SuppressUnsupportedTaskEmission(IOrchestratorTask task) => false;

    /// <summary>
    /// Output keeps the input order, minus the nulls. An empty task sequence yields an empty list,
    /// and the sequence is enumerated only once.
    /// </summary>
    public IEnumerable<ISqlStatement> TranslateTasksToSnowflakeSql(IEnumerable<IOrchestratorTask> tasks,
        IOrchestrationConversionContext context,
        OrchestratorTraversalDetailsProvider orchestratorTraversalDetailsProvider)
    {
        var translationContext = CreateContext(context, orchestratorTraversalDetailsProvider);
        var statements = new List<ISqlStatement>();
        foreach (var task in tasks)
        {
            // A translator may return null (nothing to emit), as may a suppressed unsupported task.
            var statement = translators.TryGetValue(task.TaskType, out var translator)
                ? translator.Translate(task, translationContext)
                : SuppressUnsupportedTaskEmission(task) ? null : GetTranslatedUnsupportedTask(task, translationContext);
            if (statement != null)
            {
                statements.Add(statement);
            }
        }
        return statements;
    }

    /// <summary>
    /// Subclasses may override this. By default, the not-converted statement is wrapped as the body
    /// of a Snowflake task.
    /// </summary>
    protected virtual ISqlStatement GetTranslatedUnsupportedTask(IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext)
    {
        // The inner call runs first, so the task's assessment records exist before the create-task
        // emitter sees the task.
        return GetUnsupportedCreateTask(orchestratorTask, translationContext,
            GetNotConvertedTaskStatement(orchestratorTask, translationContext));
    }

    /// <summary>
    /// An empty statement carrying the not-supported EWI; the task is recorded as not supported.
    /// </summary>
    protected ISqlStatement GetNotConvertedTaskStatement(IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext)
    {
        logger.LogWarning("Task {TaskName} of type {TaskType} is not converted", orchestratorTask.FullName,
            orchestratorTask.PlatformTaskType);
        // All three records are keyed by the task's FullName. The EWI gets PlatformTaskType as its
        // argument, the same argument the comment text below receives.
        var builder = translationContext.OrchestratorAssessmentBuilder;
        builder.RegisterSubtype(orchestratorTask.FullName, orchestratorTask.PlatformTaskType);
        builder.RegisterStatus(orchestratorTask.FullName, EtlReplatformStatus.NotSupported);
        builder.RegisterEwi(orchestratorTask.FullName, NotSupportedIssueName, orchestratorTask.PlatformTaskType);
        var ewiText = ewiFormatter.CreateEwiComment(NotSupportedIssueName, orchestratorTask.PlatformTaskType);
        // This produces an empty query whose only content is the EWI as a line comment.
        return SfEmit.Instance.EmptyQuery().ApplyToComments(comments => comments.Add(SqlEmit.Instance.LineComment(ewiText)));
    }

    protected ISqlStatement GetUnsupportedCreateTask(IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext, ISqlStatement notConvertedStatement)
    {
        // The not-converted statement becomes the only statement in the emitted task's body.
        return createTaskEmitter.EmitCreateTaskStatement(orchestratorTask, translationContext, [notConvertedStatement]);
    }
}
