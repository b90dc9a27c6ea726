using System.Diagnostics.CodeAnalysis;

using Microsoft.Extensions.Logging;

using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.Cloud;
using Snowflake.SnowConvert.Results;

using Spectre.Console;
using Spectre.Console.Cli;
using Spectre.Console.Rendering;

using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Abstract base for status commands that read cached workflow state from the metadata database.
/// </summary>
public abstract class WorkflowStatusCommandBase<TOptions, TLoadingOptions, TState, TOperations>(
     CommandDependencies commandDependencies,
     CloudWorkflowOrchestratorBase<TOptions, TLoadingOptions, TState, TOperations> orchestrator,
     IResultWriter<TOptions, TState> writer,
     ConfigDisplayContext configDisplayContext)
     : SnowflakeSimpleCommandBase<WorkflowStatusSettings>(commandDependencies)
     where TOptions : class
     where TLoadingOptions : class
     where TState : class, Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces.ICloneable<TState>
     where TOperations : ICloudOperations
{
    /// <summary>
    /// Error code emitted when the workflow cannot be resolved from the local project settings.
    /// </summary>
    protected abstract string WorkflowNotFoundErrorCode { get; }

    /// <summary>
    /// Builds loading options for fetching workflow state from Snowflake.
    /// </summary>
    /// <param name="credentialsId">The Snowflake credentials ID.</param>
    /// <param name="workflowName">The workflow name.</param>
    /// <returns>The constructed loading options.</returns>
    protected abstract TLoadingOptions BuildLoadingOptions(string credentialsId, string workflowName);

    /// <summary>
    /// The metadata schema name (e.g. "SNOWCONVERT_QC_2025").
    /// </summary>
    protected abstract string MetadataSchema { get; }

    /// <summary>
    /// Writes the status command header (UpsertPanel with workflow metadata).
    /// </summary>
    /// <param name="workflowName">The workflow name.</param>
    protected abstract void DoWriteStatusHeader(string workflowName);

    /// <summary>
    /// Builds a renderable for live display from the current workflow state.
    /// </summary>
    /// <param name="state">The current workflow state.</param>
    /// <returns>A renderable to display in the Spectre.Console live display.</returns>
    protected abstract IRenderable BuildLiveDisplay(TState state);

    /// <summary>
    /// Creates a Spectre.Console live display context and runs the async poll loop.
    /// </summary>
    /// <param name="action">The async action to run with the live display context.</param>
    protected abstract Task RunLiveDisplayAsync(Func<LiveDisplayContext, Task> action);

    /// <summary>
    /// Writes the final formatted console output for a completed workflow state.
    /// Used in non-JSON mode as the human-readable counterpart of writer.WriteResults.
    /// </summary>
    /// <param name="state">The final workflow state.</param>
    protected abstract void WriteFinalStatus(TState state);

    /// <summary>
    /// Whether the state represents a finished workflow (for stopping poll).
    /// </summary>
    /// <param name="state">The state to check.</param>
    /// <returns>True if the workflow is finished.</returns>
    protected abstract bool IsStateFinished(TState state);

    /// <summary>
    /// Subdirectory under reports/{type}/ for CSV output (e.g. "downloads" or "workflow").
    /// </summary>
    protected abstract string ReportsSubdirectory { get; }

    /// <summary>
    /// Writes CSV reports for the completed workflow.
    /// </summary>
    /// <param name="outputDir">Absolute path to the output directory.</param>
    /// <param name="state">The final workflow state.</param>
    protected abstract Task WriteCsvReportsAsync(string outputDir, TState state);

    /// <summary>
    /// Gets the workflow orchestrator.
    /// </summary>
    protected CloudWorkflowOrchestratorBase<TOptions, TLoadingOptions, TState, TOperations> Orchestrator { get; } = orchestrator;

    /// <summary>
    /// Gets the console writer.
    /// </summary>
    protected IResultWriter<TOptions, TState> Writer { get; } = writer;

    /// <summary>
    /// Writes the status command header. Re-resolves connection identity from the now-set
    /// ResolvedSnowflakeConnectionId (which wasn't available during DI construction).
    /// </summary>
    /// <param name="workflowName">The workflow name.</param>
    protected void WriteStatusHeader(string workflowName)
    {
        // ResolvedSnowflakeConnectionId is set by the middleware between DI construction and ExecuteCommandAsync.
        // The console parameter captured at DI time may have identity resolved at that moment,
        // so we must re-resolve with the correct connection ID here.
        configDisplayContext.Identity = DataConnectionIdentity.For(
            ResolvedSnowflakeConnectionId, sourceConnection: null, metadataSchema: MetadataSchema, affinity: null);

        DoWriteStatusHeader(workflowName);
    }

    /// <summary>
    /// Post-processing after status is displayed (CSV reports). Override in derived classes.
    /// </summary>
    /// <param name="workflowName">The workflow name.</param>
    /// <param name="state">The final workflow state.</param>
    protected virtual async Task PostProcessAsync(string workflowName, TState state)
    {
        // Without a project folder there is nowhere to put reports, so post-processing is skipped
        // without any warning.
        if (ProjectRoot is null)
        {
            return;
        }

        // Reports go to {ProjectRoot}/reports/{ReportsSubdirectory}/{report directory for the
        // workflow}.
        var outputDir = Path.Combine(ProjectRoot, "reports", ReportsSubdirectory,
            Orchestrator.GetReportDirectoryName(workflowName));

        // Report failures are downgraded to a warning. The workflow status has already been shown,
        // so the command still succeeds.
        try
        {
            await WriteCsvReportsAsync(outputDir, state);
            // The reports path line is human-mode output only; printing it in JSON mode would
            // corrupt the envelope.
            if (!JsonEnvelope.IsActive)
            {
                Console.Spacing(1);
                Console.InfoLine("Reports", outputDir);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to write CSV reports");
            EmitWarning("WORKFLOW_REPORTS_FAILED", WorkflowReportWarnings.ReportsFailedMessage(outputDir, ex));
        }
    }

    /// <summary>
    /// Executes the workflow status command.
    /// </summary>
    /// <param name="context">The command context.</param>
    /// <param name="settings">The command settings.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Success with exit code 0 (workflow completed) or 1 (failed or still running).</returns>
    protected override async Task<Result> ExecuteCommandAsync(CommandContext context, WorkflowStatusSettings settings, CancellationToken cancellationToken)
    {
        if (!HasResolvedSnowflakeConnectionId)
        {
            return Result.Failure("CNX0010");
        }

        var credentialsId = ResolvedSnowflakeConnectionId;

        if (ProjectMetadata is null)
        {
            Logger.LogError("Project metadata is not available in {CommandName}", GetType().Name);
            return Result.Failure("PRJ0013");
        }

        // The null-forgiving operator assumes an existing project metadata record always carries a
        // ProjectId.
        var projectId = ProjectMetadata.ProjectId!;

        var workflowName = settings.WorkflowName;

        // The setting defaults to an empty string rather than null, so both cases are checked and
        // reported with the workflow-not-found code.
        if (string.IsNullOrEmpty(workflowName))
        {
            return Result.Failure(WorkflowNotFoundErrorCode, ("workflowName", "No workflow name was provided"));
        }

        var loadingOptions = BuildLoadingOptions(credentialsId, workflowName);

        // The header is written only after validation passes, so failures produce an error with no
        // partial header.
        WriteStatusHeader(workflowName);

        var fetchResult = settings.Watch
            ? await WatchWorkflowAsync(projectId, workflowName, loadingOptions)
            : await FetchStatusOnceAsync(projectId, workflowName, loadingOptions);

        // An early error means no state was retrieved, so nothing is written and no reports are
        // produced.
        if (!fetchResult.TryRead(out var finalState, out var earlyError))
        {
            return Result.Failure(earlyError);
        }

        return await CompleteWithFinalStateAsync(workflowName, finalState);
    }

    /// <summary>
    /// Outputs the workflow and runs post-processing (downloads or workflow assistant).
    /// </summary>
    /// <param name="workflowName">The workflow name.</param>
    /// <param name="state">The final workflow state.</param>
    /// <returns>Success or failure result.</returns>
    internal async Task<Result> CompleteWithFinalStateAsync(string workflowName, TState state)
    {
        // Exactly one representation of the state is emitted: the JSON envelope or the formatted
        // console view, never both.
        if (JsonEnvelope.IsActive)
        {
            Writer.WriteResults(state);
        }
        else
        {
            WriteFinalStatus(state);
        }

        // The state is already written at this point, so a failure here adds no second envelope,
        // and CSV reports are skipped for an unsuccessful state.
        var stateResult = EvaluateFinalState(state, workflowName);
        if (!stateResult.Ok)
        {
            return stateResult;
        }

        await PostProcessAsync(workflowName, state);
        return Result.Success();
    }

    /// <summary>
    /// Lets derived classes block command success when the retrieved workflow state is not successful.
    /// The state has already been emitted, so writing a failure envelope here would produce two envelopes.
    /// </summary>
    protected virtual Result EvaluateFinalState(TState state, string workflowName)
    {
        return Result.Success();
    }

    /// <summary>
    /// Fetches workflow status once without polling.
    /// </summary>
    private async Task<Result<TState>> FetchStatusOnceAsync(
        string projectId, string workflowName, TLoadingOptions loadingOptions)
    {
        // Passing false and a no-op callback gives a single read with no polling, so
        // StopPollingStateChanges is not needed here.
        return await Orchestrator.WatchJobAsync(projectId, workflowName, loadingOptions, _ => { }, false);
    }

    /// <summary>
    /// Watches a workflow with polling until it completes.
    /// </summary>
    private async Task<Result<TState>> WatchWorkflowAsync(
        string projectId, string workflowName, TLoadingOptions loadingOptions)
    {
        // In JSON mode no live display is drawn, so stdout holds only the result envelope.
        return JsonEnvelope.IsActive
            ? await WatchWithoutLiveDisplayAsync(projectId, workflowName, loadingOptions)
            : await WatchWithLiveDisplayAsync(projectId, workflowName, loadingOptions);
    }

    /// <summary>
    /// Watches a workflow using Spectre.Console live display (human mode).
    /// </summary>
    private async Task<Result<TState>> WatchWithLiveDisplayAsync(
        string projectId, string workflowName, TLoadingOptions loadingOptions)
    {
        // Continuations run asynchronously, so the await below does not resume on the polling
        // callback's thread and stop polling from inside it.
        var completionSource = new TaskCompletionSource<Result<TState>>(
            TaskCreationOptions.RunContinuationsAsynchronously);

        TState? latestState = default;

        // The live display stays open until the awaited action returns, so the action itself must
        // wait on completionSource; returning early would close the view while polling continues.
        await RunLiveDisplayAsync(async ctx =>
        {
            var watchResult = await Orchestrator.WatchJobAsync(projectId, workflowName, loadingOptions, jobState =>
            {
                var data = jobState.Data;
                latestState = data;
                ctx.UpdateTarget(BuildLiveDisplay(data));
                if (JobStatusExtensions.IsTerminal(jobState.Status))
                {
                    // TrySetResult is used because the callback, the returned result and the final
                    // check below can each try to complete the same source; only the first one
                    // wins and the rest are ignored.
                    completionSource.TrySetResult(Result<TState>.Success(data));
                }
            }, true);

            if (!watchResult.Ok)
            {
                Logger.LogError("Failed to watch workflow: {Error}", watchResult.Error?.Message);
                // A failed watch becomes a workflow-not-found failure and ends the display at
                // once; the orchestrator's own error message only goes to the log.
                completionSource.TrySetResult(Result<TState>.Failure(
                    WorkflowNotFoundErrorCode,
                    ("workflowName", workflowName)));
                return;
            }

            if (watchResult.TryRead(out var state, out _))
            {
                latestState = state;
                ctx.UpdateTarget(BuildLiveDisplay(state));

                if (IsStateFinished(state))
                {
                    completionSource.TrySetResult(Result<TState>.Success(state));
                }
            }

            // The callback may already have reported a finished state before WatchJobAsync
            // returned, so latestState is checked here as well. Without this, the await below
            // could wait for a terminal update that has already been delivered.
            if (latestState is not null && IsStateFinished(latestState))
            {
                completionSource.TrySetResult(Result<TState>.Success(latestState));
                Orchestrator.StopPollingStateChanges(projectId, workflowName);
                return;
            }

            // Wait for the background polling thread to deliver a finished state
            await completionSource.Task;
            Orchestrator.StopPollingStateChanges(projectId, workflowName);
        });

        return await completionSource.Task;
    }

    /// <summary>
    /// Watches a workflow without live display (JSON mode — stderr progress events handle progress).
    /// </summary>
    private async Task<Result<TState>> WatchWithoutLiveDisplayAsync(
        string projectId, string workflowName, TLoadingOptions loadingOptions)
    {
        // Continuations run asynchronously, so the await below does not resume on the polling
        // callback's thread and stop polling from inside it.
        var completionSource = new TaskCompletionSource<Result<TState>>(
            TaskCreationOptions.RunContinuationsAsynchronously);
        TState? latestState = default;

        var watchResult = await Orchestrator.WatchJobAsync(projectId, workflowName, loadingOptions, jobState =>
        {
            latestState = jobState.Data;
            if (JobStatusExtensions.IsTerminal(jobState.Status))
            {
                completionSource.TrySetResult(Result<TState>.Success(jobState.Data));
            }
        }, true);

        if (!watchResult.Ok)
        {
            Logger.LogError("Failed to watch workflow: {Error}", watchResult.Error?.Message);
            return Result<TState>.Failure(
                WorkflowNotFoundErrorCode,
                ("workflowName", workflowName));
        }

        if (watchResult.TryRead(out var state, out _))
        {
            latestState = state;
            if (IsStateFinished(state))
            {
                Orchestrator.StopPollingStateChanges(projectId, workflowName);
                return Result<TState>.Success(state);
            }
        }

        // This covers a terminal state that reached the callback while WatchJobAsync was still
        // running. The await below would otherwise block forever, since no later callback would
        // complete the source.
        if (latestState is not null && IsStateFinished(latestState))
        {
            Orchestrator.StopPollingStateChanges(projectId, workflowName);
            return Result<TState>.Success(latestState);
        }

        // Polling is stopped on every successful exit path, so a background poller is never left
        // running after the command returns.
        var result = await completionSource.Task;
        Orchestrator.StopPollingStateChanges(projectId, workflowName);
        return result;
    }
}
