/*
 * Translates a DataStage sequencer into a Snowflake task that has no body statements of its own.
 * The create-task statement comes from the base class and is flagged with ETFx0001 when the
 * sequencer waits on warnings.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.DataStage;

[Export("DsxToDbt", typeof(IOrchestratorTaskTranslator))]
public class DsxSequencerTaskTranslator : OrchestratorTaskToSfTaskTranslator<
    DsxSequencerTask,
    IOrchestratorTaskTranslationContext>
{
    [ImportingConstructor]
    public DsxSequencerTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("DataStageToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService)
        : base(issueCommentGenerator, createTaskEmitter, variableWrapperService)
    {
    }

    /// <summary>
    /// Overrides the statement building so that the only change to the base create-task statement
    /// is the optional ETFx0001 issue.
    /// </summary>
    protected override ISqlStatement CreateSqlStatement(
        DsxSequencerTask task,
        IOrchestratorTaskTranslationContext context)
    {
        var statement = GetCreateTaskStatement(task, context);
        return task.WaitsOnWarning
            ? AddTaskIssue(statement, Issues.SSC_EWI_ETFx0001, task, context)
            : statement;
    }

    /// <summary>
    /// An empty body means the sequencer adds no work beyond the task definition.
    /// </summary>
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        DsxSequencerTask task,
        IOrchestratorTaskTranslationContext context)
    {
        return [];
    }
}
