// Written from its callers (no file of the first commit holds it): the base of every orchestrator
// task translator (InfPcStarTaskTranslator, InfPcDisabledTaskTranslator, and through
// OrchestratorTaskToSfTaskTranslator the SSIS, DataStage and PowerCenter ones); only the members they use.
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators;

/// <summary>
/// Translates one orchestrator task type: registers the task in the orchestrator assessment, then
/// builds its statement. The registry selects it by the task's TaskType (the task class name).
/// </summary>
public abstract class OrchestratorTaskTranslator<TOrchestratorTask, TContext> : IOrchestratorTaskTranslator
    where TOrchestratorTask : IOrchestratorTask
    where TContext : IOrchestratorTaskTranslationContext
{
    private readonly IIssueCommentGenerator issueCommentGenerator;

    public static SqlEmit Sql => SqlEmit.Instance;
    public static SfEmit Sf => SfEmit.Instance;

    protected OrchestratorTaskTranslator(IIssueCommentGenerator issueCommentGenerator)
    {
        this.issueCommentGenerator = issueCommentGenerator;
    }

    public string OrchestratorTaskType => typeof(TOrchestratorTask).Name;

    public ISqlStatement Translate(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        var typedTask = (TOrchestratorTask)task;
        var typedContext = (TContext)context;
        RegisterInitialAssessmentDetails(typedTask, typedContext);
        // A null statement means the task emits nothing (e.g. the PowerCenter start task).
        return CreateSqlStatement(typedTask, typedContext);
    }

    /// <summary>
    /// Records the task's subtype (its platform task type) and a successful status; overrides add
    /// to it or replace the status.
    /// </summary>
    protected virtual void RegisterInitialAssessmentDetails(TOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        context.OrchestratorAssessmentBuilder.RegisterSubtype(task.FullName, task.PlatformTaskType);
        context.OrchestratorAssessmentBuilder.RegisterStatus(task.FullName,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Success);
    }

    protected abstract ISqlStatement? CreateSqlStatement(TOrchestratorTask task, TContext context);

    /// <summary>
    /// Attaches the issue comment to the node and records the issue against the task.
    /// </summary>
    protected TNode AddTaskIssue<TNode>(TNode node, IssueName issueName, TOrchestratorTask task, TContext context,
        params object[] args)
        where TNode : class, ICompound
    {
        context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issueName, args);
        return issueCommentGenerator.AddIssueCommentToSqlNode(node, (issueName, args));
    }
}
