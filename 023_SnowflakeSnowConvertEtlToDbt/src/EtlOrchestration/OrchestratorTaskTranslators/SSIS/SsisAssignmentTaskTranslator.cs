/*
 * Translates an SSIS Assignment task's expression into a single SQL statement. The normalized
 * expression is parsed, and only the first expression of the resulting program is used. A
 * `variable = value` expression becomes a Snowflake assignment to the sanitized variable name, and
 * any other expression becomes a SELECT of that expression. When parsing yields nothing usable,
 * the result is an empty statement carrying an issue. Both conversion paths send the expression
 * through ConvertExpressionToSql, which passes translation to the shared helper along with a
 * callback that attaches any reported issues to this task.
 */
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS
{
    /// <summary>
    /// Translates an SSIS Assignment task into SQL statements.
    /// </summary>
    [Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
    [method: ImportingConstructor]
    public class SsisAssignmentTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService taskVariableWrapperService)
        : SsisExecutableToSfTaskTranslator<SsisAssignmentTask, IOrchestratorTaskTranslationContext>(
            issueCommentGenerator,
            createTaskEmitter,
            taskVariableWrapperService)
    {
        /// <summary>
        /// Always returns a one-element collection, and expressions after the first one in the
        /// program are not translated.
        /// </summary>
        protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
            SsisAssignmentTask task,
            IOrchestratorTaskTranslationContext context)
        {
            var parsedAst = SsisExpressionHelper.ParseNormalizedExpressionAsSourceAst(
                task.Expression);
            var program = parsedAst?.Root as SsisExprProg;
            // The null-conditional chain covers three cases: a failed parse, a root that is not an
            // SsisExprProg, and a program with no first expression. In each case the raw
            // expression text is passed as the issue argument so that the comment shows what could
            // not be converted.
            if (program?.Exprs.First is null)
            {
                var emptyStatement = Sql.EmptyStat();
                return
                [
                    AddTaskIssue(
                        emptyStatement,
                        IssueName.SSISExpressionCannotBeConverted,
                        task,
                        context,
                        task.Expression),
                ];
            }

            // Only a top-level assignment takes the assignment path, so a function call such as
            // RECORDSETDESTROY falls through to the SELECT wrapping below.
            if (program.Exprs.First is SsisExprAssignment expressionAssignment)
            {
                return [ConvertSsisAssignment(
                    expressionAssignment,
                    task,
                    context,
                    parsedAst)];
            }

            // Non-assignment expression (e.g. function call like RECORDSETDESTROY):
            // wrap as SELECT expression statement.
            return [ConvertSingleSsisExpression(
                program.Exprs.First,
                task,
                context,
                parsedAst)];
        }

        /// <summary>
        /// Converts an assignment expression (variable = value) into a SQL assignment statement.
        /// </summary>
        /// <param name="expressionAssignment">The SSIS expression assignment.</param>
        /// <param name="task">The SSIS assignment task.</param>
        /// <param name="context">The translation context.</param>
        /// <param name="parsedAst">The parsed expression AST.</param>
        /// <returns>The generated SQL statement.</returns>
        private ISqlStatement ConvertSsisAssignment(
            SsisExprAssignment expressionAssignment,
            SsisAssignmentTask task,
            IOrchestratorTaskTranslationContext context,
            SsisExprSource parsedAst)
        {
            // The left operand is cast directly, so an assignment whose left side is not a
            // variable access throws an InvalidCastException here instead of producing an issue.
            var variableName = ((SsisExprVariableAccess)expressionAssignment.Left).Id.Text;
            // The sanitized name, not the raw SSIS name, becomes the SQL identifier of the
            // assignment target.
            string varNameSanitized = SsisNameUtilities.SanitizeName(variableName);

            var rightOperand = expressionAssignment.Right;
            // The right-hand side goes through the same helper as standalone expressions, so
            // issues raised inside it are attached to this task.
            var varValueSql = ConvertExpressionToSql(rightOperand, task, context, parsedAst);

            return Sql.StatementWithTermination(
                Sf.AssignStat(
                    Sql.SimpleName(Sql.Ident(varNameSanitized)),
                    varValueSql),
                true);
        }

        /// <summary>
        /// Converts a non-assignment SSIS expression (e.g. function call) into
        /// a SQL SELECT expression statement.
        /// </summary>
        private ISqlStatement ConvertSingleSsisExpression(
            SsisExprExpression ssisExpression,
            SsisAssignmentTask task,
            IOrchestratorTaskTranslationContext context,
            SsisExprSource parsedAst)
        {
            // The translated expression becomes the only column of a SELECT with no FROM clause,
            // so the expression is evaluated for its effect and its result is discarded.
            var sqlExpression = ConvertExpressionToSql(
                ssisExpression,
                task,
                context,
                parsedAst);

            // Wrap in SELECT expression
            return Sql.StatementWithTermination(
                Sql.Select(
                    Sql.SelectBody(
                        columns: new SqlExpr[] { sqlExpression })),
                true);
        }

        /// <summary>
        /// Converts a SSIS expression to SQL, delegating to shared SsisExpressionHelper.
        /// </summary>
        private SqlExpr ConvertExpressionToSql(
            SsisExprExpression ssisExpression,
            SsisAssignmentTask task,
            IOrchestratorTaskTranslationContext translationContext,
            SsisExprSource parsedAst)
        {
            // The closure captures the task and the translation context, so the shared helper can
            // report issues without knowing which task it is translating.
            var issueReporter = new Func<SqlCompound, IssueName, object[], SqlCompound>(
                (compound, issue, args) => this.AddTaskIssue(compound, issue, task, translationContext, args));
            // The system variable resolver is built from the task's full name, so system variable
            // references are resolved relative to this specific task.
            return SsisExpressionHelper.TranslateExpressionForControlFlow(
                ssisExpression,
                issueReporter,
                parsedAst,
                translationContext.OrchestrationContext,
                systemVariableResolver: SsisPackageEventHandlerSql.CreateSystemVariableResolver(task.FullName));
        }
    }
}
