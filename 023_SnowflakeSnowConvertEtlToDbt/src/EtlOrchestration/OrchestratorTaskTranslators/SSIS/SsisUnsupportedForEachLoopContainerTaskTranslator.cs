/*
 * Handles For Each Loop containers whose enumerator has no translation, by filling the three steps
 * that the base translator asks for. No statement is produced before the cursor. The cursor is a
 * placeholder declared over SELECT NULL. The loop built by the base class is returned with an
 * unsupported-enumerator issue attached. The nested tasks are still converted and placed inside
 * that loop, so the output keeps their structure and flags that the iteration itself still needs
 * manual work.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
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
    public class SsisUnsupportedForEachLoopContainerTaskTranslator : SsisForEachLoopContainerTaskTranslatorBase<SsisForEachLoopContainerTask, IOrchestratorTaskTranslationContext>
    {
        [ImportingConstructor]
        public SsisUnsupportedForEachLoopContainerTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
            ITaskVariableWrapperService variableWrapperService,
            [Import("SsisToDbt")] IEmbeddedOrchestrationTasksConverter embeddedTasksConverter)
            : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, embeddedTasksConverter)
        {
        }
        
        // Unsupported enumerator: no pre-cursor statements (no queue table needed)
        protected override ISqlStatement GetPreCursorStatements(
            SsisForEachLoopContainerTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Null is returned in place of a statement because this enumerator has no queue table
            // or other setup to emit.
            return null;
        }
        
        // Unsupported enumerator: declare a placeholder cursor over SELECT NULL
        protected override ISqlStatement GetCursorDeclaration(
            SsisForEachLoopContainerTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // The name comes from the base helper GetCursorName, so it matches whatever name that
            // helper derives for this task.
            string cursorName = GetCursorName(task);
            
            // Placeholder cursor: SELECT NULL
            var nullLiteral = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            // This builds a select body with a single NULL column and no FROM clause. The
            // one-element list is turned into a comma-separated column sequence.
            var selectBody = Sql.SelectBody(
                columns: new List<SqlExpr> { nullLiteral }.ToSeq<SqlExpr, SqlComma>()
            );
            var selectStatement = Sql.Select(selectBody);
            var cursorDeclaration = Sf.CursorDeclaration(
                Sql.SimpleName(cursorName),
                Sql.CursorSetQueryOrName(selectStatement));
            // The cursor declaration is wrapped as an inline declaration statement ending in a
            // semicolon, in the same way as the other emitted statements.
            var cursorDeclarationStatement = Sf.Stat(Sf.InlineDeclaration(cursorDeclaration), semicolon: true);
            return cursorDeclarationStatement;
        }
        
        // Adds an EWI because the enumerator's iteration logic is not supported
        protected override ISqlStatement GetForLoopStatement(
            SsisForEachLoopContainerTask task,
            IOrchestratorTaskTranslationContext context,
            List<ISqlStatement> convertedNestedTasks)
        {
            // The base class builds the loop around the converted nested tasks. The issue is then
            // attached to the whole loop, with the quoted text "'FOREACH CONTAINER ITERATION
            // LOGIC'" as its argument.
            ISqlStatement statement = base.GetForLoopStatement(task, context, convertedNestedTasks);
            return this.AddTaskIssue(statement, IssueName.EtlOrchestrator_Unsupported_Enumerator, task,
                context, "'FOREACH CONTAINER ITERATION LOGIC'");
        }
    }
}
