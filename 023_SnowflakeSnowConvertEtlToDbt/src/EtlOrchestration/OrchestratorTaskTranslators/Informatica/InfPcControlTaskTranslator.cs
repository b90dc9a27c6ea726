using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica
{
    /// <summary>
    /// Exported under the same contract name that the constructor imports for the task emitter, so
    /// this translator is only picked up alongside that emitter set.
    /// </summary>
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IOrchestratorTaskTranslator))]
    public class InfPcControlTaskTranslator : InfPcTaskToSfTaskTranslator<InfPcControlTask>
    {
        /// <summary>
        /// Error code and name used for the declared exception in the emitted block; the raise
        /// statement refers to the exception by this same name.
        /// </summary>
        private const int ControlFailedExceptionCode = -20001;
        private const string ControlFailedExceptionName = "control_failed";

        [ImportingConstructor]
        public InfPcControlTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            [Import("InfPcToDbtAndSnowflakeScripting")]
            ISfCreateTaskEmitter sfCreateTaskEmitter,
            ITaskVariableWrapperService variableWrapperService)
            : base(issueCommentGenerator, sfCreateTaskEmitter, variableWrapperService)
        {
        }

        protected override void RegisterInitialAssessmentDetails(
            InfPcControlTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // Only Control tasks that do not raise keep the base class assessment; every other
            // one is reported as ETL ready here.
            if (!ShouldRaise(task, context))
            {
                base.RegisterInitialAssessmentDetails(task, context);
                return;
            }

            // This Control task raises its exception, so it is registered
            // as ETL ready together with its successors.
            context.OrchestratorAssessmentBuilder.RegisterSubtype(task.FullName, task.PlatformTaskType);
            context.OrchestratorAssessmentBuilder.RegisterStatus(task.FullName, EtlReplatformStatus.Ready);
            // Successors are registered here because this path returns without calling the base
            // registration.
            InfPcOrchestratorSuccessorsHelper.RegisterSuccessors(task, context);
        }

        protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
            InfPcControlTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // When no exception has to be raised, emit an annotated no-op;
            // otherwise emit a block that declares and raises the control exception.
            if (!ShouldRaise(task, context))
            {
                var noOp = Sql.NullStatement();
                var annotated = AddTaskIssue(noOp, Miberia.Snow.Issues.IssueName.OrchestratorModuleNotImplementedYet, task, context, "Control");
                return new[] { Sf.Stat(annotated, true) };
            }

            var raiseBlock = BuildRaiseBlock(task);
            return new[] { Sf.Stat(raiseBlock, true) };
        }

        /// <summary>
        /// Both RegisterInitialAssessmentDetails and CreateTaskSqlStatement call this, so the
        /// assessment status and the emitted code always agree.
        /// </summary>
        private bool ShouldRaise(InfPcControlTask task, IOrchestratorTaskTranslationContext context)
        {
            // A Control task that does not request a graph failure has nothing to raise.
            if (!task.RequestsGraphFailure)
                return false;

            // An unconditional When on the task's path takes over, so no exception is raised.
            return !InfPcUnconditionalWhenLink.PathEmitsUnconditionalWhen(task, context);
        }

        private static ISqlStatement BuildRaiseBlock(InfPcControlTask task)
        {
            var exceptionName = Sql.SimpleName(ControlFailedExceptionName);
            var exceptionDeclaration = Sf.ExceptionDeclaration(exceptionName,
                Sf.ExceptionData(
                    (SqlLiteral)ControlFailedExceptionCode,
                    Sql.Literal(EscapeLiteral($"Informatica Control task {task.Name} requested {task.ControlOption}"))));
            // The exception must be declared before it can be raised, so the raise is placed
            // inside a compound block that has its own DECLARE section.
            var declare = Sql.DeclareStatement(true,
                Sql.DeclarationItemList(
                    new[] { Sql.DeclarationItemWithSemiColon(exceptionDeclaration) }));
            var raise = Sql.Raise(new ISqlRaiseOption[] {
                Sql.SingleNameExpr(ControlFailedExceptionName) });
            return Sf.CompoundStat(declare, new ISqlStatement[] { Sf.Stat(raise, true) });
        }

        /// <summary>
        /// Doubles single quotes so a task name or control option holding a quote stays inside the
        /// SQL string literal, e.g. O'Brien becomes O''Brien.
        /// </summary>
        private static string EscapeLiteral(string value) => value.Replace("'", "''");
    }
}
