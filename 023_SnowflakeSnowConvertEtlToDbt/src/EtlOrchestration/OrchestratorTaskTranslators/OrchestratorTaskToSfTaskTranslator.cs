// Written from its callers (no file of the first commit holds it): the base of the translators that
// turn a task into a Snowflake task (SsisExecutableToSfTaskTranslator, InfPcTaskToSfTaskTranslator,
// the Dsx*TaskTranslators); only the members they use.
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators;

/// <summary>
/// The task body comes from CreateTaskSqlStatement; it is wrapped with the task's variables, given
/// its post statements and emitted as a CREATE TASK.
/// </summary>
public abstract class OrchestratorTaskToSfTaskTranslator<TOrchestratorTask, TContext>
    : OrchestratorTaskTranslator<TOrchestratorTask, TContext>
    where TOrchestratorTask : IOrchestratorTask
    where TContext : IOrchestratorTaskTranslationContext
{
    private readonly ISfCreateTaskEmitter createTaskEmitter;
    private readonly ITaskVariableWrapperService variableWrapperService;

    protected OrchestratorTaskToSfTaskTranslator(IIssueCommentGenerator issueCommentGenerator,
        ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService)
        : base(issueCommentGenerator)
    {
        this.createTaskEmitter = createTaskEmitter;
        this.variableWrapperService = variableWrapperService;
    }

    protected abstract IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(TOrchestratorTask task, TContext context);

    protected override ISqlStatement CreateSqlStatement(TOrchestratorTask task, TContext context)
    {
        return GetCreateTaskStatement(task, context);
    }

    protected ISqlStatement GetCreateTaskStatement(TOrchestratorTask task, TContext context)
    {
        var statements = variableWrapperService
            .WrapWithVariables(CreateTaskSqlStatement(task, context), task, context)
            .ToList();
        return createTaskEmitter.EmitCreateTaskStatement(task, context, AddPostStatements(task, statements, context));
    }

    /// <summary>
    /// Statements added after the wrapped body; none by default.
    /// </summary>
    protected virtual IReadOnlyCollection<ISqlStatement> AddPostStatements(TOrchestratorTask task,
        IReadOnlyCollection<ISqlStatement> wrappedStatements, TContext context)
    {
        return wrappedStatements;
    }
}
