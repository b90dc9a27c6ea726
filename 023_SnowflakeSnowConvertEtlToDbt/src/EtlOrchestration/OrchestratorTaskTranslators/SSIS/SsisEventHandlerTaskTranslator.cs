/*
 * Translates an SSIS event handler task without emitting any statement of its own: statement
 * creation passes the task, wrapped as a one-element list, to the inherited
 * ProcessEventHandlerTasks, and assessment registration adds the handler to the assessment after
 * the base details. Dependencies arrive through MEF under the "SsisToDbt" contract and go
 * unchanged to the base translator.
 */
#nullable disable
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisEventHandlerTaskTranslator : SsisExecutableToSfTaskTranslator<SsisEventHandlerTask, IOrchestratorTaskTranslationContext>
{
    [ImportingConstructor]
    public SsisEventHandlerTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        [Import("SsisToDbt")] IEmbeddedOrchestrationTasksConverter embeddedTasksConverter,
        ISfCreateProcedureEmitter createProcedureEmitter)
        : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, embeddedTasksConverter, createProcedureEmitter)
    {
    }

    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(SsisEventHandlerTask task, IOrchestratorTaskTranslationContext context)
    {
        // The handler is processed as a batch of one, with null passed as the third argument.
        ProcessEventHandlerTasks(new[] { task }, context, null);
        // The result is always empty, so this translator contributes no statements directly.
        return [];
    }

    protected override void RegisterInitialAssessmentDetails(SsisEventHandlerTask task,
        IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);
        // Runs after the base registration so the task's own details come first.
        RegisterEventHandlersInAssessment([task], context, null);
    }
}
