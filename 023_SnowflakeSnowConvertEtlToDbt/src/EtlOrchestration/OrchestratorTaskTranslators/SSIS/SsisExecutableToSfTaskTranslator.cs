/*
 * Translates an SSIS executable into Snowflake SQL statements, either as a CREATE TASK of its own
 * or as statements nested inside an enclosing task's body. CreateSqlStatement enters an executable
 * scope on the shared SsisOrchestrationConversionContext, builds the statements and exits the
 * scope in a finally block, so the scope stack stays balanced even when translation throws. The
 * body is layered from the inside out: variable wrapping, boundary comments, OnError wrapping,
 * event handler calls, precedence guards, then the Disable property expression. Event handler
 * bodies become separate procedures, and the procedure names of package-level handlers are stored
 * on the context so other tasks can call them.
 */
using Zenletia.Common.AST;
using Microsoft.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.Dtsx.AST;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS
{
    /// <summary>
    /// Concrete SSIS translators share this pipeline. Only an SsisOrchestratorTask under an
    /// SsisOrchestrationConversionContext gets the scope, OnError and event handler handling; other
    /// tasks take the plain paths.
    /// </summary>
    public abstract class SsisExecutableToSfTaskTranslator<TOrchestratorTask, TContext> : OrchestratorTaskToSfTaskTranslator<TOrchestratorTask, TContext>
        where TOrchestratorTask : IOrchestratorTask
        where TContext : IOrchestratorTaskTranslationContext
    {
        /// <summary>
        /// Optional. When this or createProcedureEmitter is null, ProcessEventHandlerTasks emits no
        /// handler procedures.
        /// </summary>
        private readonly IEmbeddedOrchestrationTasksConverter? embeddedTasksConverter;
        private readonly ISfCreateProcedureEmitter? createProcedureEmitter;
        private readonly IIssueCommentGenerator issueCommentGenerator;
        private readonly ITaskVariableWrapperService taskVariableWrapperService;
        private readonly ISfCreateTaskEmitter createTaskEmitter;

        /// <summary>
        /// Exposes the optional converter to derived translators, which must handle null.
        /// </summary>
        protected IEmbeddedOrchestrationTasksConverter? EmbeddedTasksConverter => embeddedTasksConverter;

        protected SsisExecutableToSfTaskTranslator(
            IIssueCommentGenerator issueCommentGenerator,
            ISfCreateTaskEmitter createTaskEmitter,
            ITaskVariableWrapperService taskVariableWrapperService,
            IEmbeddedOrchestrationTasksConverter? embeddedTasksConverter = null,
            ISfCreateProcedureEmitter? createProcedureEmitter = null)
            : base(issueCommentGenerator, createTaskEmitter, taskVariableWrapperService)
        {
            this.issueCommentGenerator = issueCommentGenerator;
            this.taskVariableWrapperService = taskVariableWrapperService;
            this.createTaskEmitter = createTaskEmitter;
            this.embeddedTasksConverter = embeddedTasksConverter;
            this.createProcedureEmitter = createProcedureEmitter;
        }

        /// <summary>
        /// Entering an executable's scope while building this task's statements
        /// lets a nested OnError fall through to the enclosing container's
        /// handler. Event handler tasks are translated without a scope of their own.
        /// </summary>
        protected override ISqlStatement CreateSqlStatement(TOrchestratorTask task, TContext context)
        {
            // Event handler tasks, non-SSIS tasks and contexts without the SSIS conversion context
            // skip the scope, so they neither push onto the executable scope stack nor pop from
            // it.
            if (context.OrchestrationContext is not SsisOrchestrationConversionContext ssisContext || task is not SsisOrchestratorTask ssisTask || task is SsisEventHandlerTask)
            {
                return CreateSqlStatementInScope(task, context);
            }

            SsisExecutableScope scope = EnterExecutableScope(task, ssisTask, context, ssisContext);
            try
            {
                return CreateSqlStatementInScope(task, context);
            }
            finally
            {
                // Exit runs in finally, so a translation that throws still leaves the scope it
                // entered.
                SsisOnErrorHandlerWrapper.Exit(ssisContext, scope);
            }
        }

        private SsisExecutableScope EnterExecutableScope(
            TOrchestratorTask task,
            SsisOrchestratorTask ssisTask,
            TContext context,
            SsisOrchestrationConversionContext ssisContext)
        {
            // Only a task of its own gets pre- and post-execute callbacks. They are lambdas, so
            // the variable updates and reassignments are computed only when the OnError wrapper
            // calls them.
            var ownsTask = IsOwnSnowflakeTask(task, context);

            Func<IReadOnlyList<ISqlStatement>>? preExecute = null;
            Func<IReadOnlyList<ISqlStatement>>? postExecute = null;
            if (ownsTask)
            {
                preExecute = () => taskVariableWrapperService
                    .GetVariableUpdates(task, context)
                    .ToList();

                postExecute = () => taskVariableWrapperService
                    .GetVariableReassignments(task, context)
                    .ToList();
            }

            return SsisOnErrorHandlerWrapper.Enter(
                ssisContext,
                ssisTask,
                ownsTask,
                SsisTaskExceptionHandlerWrapper.CatchesFailure(task, context),
                preExecute,
                postExecute);
        }

        /// <summary>
        /// True only for a top-level task of a package that is not reusable; such a task becomes a
        /// CREATE TASK and handles its own variables. A nested task, or any task of a reusable
        /// package, is emitted inside another statement.
        /// </summary>
        private static bool IsOwnSnowflakeTask(TOrchestratorTask task, TContext context)
        {
            return context.IsTopLevel(task.FullName)
                && context is SsisControlFlowTaskTranslationContext { IsReusablePackage: false };
        }

        private ISqlStatement CreateSqlStatementInScope(TOrchestratorTask task, TContext context)
        {
            // The disabled check comes before everything else, so a disabled task gets neither
            // variable wrapping nor handlers nor guards.
            if (task is SsisOrchestratorTask ssisOrchestratorTask && ssisOrchestratorTask.IsDisabled)
            {
                return CreateDisabledTaskOutput(task, context);
            }

            if (IsOwnSnowflakeTask(task, context))
            {
                // Resets per-task flags before building a new CREATE TASK, so the new body starts
                // with neither the dynamic SQL variable nor the result array variable marked as
                // declared.
                context.DynamicSqlVariableDeclared = false;
                context.ResultArrayVariableDeclared = false;
                return GetCreateTaskStatementWithEventHandlers(task, context);
            }

            return GetNestedTaskStatement(task, context);
        }

        /// <summary>
        /// A disabled executable cannot run, so its translated body is kept only
        /// as comments on a statement that selects NULL. For a task of its own the
        /// statement becomes the task body; otherwise it is returned as it is.
        /// </summary>
        private ISqlStatement CreateDisabledTaskOutput(TOrchestratorTask task, TContext context)
        {
            var wrappedStatements = CreateTaskSqlStatement(task, context);

            // The no-op body is SELECT NULL, marked with the disabled-executable issue naming the
            // task.
            SqlSelect noOpBody = Sql.Select(Sql.SelectBody(null, new List<SqlExpr> { Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)) }, null));
            SqlSelect markedBody = AddTaskIssue(noOpBody, IssueName.SsisDisabledExecutable, task, context, task.FullName);

            // Each translated statement is pretty-printed and split on CR and LF with empty
            // entries dropped; each remaining line is trimmed and added as a comment on the no-op
            // statement.
            foreach (var statement in wrappedStatements)
            {
                var lines = CommonUtils.PrettyPrint(statement, null, true, false, null)
                    .Trim()
                    .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in lines)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        markedBody = NodeCommentsUtils.AddCommentInPosition(markedBody, default(CommentPos), line.Trim(), Sql, null, null);
                    }
                }
            }

            ISqlStatement noOpProcedure = Sf.Stat(markedBody);
            // The disabled task is recorded as NotReplatformed in the assessment.
            context.OrchestratorAssessmentBuilder.RegisterStatus(task.FullName, EtlReplatformStatus.NotReplatformed);

            // This is the same test as IsOwnSnowflakeTask, and it decides whether the no-op
            // becomes a CREATE TASK.
            return (context.IsTopLevel(task.FullName) && context is SsisControlFlowTaskTranslationContext { IsReusablePackage: false })
                ? createTaskEmitter.EmitCreateTaskStatement(task, context, [noOpProcedure], false)
                : noOpProcedure;
        }

        /// <summary>
        /// Builds the body of a task's own CREATE TASK. The translated statements are wrapped with
        /// variable declarations and updates, then OnError wrapping leaves the leading declarations
        /// outside. Handler calls, the precedence guard and the Disable guard follow in that order.
        /// </summary>
        protected ISqlStatement GetCreateTaskStatementWithEventHandlers(TOrchestratorTask task, TContext context)
        {
            var wrappedStatements = CreateTaskSqlStatement(task, context);
            var baseStatements = taskVariableWrapperService
                .WrapWithVariables(wrappedStatements, task, context)
                .ToArray();

            var statementsWithPostStatements = (IReadOnlyCollection<ISqlStatement>)baseStatements;
            // A task with an OnPreExecute or OnPostExecute handler gets no boundary comments; this
            // check also counts disabled handlers. If AddPostStatements returns null, the wrapped
            // statements are kept.
            if (!HasEventHandlers(task as SsisOrchestratorTask, "OnPreExecute", "OnPostExecute"))
            {
                statementsWithPostStatements = AddPostStatements(task, baseStatements, context) ?? baseStatements;
            }

            var guardedStatements = WrapOnErrorAfterDeclarations(task, context, statementsWithPostStatements)
                .ToList();

            var statementsWithEventHandlers = (task is SsisOrchestratorTask eventOrchestratorTask)
                ? WrapWithEventHandlerCalls(eventOrchestratorTask, context, guardedStatements)
                : guardedStatements;

            // For a top-level task of a package that is not reusable, ApplyNestedPrecedenceGuard
            // returns the statements unchanged.
            var disableWrappedStatements = WrapWithDisableExpression(
                task,
                context,
                ApplyNestedPrecedenceGuard(task, statementsWithEventHandlers, context));

            return createTaskEmitter.EmitCreateTaskStatement(task, context, disableWrappedStatements, true);
        }

        private IReadOnlyCollection<ISqlStatement> WrapOnErrorAfterDeclarations(
            TOrchestratorTask task,
            TContext context,
            IReadOnlyCollection<ISqlStatement> statements)
        {
            // The first statements are the declarations from WrapWithVariables and are kept ahead
            // of the OnError wrap. For example, 3 declarations and 10 statements leave 3 outside
            // and wrap 7. If the service reports more declarations than there are statements,
            // nothing is kept outside and all statements are wrapped.
            var declarationCount = taskVariableWrapperService
                .GetVariableDeclarations(task, context)
                .Count();

            if (declarationCount > statements.Count)
            {
                declarationCount = 0;
            }

            var materialized = statements.ToList();
            var wrapped = materialized.Take(declarationCount).ToList();
            wrapped.AddRange(WrapOnError(task, context, materialized.Skip(declarationCount).ToList()));
            return wrapped;
        }

        private IReadOnlyList<ISqlStatement> WrapOnError(
            TOrchestratorTask task,
            TContext context,
            IReadOnlyList<ISqlStatement> statements)
        {
            // Nothing is wrapped when the task has no scope, when its scope does not wrap with
            // OnError, or when the SSIS conversion context is absent.
            var scope = SsisOnErrorHandlerWrapper.FindScope(context, task);
            if (scope == null || !scope.WrapsWithOnError || context.OrchestrationContext is not SsisOrchestrationConversionContext ssisContext)
            {
                return statements;
            }

            var wrapped = SsisOnErrorHandlerWrapper.Wrap(ssisContext, scope, statements);
            // The issues are attached only when the wrap yields a single statement.
            if (wrapped.Count != 1 || wrapped[0] is not ISqlCompound call)
            {
                return wrapped;
            }

            // A forced execution result gets an issue, because the generated OnError chain
            // re-raises the failure whatever result is forced.
            if (task is SsisOrchestratorTask { ForceExecutionResult: { } forced })
            {
                call = AddTaskIssue(call, IssueName.SsisOnErrorHandlerForcedExecutionResultNotApplied, task, context,
                    $"ForceExecutionResult {forced} on '{SsisPackageEventHandlerSql.FailingComponentName(task.FullName)}' is not applied. The OnError handlers run, then the failure is re-raised, so the enclosing container and package fail as if the result were not forced.");
            }

            // An Execute Package task gets an issue: the handler chain sees this task's name as
            // the failing component, not the child executable.
            if (task is SsisExecuteOrchestratorTask)
            {
                call = AddTaskIssue(call, IssueName.SsisOnErrorHandlerForcedExecutionResultNotApplied, task, context,
                    $"Events raised inside the child package run the child's own handlers. A failure the child re-raises reaches this handler chain with System::SourceName '{SsisPackageEventHandlerSql.FailingComponentName(task.FullName)}' instead of the child executable that failed.");
            }

            // The annotated call replaces the single wrapped statement.
            return [(ISqlStatement)call];
        }

        /// <summary>
        /// Builds the statements for a task that sits inside another task's body. Without handler
        /// calls, the statements are OnError-wrapped, guarded and finished directly. With handler
        /// calls, non-parameter variables without expressions are reloaded from the control table
        /// before the statements and written back after them. The OnError wrap then goes inside the
        /// handler calls.
        /// </summary>
        private ISqlStatement GetNestedTaskStatement(TOrchestratorTask task, TContext context)
        {
            var ssisTask = task as SsisOrchestratorTask;
            var statements = CreateTaskSqlStatement(task, context).ToList();
            statements = AddPostStatements(task, statements, context).ToList();

            // Without event handler calls the statements are guarded as they are.
            if (!HasEventHandlerCalls(ssisTask, context))
            {
                return FinishNestedStatement(task, context, ApplyNestedPrecedenceGuard(task, WrapOnError(task, context, statements), context));
            }

            List<ISqlStatement> allStatements = [];

            // Add variable reassignments at the beginning
            if (context is IContextWithVariables contextWithVars && contextWithVars.Variables.Any())
            {
                if (context.OrchestrationContext is SsisOrchestrationConversionContext ssisContext)
                {
                    // Counts, on the shared context, each nested task that gets a reload around
                    // handler calls.
                    ssisContext.VariableReloadCount++;
                }

                // Parameters are left out. Both generators below also skip variables defined by an
                // expression, so each reload has a matching write-back.
                var variables = contextWithVars.Variables.Where(v => !v.IsParameter).ToList();

                // Reload the variables from the control table before the task
                var reassignments = GenerateVariableReassignments(variables, context);

                // Write the variables back to the control table after the task
                var updates = GenerateVariableUpdates(variables, context);

                allStatements.AddRange(reassignments);
                allStatements.AddRange(statements);
                allStatements.AddRange(updates);
            }
            else
            {
                allStatements.AddRange(statements);
            }

            // ssisTask cannot be null here, since HasEventHandlerCalls returns false for a null
            // task. OnError is wrapped first, so the handler calls sit outside it.
            var eventGuardedStatements = WrapWithEventHandlerCalls(ssisTask!, context, WrapOnError(task, context, allStatements));
            return FinishNestedStatement(task, context, ApplyNestedPrecedenceGuard(task, eventGuardedStatements, context));
        }

        private ISqlStatement FinishNestedStatement(TOrchestratorTask task, TContext context, IReadOnlyList<ISqlStatement> statements)
        {
            IReadOnlyList<ISqlStatement> toDisable = statements;
            // A non-null result from the exception handler wrapper replaces the whole list with
            // that one statement.
            var handled = SsisTaskExceptionHandlerWrapper.WrapStatementsWithExceptionHandler(statements, task, context);
            if (handled is not null)
            {
                toDisable = [handled];
            }

            var disableWrapped = WrapWithDisableExpression(task, context, toDisable);
            // After the Disable guard, a single statement is returned as it is, and several are
            // joined into one compound statement.
            return disableWrapped.Count == 1
                ? disableWrapped[0]
                : Sf.Stat(Sql.CompoundStat(disableWrapped.ToArray()));
        }

        private IReadOnlyList<ISqlStatement> WrapWithDisableExpression(
            TOrchestratorTask task,
            TContext context,
            IReadOnlyList<ISqlStatement> statements)
        {
            // Only a Disable property expression on a non-empty body changes anything; otherwise
            // the statements pass through.
            if (task is not SsisOrchestratorTask ssisTask
                || !ssisTask.PropertyExpressions.TryGetValue("Disable", out var expression)
                || statements.Count == 0)
            {
                return statements;
            }

            // When the expression translates, the body runs under BuildUnlessIf with it as
            // condition. Otherwise the body is kept unguarded and the first statement carries the
            // not-translated issue.
            var condition = TranslateDisableExpression(task, context, expression);
            if (condition != null)
            {
                return [SsisPrecedenceExpressionGuardBuilder.BuildUnlessIf(condition, statements)];
            }

            var annotated = statements.ToList();
            if (annotated[0] is ISqlCompound first)
            {
                annotated[0] = (ISqlStatement)AddTaskIssue(first, IssueName.SsisDisableExpressionNotTranslated, task, context, "Disable");
            }
            else
            {
                // Without a statement to carry it, the issue is only registered.
                context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, IssueName.SsisDisableExpressionNotTranslated, "Disable");
            }

            return annotated;
        }

        /// <summary>
        /// For the task's own procedure a user variable is read from the control
        /// table; a variable defined by an expression leaves the Disable
        /// expression untranslated.
        /// </summary>
        private SqlExpr? TranslateDisableExpression(TOrchestratorTask task, TContext context, string expression)
        {
            // Set by the local reader when the expression reads a variable defined by its own
            // expression. That read yields a NULL literal and makes the whole result null, so the
            // caller treats the Disable expression as untranslated.
            var readsExpressionVariable = false;
            SqlExpr variableReader(EtlVariableDefinition variable)
            {
                if (variable.HasExpression)
                {
                    readsExpressionVariable = true;
                    return Sql.LiteralExpr(Sql.Literal("NULL", Miberia.AnsiSql.AST.LiteralKind.Null));
                }

                return VariableCodeGenerationHelper.CallToRetrieveVariableFromControlTable(
                    variable,
                    SsisToSnowflakeTypeMapper.Instance,
                    context.OrchestratorName,
                    true);
            }

            Func<EtlVariableDefinition, SqlExpr>? condition = IsOwnSnowflakeTask(task, context)
                ? variableReader
                : null;

            var translated = SsisExpressionHelper.TranslateControlFlowExpressionOrNull(
                expression,
                context.OrchestrationContext,
                SsisPackageEventHandlerSql.CreateSystemVariableResolver(task.FullName),
                variableResolver: condition);

            // A null return sends WrapWithDisableExpression to its untranslated branch.
            return readsExpressionVariable ? null : translated;
        }

        private static bool HasEventHandlers(SsisOrchestratorTask? task, params string[] eventTypes)
        {
            // Event types match case-insensitively. Unlike HasEventHandlerCalls, disabled handlers
            // count here.
            return task != null && task.EventHandlerTasks.Any(eh => eventTypes.Any(et => et.Equals(eh.EventType, StringComparison.OrdinalIgnoreCase)));
        }

        private static IEnumerable<ISqlStatement> GenerateVariableReassignments(IEnumerable<EtlVariableDefinition> variables, TContext context)
        {
            // Reloads each stored variable from the control table with its Snowflake type from the
            // SSIS type mapper and the orchestrator name.
            return variables
                .Where(v => !v.HasExpression)
                .Select(variable => VariableCodeGenerationHelper.CreateReloadFromControlTable(
                    variable,
                    SsisToSnowflakeTypeMapper.Instance,
                    context.OrchestratorName));
        }

        private static IEnumerable<ISqlStatement> GenerateVariableUpdates(IEnumerable<EtlVariableDefinition> variables, TContext context)
        {
            // Writes each stored variable back, identified by its constant reference and scope.
            return variables
                .Where(v => !v.HasExpression)
                .Select(variable => VariableCodeGenerationHelper.CreateUpdateControlVariableCall(
                    variable.ConstantReference,
                    variable.Scope));
        }

        /// <summary>
        /// True when the task has an enabled OnPreExecute or OnPostExecute
        /// handler of its own, or calls the package's OnPreExecute procedure.
        /// </summary>
        private static bool HasEventHandlerCalls(SsisOrchestratorTask? task, TContext context)
        {
            // For a null task both parts are false, so the whole result is false.
            return (task?.EventHandlerTasks.Any(eh =>
                    !eh.IsDisabled
                    && (eh.EventType.Equals("OnPreExecute", StringComparison.OrdinalIgnoreCase)
                        || eh.EventType.Equals("OnPostExecute", StringComparison.OrdinalIgnoreCase)))
                ?? false)
                || PackageOnPreExecuteProcedure(task, context) != null;
        }

        /// <summary>
        /// The package's OnPreExecute procedure, unless the task is inside a
        /// package-level event handler or an enclosing executable, up to the first
        /// event handler body, has an enabled OnPreExecute handler that does not
        /// propagate.
        /// </summary>
        private static string? PackageOnPreExecuteProcedure(SsisOrchestratorTask? task, TContext context)
        {
            // No package call for a null task, a non-SSIS context, a package without an
            // OnPreExecute procedure, or a task inside a package-level handler.
            if (task == null
                || context.OrchestrationContext is not SsisOrchestrationConversionContext ssisContext
                || string.IsNullOrEmpty(ssisContext.PackageOnPreExecuteProcedureName)
                || SsisPackageEventHandlerSql.IsInsidePackageLevelEventHandler(task.FullName))
            {
                return null;
            }

            // Scopes are walked in the context's order and the walk stops at the first event
            // handler body. Before that point, any scope whose task has an enabled OnPreExecute
            // handler that does not propagate suppresses the package call.
            foreach (var executableScope in ssisContext.ExecutableScopes)
            {
                if (executableScope.IsEventHandlerBody)
                {
                    break;
                }

                // Only the first enabled OnPreExecute handler of each scope's task is checked.
                var ownerHandler = executableScope.Task?.EventHandlerTasks
                    .FirstOrDefault(eh => eh.EventType.Equals("OnPreExecute", StringComparison.OrdinalIgnoreCase) && !eh.IsDisabled);
                if (ownerHandler != null && !SsisOnErrorHandlerWrapper.Propagates(ownerHandler))
                {
                    return null;
                }
            }

            return ssisContext.PackageOnPreExecuteProcedureName;
        }

        /// <summary>
        /// Surrounds the task's statements with calls to its OnPreExecute and
        /// OnPostExecute handlers, and to the package's OnPreExecute procedure
        /// when it applies.
        /// </summary>
        private static List<ISqlStatement> WrapWithEventHandlerCalls(
            SsisOrchestratorTask task,
            TContext context,
            IEnumerable<ISqlStatement> taskStatements)
        {
            // Resulting order: the task's own OnPreExecute call, the package OnPreExecute call,
            // the task statements, then the task's own OnPostExecute call.
            var result = new List<ISqlStatement>();

            AddEventHandlerCallIfExists(task, "OnPreExecute", result);

            var packagePreExecute = PackageOnPreExecuteProcedure(task, context);
            if (packagePreExecute != null)
            {
                result.Add(SsisPackageEventHandlerSql.CreateCall(
                    packagePreExecute,
                    SsisPackageEventHandlerSql.FailingComponentName(task.FullName),
                    task.DtsId));
                // An Execute Package task also sets HasUncalledPackageOnPreExecute on the shared
                // context after the call is added.
                if (task is SsisExecuteOrchestratorTask
                    && context.OrchestrationContext is SsisOrchestrationConversionContext ssisContext)
                {
                    ssisContext.HasUncalledPackageOnPreExecute = true;
                }
            }

            result.AddRange(taskStatements);

            AddEventHandlerCallIfExists(task, "OnPostExecute", result);

            return result;
        }

        private static void AddEventHandlerCallIfExists(
            SsisOrchestratorTask task,
            string eventType,
            ICollection<ISqlStatement> statements)
        {
            // Only the first handler of the event type is looked at. If that one is disabled, no
            // call is added, even when a later handler of the same type is enabled.
            var eventHandler = task.EventHandlerTasks.FirstOrDefault(eh => eh.EventType.Equals(eventType, StringComparison.OrdinalIgnoreCase));
            if (eventHandler != null && !eventHandler.IsDisabled)
            {
                statements.Add(SsisPackageEventHandlerSql.CreateCall(
                    SsisPackageEventHandlerSql.ProcedureName(eventHandler),
                    SsisPackageEventHandlerSql.FailingComponentName(task.FullName),
                    task.DtsId));
            }
        }

        /// <summary>
        /// Containers, and top-level tasks outside reusable packages, get boundary comments; other
        /// tasks get only a start comment. For a task of its own with variables, the list is taken
        /// as declarations, inner body, then updates, and only the inner body is commented.
        /// Example: 2 declarations, 1 update and 6 statements give Skip(2).Take(3), so the third to
        /// fifth statements get the comments.
        /// </summary>
        protected override IReadOnlyCollection<ISqlStatement> AddPostStatements(
            TOrchestratorTask task,
            IReadOnlyCollection<ISqlStatement> wrappedStatements,
            TContext context)
        {
            var isReusablePackageContext = context is SsisControlFlowTaskTranslationContext { IsReusablePackage: true };
            var addBoundaryComments = (task is SsisContainerTask) || (!isReusablePackageContext && context.IsTopLevel(task.FullName));
            if (!addBoundaryComments)
            {
                return TaskBoundaryCommentHelper.AddTaskStartComment(wrappedStatements, task.FullName);
            }

            // Find declarations and updates that are already in wrappedStatements
            var variableDeclarations = taskVariableWrapperService.GetVariableDeclarations(task, context).ToList();
            var variableUpdates = taskVariableWrapperService.GetVariableUpdates(task, context).ToList();
            var wrappedBaseCount = variableDeclarations.Count + variableUpdates.Count;

            // If no variables to worry about or if wrappedStatements doesn't have the expected structure, use old behavior
            if (wrappedBaseCount == 0 || wrappedStatements.Count < wrappedBaseCount || !IsOwnSnowflakeTask(task, context))
            {
                return TaskBoundaryCommentHelper.AddContainerBoundaryComments(wrappedStatements, task.FullName);
            }

            // Split: wrappedStatements = [declarations...] + [innerContent...] + [updates...]
            // Extract only the inner content, add boundary comments, and return with outer parts unchanged
            var innerContent = wrappedStatements.Skip(variableDeclarations.Count).Take(wrappedStatements.Count - variableDeclarations.Count - variableUpdates.Count).ToList();
            var innerWithComments = TaskBoundaryCommentHelper.AddContainerBoundaryComments(innerContent.AsReadOnly(), task.FullName);

            // Combine: outer declarations + boundary-commented inner + outer updates
            List<ISqlStatement> commentedStatements = [];
            // The outer parts come from the service's fresh lists, not from the entries of
            // wrappedStatements.
            commentedStatements.AddRange(variableDeclarations);
            commentedStatements.AddRange(innerWithComments);
            commentedStatements.AddRange(variableUpdates);
            return commentedStatements.AsReadOnly();
        }

        /// <summary>
        /// Leaves a task of its own untouched. For any other task, appends a SUCCESS status
        /// assignment when the tracker has a status variable, then combines the tracker's source
        /// condition with the precedence expression plan.
        /// </summary>
        private IReadOnlyList<ISqlStatement> ApplyNestedPrecedenceGuard(TOrchestratorTask task, IReadOnlyList<ISqlStatement> statements, TContext context)
        {
            if (context.IsTopLevel(task.FullName) && context is SsisControlFlowTaskTranslationContext { IsReusablePackage: false })
            {
                return statements;
            }

            List<ISqlStatement> guarded = [.. statements];
            var statusVariable = SsisPrecedenceStatusTracker.StatusVariable(task, context);
            if (statusVariable != null)
            {
                // Record the task's success for the constraints that follow.
                guarded.Add(SsisPrecedenceStatusTracker.SetStatus(statusVariable, "SUCCESS"));
            }

            var sourceCondition = SsisPrecedenceStatusTracker.Condition(task, context);
            var plan = SsisPrecedenceExpressionGuardBuilder.Plan(task, context, false);

            // A plan that blocks on an untranslated expression, or that has work but no body
            // condition, replaces the body with a blocked branch carrying the plan's issues.
            if (plan.BlockUntranslated || (plan.HasWork && plan.BodyCondition == null))
            {
                return [AnnotatePrecedenceGuard(SsisPrecedenceExpressionGuardBuilder.BuildBlockedBranch(guarded), task, context, plan)];
            }

            // With neither condition, the statements, status assignment included, are returned
            // without an IF.
            var condition = sourceCondition.AndIfPresent(plan.BodyCondition);
            if (condition == null)
            {
                return guarded;
            }

            var guardedStatement = SsisPrecedenceExpressionGuardBuilder.BuildInclusiveIf(condition, guarded);
            return [AnnotatePrecedenceGuard(guardedStatement, task, context, plan)];
        }

        private ISqlStatement AnnotatePrecedenceGuard(ISqlStatement statement, TOrchestratorTask task, TContext context, SsisPrecedenceExpressionGuardBuilder.GuardPlan plan)
        {
            // Issues appear as comments in the SQL only on a compound statement; otherwise they
            // are only registered in the assessment.
            if (statement is not ISqlCompound compound)
            {
                foreach (var (issue, args) in plan.Issues)
                {
                    context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issue, args);
                }

                return statement;
            }

            var annotated = compound;
            foreach (var (issue, args) in plan.Issues)
            {
                annotated = AddTaskIssue(annotated, issue, task, context, args);
            }

            // If the annotated node is not a statement, the statement without annotations is
            // returned.
            return annotated is ISqlStatement annotatedStatement ? annotatedStatement : statement;
        }

        protected override void RegisterInitialAssessmentDetails(TOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        {
            base.RegisterInitialAssessmentDetails(task, context);
            RegisterVariables(task, context.OrchestratorAssessmentBuilder);
            RegisterGraphInformation(task, context);
        }

        private static void RegisterGraphInformation(TOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        {
            // Finds the pipeline node by reference identity with the task, then collects the full
            // names of the targets of its outgoing edges.
            var node =
                context.OrchestratorPipeline.Nodes.FirstOrDefault(n => ReferenceEquals(n.Element, task));
            var successors = new List<string>();
            foreach (var outputEdge in context.OrchestratorPipeline.Edges)
            {
                if (outputEdge.From == node)
                {
                    successors.Add(outputEdge.To.Element.FullName);
                }
            }

            // The container id and the successor list are recorded only when present.
            if (context.OrchestrationContext?.CurrentContainerId != null)
            {
                context.OrchestratorAssessmentBuilder.RegisterAdditionalInfo(task.FullName, "controlFlowContainer", context.OrchestrationContext.CurrentContainerId);
            }

            if (successors.Count > 0)
            {
                context.OrchestratorAssessmentBuilder.RegisterAdditionalInfo(task.FullName, "successors", successors);
            }
        }

        private static void RegisterVariables(TOrchestratorTask orchestrator, IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
        {
            // Only an SSIS task with at least one variable registers its variables.
            if (orchestrator is SsisOrchestratorTask { Variables.Count: > 0 } ssisOrchestratorTask)
            {
                ssisOrchestratorTask.Variables.RegisterVariablesInAdditionalInfo(ssisOrchestratorTask.FullName, assessmentBuilder);
            }
        }

        protected void RegisterEventHandlersInAssessment(IEnumerable<SsisEventHandlerTask> eventHandlerTasks, IOrchestratorTaskTranslationContext context, SsisOrchestratorTask owner)
        {
            // A triggered handler is marked Full. Any other handler gets the raised-externally
            // issue and NotReplatformed. Every handler gets the EventHandler subtype.
            foreach (var eventHandlerTask in eventHandlerTasks)
            {
                if (!IsEventHandlerTriggered(eventHandlerTask, owner, context))
                {
                    context.OrchestratorAssessmentBuilder.RegisterEwi(eventHandlerTask.FullName, IssueName.SsisEventHandlerRaisedExternally);
                    context.OrchestratorAssessmentBuilder.RegisterStatus(eventHandlerTask.FullName, EtlReplatformStatus.NotReplatformed);
                }
                else
                {
                    context.OrchestratorAssessmentBuilder.RegisterStatus(eventHandlerTask.FullName, EtlReplatformStatus.Full);
                }
                context.OrchestratorAssessmentBuilder.RegisterSubtype(eventHandlerTask.FullName, "EventHandler");
            }
        }

        /// <summary>
        /// Emits one procedure per handler whose translated body is non-empty and adds it to
        /// context.AdditionalProcedures; a handler with an empty body produces nothing.
        /// </summary>
        protected void ProcessEventHandlerTasks(IEnumerable<SsisEventHandlerTask> eventHandlerTasks, IOrchestratorTaskTranslationContext context, SsisOrchestratorTask owner)
        {
            if (embeddedTasksConverter == null || createProcedureEmitter == null)
            {
                // No converter available - event handlers will not have procedures generated
                // They still show in assessment but won't have SQL translation
                return;
            }

            var ssisContext = context.OrchestrationContext as SsisOrchestrationConversionContext;
            foreach (var eventHandlerTask in eventHandlerTasks)
            {
                var note = UnforwardedEventNote(eventHandlerTask, owner);
                if (note is not null && ssisContext is not null)
                {
                    // Notes are keyed by the handler's full name, so a later note for the same
                    // name overwrites an earlier one.
                    ssisContext.UnforwardedEventNotes[eventHandlerTask.FullName] = note;
                }

                // Translate the event handler body to SQL statements
                var statements = TranslateEventHandlerBody(embeddedTasksConverter, eventHandlerTask, context, ssisContext);

                if (statements.Any())
                {
                    // Wrap with variables to declare
                    var wrappedStatements = taskVariableWrapperService.WrapWithVariables(statements, eventHandlerTask, context).ToList();

                    var isErrorEvent = SsisPackageEventHandlerSql.IsErrorEventType(eventHandlerTask.EventType);

                    // The event variables are bound from the handler's parameters.
                    wrappedStatements.InsertRange(0, SsisPackageEventHandlerSql.CreateHandlerVariableBindings(eventHandlerTask.EventType));

                    // The handler reports SUCCESS to its caller.
                    wrappedStatements.Add(Sql.StatementWithTermination(
                        Sql.ReturnStatement(Sql.LiteralExpr((SqlLiteral)"SUCCESS")), semicolon: true));

                    SfStat handlerStatement = Sf.Stat(Sql.CompoundStat(wrappedStatements));

                    var handlerProcedureName = SsisPackageEventHandlerSql.ProcedureName(eventHandlerTask);
                    ISqlStatement procedureStatement = createProcedureEmitter.EmitReusablePackageProcedureStatement(
                        handlerProcedureName,
                        [handlerStatement],
                        SsisPackageEventHandlerSql.CreateHandlerParameters(eventHandlerTask.EventType),
                        null);

                    ICompound eventHandlerProcedure = procedureStatement;
                    // At most one issue is attached, in this priority: not triggered, then an
                    // error handler that sets Propagate at runtime, then the unforwarded note.
                    if (!IsEventHandlerTriggered(eventHandlerTask, owner, context))
                    {
                        eventHandlerProcedure = issueCommentGenerator.AddIssueCommentToSqlNode(
                            procedureStatement,
                            (IssueName.SsisEventHandlerRaisedExternally, Array.Empty<object>()));
                    }
                    else if (isErrorEvent && SetsPropagateAtRuntime(eventHandlerTask))
                    {
                        // The design-time Propagate value is written as true or false in lower
                        // case.
                        var designTime = SsisOnErrorHandlerWrapper.Propagates(eventHandlerTask).ToString().ToLowerInvariant();
                        var message = $"A task in this handler sets System::Propagate at runtime. The generated handler chain uses the design-time value ({designTime}), so whether the enclosing handlers run does not follow the runtime value.";
                        context.OrchestratorAssessmentBuilder.RegisterEwi(eventHandlerTask.FullName, IssueName.SsisOnErrorHandlerForcedExecutionResultNotApplied, message);
                        eventHandlerProcedure = issueCommentGenerator.AddIssueCommentToSqlNode(
                            procedureStatement,
                            (IssueName.SsisOnErrorHandlerForcedExecutionResultNotApplied, new object[] { message }));
                    }
                    else if (note is not null)
                    {
                        context.OrchestratorAssessmentBuilder.RegisterEwi(eventHandlerTask.FullName, IssueName.SsisOnErrorHandlerForcedExecutionResultNotApplied, note);
                        eventHandlerProcedure = issueCommentGenerator.AddIssueCommentToSqlNode(
                            procedureStatement,
                            (IssueName.SsisOnErrorHandlerForcedExecutionResultNotApplied, new object[] { note }));
                    }

                    context.AdditionalProcedures.Add(eventHandlerProcedure);

                    // Receives the procedure with any issue comment attached.
                    RememberPackageLevelHandler(eventHandlerTask, handlerProcedureName, eventHandlerProcedure, context);
                }
            }
        }

        private static string? UnforwardedEventNote(SsisEventHandlerTask eventHandlerTask, SsisOrchestratorTask? owner)
        {
            // Disabled handlers get no note. A package-level OnPostExecute, which has no owner,
            // and an OnPreExecute or OnPostExecute on a container with inner tasks get a note that
            // the events of other executables do not call them.
            if (eventHandlerTask.IsDisabled)
            {
                return null;
            }

            var eventType = eventHandlerTask.EventType;
            if (owner == null && eventType.Equals("OnPostExecute", StringComparison.OrdinalIgnoreCase))
            {
                return "This handler runs for the package's own OnPostExecute event and for a top-level executable that fails. The OnPostExecute events that the other executables of the package and of its event handlers raise do not call it.";
            }

            if ((eventType.Equals("OnPreExecute", StringComparison.OrdinalIgnoreCase)
                    || eventType.Equals("OnPostExecute", StringComparison.OrdinalIgnoreCase))
                && owner is SsisContainerTask container
                && container.GetInnerTasks().Any())
            {
                return $"This handler runs only for the {eventType} event of '{SsisPackageEventHandlerSql.FailingComponentName(owner.FullName)}'. The {eventType} events that its child executables raise do not call it.";
            }

            return null;
        }

        private static List<ISqlStatement> TranslateEventHandlerBody(
            IEmbeddedOrchestrationTasksConverter embeddedTasksConverter,
            SsisEventHandlerTask eventHandlerTask,
            IOrchestratorTaskTranslationContext context,
            SsisOrchestrationConversionContext? ssisContext)
        {
            // Without the SSIS context, the body is translated without entering an event handler
            // body scope.
            if (ssisContext == null)
            {
                return embeddedTasksConverter.TranslateTasksToSnowflakeSql(eventHandlerTask, context, false).ToList();
            }

            // The body scope is exited in finally, so the enter stays balanced even if translation
            // throws.
            var scope = SsisOnErrorHandlerWrapper.EnterEventHandlerBody(ssisContext);
            try
            {
                return embeddedTasksConverter.TranslateTasksToSnowflakeSql(eventHandlerTask, context, false).ToList();
            }
            finally
            {
                SsisOnErrorHandlerWrapper.Exit(ssisContext, scope);
            }
        }

        // OnPreExecute and OnPostExecute handlers are always called; any other
        // handler only when the error handler wrapper invokes it.
        private static bool IsEventHandlerTriggered(
            SsisEventHandlerTask eventHandlerTask,
            SsisOrchestratorTask? owner,
            IOrchestratorTaskTranslationContext context)
        {
            if (eventHandlerTask.EventType.Equals("OnPreExecute", StringComparison.OrdinalIgnoreCase)
                || eventHandlerTask.EventType.Equals("OnPostExecute", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // IsInvoked is passed null when the orchestration context is not the SSIS one.
            return SsisOnErrorHandlerWrapper.IsInvoked(context.OrchestrationContext as SsisOrchestrationConversionContext, eventHandlerTask, owner);
        }

        /// <summary>
        /// Matches an assignment to System::Propagate in an expression.
        /// </summary>
        private static readonly Regex PropagateAssignment = new(@"@\[System::Propagate\]\s*=(?!=)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static bool SetsPropagateAtRuntime(SsisEventHandlerTask eventHandlerTask)
        {
            // Looks at every compound under each inner task, the task itself included. A script
            // project counts when its read-write variable list contains System::Propagate. An
            // expression task counts when its expression assigns @[System::Propagate] with a
            // single =, so a == comparison does not match.
            return eventHandlerTask.GetInnerTasks()
                .OfType<Zenletia.Common.AST.Compound>()
                .SelectMany(inner => inner.DescendentCompounds(false).Prepend(inner))
                .Any(node => node switch
                {
                    DtsxScriptProject { ReadWriteVariables: { HasValue: true } variables } => (variables.Value.Value.AsString() ?? string.Empty).Contains("System::Propagate", StringComparison.OrdinalIgnoreCase),
                    DtsxExpressionTaskObjectData { Expression.Value: var expression } => PropagateAssignment.IsMatch(expression.AsString() ?? string.Empty),
                    _ => false
                });
        }

        /// <summary>
        /// Records the procedure of an enabled package-level OnPreExecute or
        /// OnPostExecute handler on the conversion context.
        /// </summary>
        private static void RememberPackageLevelHandler(
            SsisEventHandlerTask eventHandlerTask,
            string procedureName,
            ICompound procedure,
            IOrchestratorTaskTranslationContext context)
        {
            // Only enabled package-level handlers are recorded. A later handler of the same type
            // replaces an earlier one.
            if (context.OrchestrationContext is not SsisOrchestrationConversionContext ssisContext
                || !SsisPackageEventHandlerSql.IsPackageLevel(eventHandlerTask.FullName)
                || eventHandlerTask.IsDisabled)
            {
                return;
            }

            if (eventHandlerTask.EventType.Equals("OnPostExecute", StringComparison.OrdinalIgnoreCase))
            {
                ssisContext.PackageOnPostExecuteProcedureName = procedureName;
            }
            else if (eventHandlerTask.EventType.Equals("OnPreExecute", StringComparison.OrdinalIgnoreCase))
            {
                // For OnPreExecute both the name and the procedure node are kept; for
                // OnPostExecute only the name.
                ssisContext.PackageOnPreExecuteProcedureName = procedureName;
                ssisContext.PackageOnPreExecuteProcedure = procedure;
            }
        }

        protected SqlExpr GetExpressionForVariableReference(string variableConstantReference, TOrchestratorTask task, TContext context)
        {
            // Callers that do not care whether a system variable was mapped discard that flag.
            return GetExpressionForVariableReference(variableConstantReference, task, context, out _);
        }

        /// <summary>
        /// Resolves an SSIS variable reference: a mapped system variable resolves
        /// through the system variable mapper, a variable defined by an expression
        /// becomes its translation, and anything else stays a named reference.
        /// </summary>
        protected SqlExpr GetExpressionForVariableReference(string variableConstantReference, TOrchestratorTask task, TContext context, out bool isMappedSystemVariable)
        {
            isMappedSystemVariable = false;
            var variableSsisReference = SsisVariableReferenceUtils.ConvertDbtConstantReferenceToSsisVariableReference(variableConstantReference);
            // The placeholder is the constant reference prefixed with a colon.
            var unsupported = Sql.SingleNameExpr(":" + variableConstantReference);
            var variable = context.OrchestrationContext.Variables.FirstOrDefault(varDef => varDef.ConstantReference == variableConstantReference);

            // StartTime resolves to the placeholder when the context records that the StartTime
            // run value was read.
            if (context.OrchestrationContext is SsisOrchestrationConversionContext dtsContext &&
                string.Equals(variableConstantReference, SsisSystemVariableMapper.StartTimeConstantReference, StringComparison.OrdinalIgnoreCase) &&
                dtsContext.RunValuesRead.Contains("StartTime"))
            {
                return unsupported;
            }

            // A mapped system variable wins. Otherwise result already holds a host parameter, the
            // placeholder marked with an issue, or the plain placeholder from
            // TryResolveSystemVariable.
            TryResolveSystemVariable(variableConstantReference, task, context, unsupported, out var result, out isMappedSystemVariable);
            if (isMappedSystemVariable)
            {
                return result;
            }

            // For a variable with an expression, the translation replaces result only if it is not
            // a fallback, so an expression that does not translate keeps the earlier result.
            if (variable?.HasExpression == true)
            {
                var expressionTranslation = SsisExpressionHelper.TranslateExpressionForControlFlow(
                    variableSsisReference,
                    context.OrchestrationContext,
                    ewiHandler: (compound, issueName, args)
                        => AddTaskIssue(compound, issueName, task, context, args),
                    systemVariableResolver: SsisPackageEventHandlerSql.CreateSystemVariableResolver(task.FullName));
                if (expressionTranslation is not null &&
                    !SsisExpressionHelper.IsFallbackExpression(expressionTranslation))
                {
                    result = expressionTranslation;
                }
            }

            return result;
        }

        /// <summary>
        /// A system variable the mapper knows but does not map to an expression
        /// becomes a host parameter of the procedure.
        /// </summary>
        protected bool TryResolveSystemVariable(
            string variableConstantReference,
            TOrchestratorTask task,
            TContext context,
            SqlExpr unsupportedPlaceholder,
            out SqlExpr resolved,
            out bool isMapped)
        {
            // Returns false only when the mapper does not recognize the reference at all. The
            // cases are tried in order: a mapped expression, then an unsupported kind, then a
            // known kind without an expression.
            var (kind, expression, isUnsupported) = SsisSystemVariableMapper.TryMapFromConstantReference(variableConstantReference, task.FullName);
            if (expression != null)
            {
                resolved = expression;
                isMapped = true;
                return true;
            }

            isMapped = false;
            if (isUnsupported)
            {
                // An unsupported system variable becomes the placeholder carrying
                // SsisSystemVariableNotMapped, with the kind as argument.
                resolved = AddTaskIssue(
                    unsupportedPlaceholder,
                    IssueName.SsisSystemVariableNotMapped,
                    task,
                    context,
                    kind!);
                return true;
            }

            if (kind != null)
            {
                // The host parameter is named by the constant reference itself.
                resolved = Sql.HostParameterName(Sql.SingleNameExpr(variableConstantReference));
                return true;
            }

            resolved = unsupportedPlaceholder;
            return false;
        }
    }
}
