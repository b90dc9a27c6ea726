/*
 * Turns an SSIS Sequence Container into Snowflake SQL by converting the tasks it contains through
 * the embedded tasks converter. A container at the top level returns its converted statements as
 * they are. A nested container is merged into one compound statement that carries an issue
 * comment. Event handlers are processed during translation and are also registered when the
 * initial assessment details are collected.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS
{
    [Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
    public class SsisSequenceContainerTaskTranslator : SsisExecutableToSfTaskTranslator<SsisSequenceContainerTask, IOrchestratorTaskTranslationContext>
    {
        [ImportingConstructor]
        public SsisSequenceContainerTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
            ITaskVariableWrapperService variableWrapperService,
            [Import("SsisToDbt")] IEmbeddedOrchestrationTasksConverter embeddedTasksConverter,
            ISfCreateProcedureEmitter createProcedureEmitter)
            : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, embeddedTasksConverter, createProcedureEmitter)
        {
        }

        protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(SsisSequenceContainerTask task, IOrchestratorTaskTranslationContext context)
        {
            // Whether the container is top level is looked up in the context by the task name.
            var isTopLevel = context.IsTopLevel(task.Name);

            var sqlStatements = EmbeddedTasksConverter.TranslateTasksToSnowflakeSql(task, context, false).ToList();
            // This runs before the top-level check, so event handler tasks are processed whether
            // or not the container is top level.
            ProcessEventHandlerTasks(task.EventHandlerTasks, context, task);

            if (isTopLevel)
            {
                return sqlStatements;
            }

            // For a nested container, all converted statements become one compound statement
            // ending in a semicolon, so that a single issue comment can wrap the whole sequence.
            SfStat sequenceCteStatement = Sf.Stat(Sql.CompoundStat(sqlStatements), semicolon: true);
            SfStat sequenceEwi = this.AddTaskIssue(
                    sequenceCteStatement,
                    IssueName.SSISSequenceContainer_UnSupportedSequenceConstraint,
                    task,
                    context,
                    "SEQUENCE",
                    task.Name);

            return [sequenceEwi];
        }

        protected override void RegisterInitialAssessmentDetails(SsisSequenceContainerTask task, IOrchestratorTaskTranslationContext context)
        {
            // The base registration runs first, and then the container's event handlers are added
            // to the same assessment.
            base.RegisterInitialAssessmentDetails(task, context);
            // Register event handlers for assessment
            RegisterEventHandlersInAssessment(task.EventHandlerTasks, context, task);
        }
    }
}
