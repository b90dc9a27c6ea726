/*
 * Base class for workspace tasks that update or inspect each source item. It wraps the per-item
 * hooks with log scopes, step-numbered start and finish messages, and error handling. Subclasses
 * override UpdateItem to return a modified builder, or ProcessItem for work that returns nothing.
 * The async overrides call these hooks either in parallel or one at a time under a lock shared by
 * every subclass. Per-item exceptions are logged and turned into a default builder or a false
 * result instead of being rethrown.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Common.Tasks;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks;

public abstract class ItemsTaskBase : WorkspaceTask
{
    [TaskParam(Required = true)]
    protected readonly string projectId;

    protected override int Priority => 1;

    protected string TaskName { get; }

    /// <summary>
    /// parallelizeItemProcessing means that every file task will be run in parallel
    /// </summary>
    private readonly bool parallelizeItemProcessing;

    /// <summary>
    /// Static, so when processing is not parallelized it lets only one item run at a time across
    /// all ItemsTaskBase instances in the process, not just within one task.
    /// </summary>
    private static readonly object LockObj = new();
    private readonly Contracts.Tasks.ITaskCountManager taskCount;

    protected ItemsTaskBase(string taskName, bool parallelizeItemProcessing)
    {
        // Assigns this task's Logger to the shared static helper, replacing whatever a previously
        // constructed task set.
        LoggerHelper.Logger = Logger;
        // Supplies the current and total step numbers shown in the STARTED and COMPLETED messages.
        taskCount = TaskCountManager.GetTaskCount();
        TaskName = taskName;
        this.parallelizeItemProcessing = parallelizeItemProcessing;
    }

    /// <summary>
    /// The default returns the builder unchanged after the type check. Overrides must return an
    /// AstSourceBuilder, because RunTasksFromReusedBuilder casts the result back to that type.
    /// </summary>
    public virtual RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
    {
        if (item is not AstSource)
        {
            throw new Exception(
                $"[SMA] IAstSource of {item.Name} can't be cast to AstSource."
            );
        }

        return builder;
    }

    public virtual void ProcessItem(IAstSource item)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Task<bool> BeforeExecuteAsync()
    {
        Logger?.LogInformation(
            $"[SMA] Step {taskCount.CurrentTaskNumber}/{taskCount.TotalTaskCount} - {TaskName}: STARTED"
        );
        return base.BeforeExecuteAsync();
    }

    protected override Task<RepositoryItemBuilder> UpdateItemAsync(
        Row itemRow,
        IAstSource item
    )
    {
        try
        {
            var startMessage = $"[SMA] START {TaskName} of '{item.Name}'";
            Logger?.OpenLogScope(startMessage, item.Name);
            PrintLog(1, startMessage);

            // An item that is not an AstSource throws here. The catch logs the error and the task
            // returns a default builder.
            var source = (AstSource)item;
            AstSourceBuilder itemBuilder;
            if (parallelizeItemProcessing)
            {
                itemBuilder = RunTasksFromReusedBuilder(item, source);
            }
            else
            {
                // If we are adding to a builder that is shared by all the tasks, then the
                // itemBuilder has to be created and updated within the lock, so we are guaranteed that we are always
                // starting a new builder.
                lock (LockObj)
                {
                    itemBuilder = RunTasksFromReusedBuilder(item, source);
                }
            }

            return Task.FromResult<RepositoryItemBuilder>(itemBuilder);
        }
        catch (Exception e)
        {
            Logger?.LogError(
                e,
                "[SMA] An unexpected error occurred processing file '" + item.Name + "'"
            );
            return Task.FromResult<RepositoryItemBuilder>(default);
        }
        finally
        {
            var finishMessage = $"[SMA] FINISH {TaskName} of '{item.Name}'";
            Logger?.CloseLogScope(finishMessage, item.Name);
            PrintLog(1, finishMessage);
        }
    }

    protected override Task ProcessItemAsync(Row itemRow, IAstSource item)
    {
        try
        {
            // The item may be null here, hence the null-conditional accesses; ProcessItem still
            // receives it as is.
            var startMessage = $"[SMA] START {TaskName} of '{item?.Name}'";
            Logger?.OpenLogScope(startMessage, item?.Name);
            PrintLog(1, startMessage);

            if (parallelizeItemProcessing)
            {
                ProcessItem(item);
            }
            else
            {
                lock (LockObj)
                {
                    ProcessItem(item);
                }
            }

            return SuccessfulTask;
        }
        catch (Exception processInventoriesException)
        {
            Logger?.LogError(
                processInventoriesException,
                "[SMA] An unexpected error occurred updating file '" + item?.Name + "'"
            );
            // A failure returns a task holding false, while success returns SuccessfulTask.
            return Task.FromResult(false);
        }
        finally
        {
            var finishMessage = $"FINISH {TaskName} of '{item?.Name}'";
            Logger?.CloseLogScope(finishMessage, item?.Name);
            PrintLog(1, finishMessage);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Task AfterExecuteAsync()
    {
        Logger?.LogInformation(
            $"[SMA] Step {taskCount.CurrentTaskNumber}/{taskCount.TotalTaskCount} - {TaskName}: COMPLETED"
        );
        return base.AfterExecuteAsync();
    }

    protected void PrintLog(int indentationLevel, string message)
    {
        var indentMessage = Contracts.Logging.ILoggerScope.IndentMessage(indentationLevel, message);
        Logger?.LogInformation(indentMessage);
    }

    /// <summary>
    /// Each call builds a fresh builder from the source, so no builder state carries over from one
    /// item to the next.
    /// </summary>
    private AstSourceBuilder RunTasksFromReusedBuilder(IAstSource item, AstSource source)
    {
        var builder = source.ToBuilder();
        return (AstSourceBuilder)UpdateItem(item, ref builder);
    }
}
