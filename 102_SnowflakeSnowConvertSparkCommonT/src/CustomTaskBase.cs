/*
 * Base class for tasks that wraps the subclass's synchronous ExecuteTask in start and completion
 * logging and turns thrown exceptions into a false result. Step numbers in the log come from a
 * task counter obtained at construction. GetAndRegisterIssue looks up an issue by code and
 * registers it under the task's projectId.
 */
using System.Threading.Tasks;
using Miberia.Common.Contracts;
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks
{
    public abstract class CustomTaskBase : Miberia.Common.Tasks.EFCustomTask, ITask
    {
        private readonly ITaskCountManager taskCount;
        public string TaskName { get; private set; }
        public abstract bool ExecuteTask();

        /// <summary>
        /// Assigns the static LoggerHelper.Logger, so each constructed task replaces the logger
        /// that LoggerHelper uses.
        /// </summary>
        protected CustomTaskBase(string taskName) : base(taskName, false)
        {
            LoggerHelper.Logger = Logger;
            taskCount = TaskCountManager.GetTaskCount();
            TaskName = taskName;
        }

        /// <summary>
        /// These required task parameters are used together by GetAndRegisterIssue.
        /// </summary>
        [TaskParam(Required = true)]
        protected string projectId;
        [TaskParam(Required = true)]
        protected IIssueManager issueManager;
        [TaskParam(Required = true)]
        protected IIssueResources issueResources;

        protected override int Priority => 1;

        [ExcludeFromCodeCoverage]
        protected override Task<bool> BeforeExecuteAsync()
        {
            Logger?.LogInformation($"[SMA] Step {taskCount.CurrentTaskNumber}/{taskCount.TotalTaskCount} - {TaskName}: STARTED");
            return base.BeforeExecuteAsync();
        }

        [ExcludeFromCodeCoverage]
        protected override Task<bool> ExecuteAsync()
        {
            try
            {
                // ExecuteTask runs synchronously; its result is wrapped in an already completed
                // task.
                return Task.FromResult(ExecuteTask());
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported as a false result instead of being rethrown.
                Logger?.LogError(ex, $"[SMA] An unexpected error occurred in task '{TaskName}'");
                return Task.FromResult(false);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Task AfterExecuteAsync()
        {
            Logger?.LogInformation($"[SMA] Step {taskCount.CurrentTaskNumber}/{taskCount.TotalTaskCount} - {TaskName}: COMPLETED");
            return base.AfterExecuteAsync();
        }

        /// <summary>
        /// Looks up the issue by code, registers it for projectId with the given format arguments
        /// and null for two other arguments, and returns the string RegisterIssue produces.
        /// </summary>
        protected string GetAndRegisterIssue(string issueCode, params object[] args)
        {
            var issue = issueResources.GetIssue(issueCode);
            return issueManager.RegisterIssue(issue, projectId, null, null, args: args);
        }
    }
}
