/*
 * Routes variable handling for an orchestrator task to the first imported wrapper whose
 * IsApplicable accepts the task, and returns that wrapper's statements. Each of the four public
 * methods repeats this selection on its own. When no wrapper matches, WrapWithVariables hands back
 * the task's statements unchanged and the other three return an empty sequence. Exceptions thrown
 * by the chosen wrapper during the call are logged with the wrapper type, task type and task name,
 * then swallowed. The method then returns that same no-wrapper result, so translation of the task
 * can go on.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorVariableWrappers;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    [Export(typeof(ITaskVariableWrapperService))]
    public class TaskVariableWrapperService : ITaskVariableWrapperService
    {
        /// <summary>
        /// Wrappers supplied through MEF; enumeration order decides which applicable wrapper wins
        /// when more than one accepts a task.
        /// </summary>
        private readonly IEnumerable<IOrchestratorTaskVariableWrapper> wrappers;
        private readonly ILogger logger;

        [ImportingConstructor]
        public TaskVariableWrapperService(
            [ImportMany] IEnumerable<IOrchestratorTaskVariableWrapper> wrappers,
            ILogger logger)
        {
            // A null import becomes an empty sequence, so FirstOrDefault below never sees null and
            // every task takes the no-wrapper path.
            this.wrappers = wrappers ?? Enumerable.Empty<IOrchestratorTaskVariableWrapper>();
            this.logger = logger;
        }

        /// <summary>
        /// Wraps the provided task statements with variable handling logic
        /// by delegating to the appropriate wrapper.
        /// </summary>
        /// <param name="taskStatements">The original SQL statements.</param>
        /// <param name="task">The Orchestrator task being wrapped.</param>
        /// <param name="context">The translation context.</param>
        /// <returns>Wrapped statements with variable logic, or original if no wrapper found.</returns>
        public IEnumerable<ISqlStatement> WrapWithVariables(
            IEnumerable<ISqlStatement> taskStatements,
            IOrchestratorTask task,
            IOrchestratorTaskTranslationContext context)
        {
            // IsApplicable is asked of each wrapper in order and stops at the first true, so a
            // wrapper after it is never consulted for this task.
            var wrapper = wrappers.FirstOrDefault(q => q.IsApplicable(task));
            if (wrapper == null)
            {
                // The caller's own sequence instance comes back, not a copy.
                return taskStatements;
            }

            try
            {
                return wrapper.WrapWithVariables(
                    taskStatements,
                    task,
                    context);
            }
            catch (Exception ex)
            {
                // Named placeholders let structured logging keep wrapper type, task type and task
                // name as separate fields.
                logger.LogError(
                    ex,
                    "Variable wrapper {WrapperType} failed for task {TaskType} '{TaskName}'.",
                    wrapper.GetType().Name,
                    task.GetType().Name,
                    task.Name);
                // Falling back to the unwrapped statements keeps the task's SQL even though its
                // variable handling is lost.
                return taskStatements;
            }
        }

        /// <summary>
        /// Same selection and fallback as above, but with no wrapper or on failure the result is
        /// empty rather than the input.
        /// </summary>
        public IEnumerable<ISqlStatement> GetVariableReassignments(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        {
            var wrapper = wrappers.FirstOrDefault(q => q.IsApplicable(task));
            if (wrapper == null)
            {
                return Enumerable.Empty<ISqlStatement>();
            }

            try
            {
                return wrapper.GetVariableReassignments(task, context);
            }
            catch (Exception ex)
            {
                logger.LogError(
                    ex,
                    "Variable wrapper {WrapperType} failed to generate reassignments for task {TaskType} '{TaskName}'.",
                    wrapper.GetType().Name,
                    task.GetType().Name,
                    task.Name);
                return Enumerable.Empty<ISqlStatement>();
            }
        }

        /// <summary>
        /// Mirrors GetVariableReassignments, delegating to the wrapper's update generation.
        /// </summary>
        public IEnumerable<ISqlStatement> GetVariableUpdates(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        {
            var wrapper = wrappers.FirstOrDefault(q => q.IsApplicable(task));
            if (wrapper == null)
            {
                return Enumerable.Empty<ISqlStatement>();
            }

            try
            {
                return wrapper.GetVariableUpdates(task, context);
            }
            catch (Exception ex)
            {
                logger.LogError(
                    ex,
                    "Variable wrapper {WrapperType} failed to generate updates for task {TaskType} '{TaskName}'.",
                    wrapper.GetType().Name,
                    task.GetType().Name,
                    task.Name);
                return Enumerable.Empty<ISqlStatement>();
            }
        }

        /// <summary>
        /// Mirrors the two methods above, delegating to the wrapper's declaration generation.
        /// </summary>
        public IEnumerable<ISqlStatement> GetVariableDeclarations(IOrchestratorTask task, IOrchestratorTaskTranslationContext context)
        {
            var wrapper = wrappers.FirstOrDefault(q => q.IsApplicable(task));
            if (wrapper == null)
            {
                return Enumerable.Empty<ISqlStatement>();
            }

            try
            {
                return wrapper.GetVariableDeclarations(task, context);
            }
            catch (Exception ex)
            {
                logger.LogError(
                    ex,
                    "Variable wrapper {WrapperType} failed to generate declarations for task {TaskType} '{TaskName}'.",
                    wrapper.GetType().Name,
                    task.GetType().Name,
                    task.Name);
                return Enumerable.Empty<ISqlStatement>();
            }
        }
    }
}
