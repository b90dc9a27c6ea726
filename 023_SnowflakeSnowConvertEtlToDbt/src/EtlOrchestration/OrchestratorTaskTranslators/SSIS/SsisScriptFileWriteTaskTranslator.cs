/*
 * Exported as an SSIS-to-dbt translator for script file-write tasks. It turns the task's write
 * description into one SQL statement through SsisScriptFileWriteSql.Build and attaches a
 * parsing-error issue for each term that could not be translated.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS
{
    [Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
    public class SsisScriptFileWriteTaskTranslator : SsisExecutableToSfTaskTranslator<SsisScriptFileWriteTask, IOrchestratorTaskTranslationContext>
    {
        [ImportingConstructor]
        public SsisScriptFileWriteTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
            ITaskVariableWrapperService taskVariableWrapperService)
            : base(issueCommentGenerator, createTaskEmitter, taskVariableWrapperService, null, null)
        {
        }

        /// <summary>
        /// Each untranslated term wraps the current statement again, so every term's issue builds
        /// up on the one returned statement. An empty term list returns the built statement
        /// unchanged.
        /// </summary>
        protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
            SsisScriptFileWriteTask task,
            IOrchestratorTaskTranslationContext context)
        {
            var statement = SsisScriptFileWriteSql.Build(task.Write);
            foreach (var term in task.Write.UntranslatedTerms)
            {
                statement = AddTaskIssue(statement, SkipIssues.PARSING_ERROR_829, task, context, term);
            }

            return [statement];
        }
    }
}
