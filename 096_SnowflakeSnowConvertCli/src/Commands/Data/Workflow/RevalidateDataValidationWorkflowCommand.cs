/*
 * Creates a re-validation workflow in Snowflake from a named parent validation workflow, can wait
 * for it to finish, and writes its results and CSV reports. ExecuteCommandAsync adds
 * shutdown-signal listening only when a local worker or orchestrator is started, then calls
 * RevalidateAsync. RevalidateAsync checks the inputs and builds a delegate around
 * CreateAndMaybeWatchAsync, which it wraps with worker and orchestrator startup. Watching goes
 * through the orchestrator's WatchJobAsync, either with a live progress display or silently when
 * the JSON envelope is active. Results are then written and reports are saved under the project
 * root.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

public class RevalidateDataValidationWorkflowCommand : SnowflakeSimpleCommandBase<RevalidateWorkflowSettings>
{
    private readonly IDatabaseOperationsFactory _databaseOperationsFactory;
    private readonly IDewService _workerManager;
    private readonly IOrchestratorService _orchestratorService;
    /// <summary>
    /// Used to watch the workflow, stop polling on cancellation, name the report directory and
    /// write the detail reports.
    /// </summary>
    private readonly CloudDataValidationOrchestrator _orchestrator;
    /// <summary>
    /// Only a CloudDataValidationWriter gets a status header, a live display and console results;
    /// any other writer is only given results while the JSON envelope is active.
    /// </summary>
    private readonly IResultWriter<CloudDataValidationOptions, CloudDataValidationState> _writer;
    private readonly CloudDataValidationCsvReportWriter _reportWriter;

    /// <summary>
    /// Listens for shutdown signals when combined-mode services are started.
    /// </summary>
    internal Func<CancellationToken, ShutdownSignalScope> ListenForShutdownSignals { get; set; } =
        ShutdownSignalScope.Listen;

    public RevalidateDataValidationWorkflowCommand(
        CommandDependencies dependencies,
        IDatabaseOperationsFactory databaseOperationsFactory,
        IDewService workerManager,
        IOrchestratorService orchestratorService,
        CloudDataValidationOrchestrator orchestrator,
        IResultWriter<CloudDataValidationOptions, CloudDataValidationState> writer,
        CloudDataValidationCsvReportWriter reportWriter
    )
        : base(dependencies)
    {
        _databaseOperationsFactory = databaseOperationsFactory;
        _workerManager = workerManager;
        _orchestratorService = orchestratorService;
        _orchestrator = orchestrator;
        _writer = writer;
        _reportWriter = reportWriter;
    }

    /// <summary>
    /// Because no project is required, ProjectMetadata can be null; it is checked only when
    /// watching is needed.
    /// </summary>
    protected override bool RequiresProject => false;

    protected override string CommandName => "ValidateRevalidate";

    protected override object GetTelemetryPayloadForStartedEvent(RevalidateWorkflowSettings settings) =>
        new
        {
            workflow_name = settings.WorkflowName,
            watch = settings.Watch,
            start_worker = settings.StartWorker,
            start_orchestrator = settings.StartOrchestrator,
            recheck_schema = settings.RecheckSchema
        };

    protected override async Task<Results.Result> ExecuteCommandAsync(
        CommandContext context,
        RevalidateWorkflowSettings settings,
        CancellationToken cancellationToken
    )
    {
        // With no local service to start, the caller's token is used directly and no shutdown
        // scope is opened.
        if (!settings.StartWorker && !settings.StartOrchestrator)
        {
            return await RevalidateAsync(settings, cancellationToken);
        }

        // The scope's token reaches the wrapped services and the watch, so a shutdown signal stops
        // them; the scope is disposed once re-validation returns.
        using var shutdown = ListenForShutdownSignals(cancellationToken);
        return await RevalidateAsync(settings, shutdown.Token);
    }

    private async Task<Results.Result> RevalidateAsync(
        RevalidateWorkflowSettings settings,
        CancellationToken cancellationToken
    )
    {
        if (string.IsNullOrWhiteSpace(settings.WorkflowName))
        {
            // A blank or whitespace-only name fails before any Snowflake connection is opened.
            return Results.Result.Failure("CDV0011", ("workflowName", settings.WorkflowName));
        }

        if (!HasResolvedSnowflakeConnectionId)
        {
            return Results.Result.Failure("CNX0010");
        }

        // Either start flag implies watching, so --start-worker alone gives shouldWatch true.
        // Watching needs the project id, so the command fails here before anything is created.
        var shouldWatch = settings.Watch || settings.StartWorker || settings.StartOrchestrator;
        if (shouldWatch && ProjectMetadata is null)
        {
            Logger.LogError("Project metadata is not available in {CommandName}", GetType().Name);
            return Results.Result.Failure("PRJ0013");
        }

        if (settings.StartOrchestrator && !settings.StartWorker)
        {
            Console.Warning(
                "Remember to make sure at least one Data Exchange Worker is running and connected to the same Snowflake account."
            );
        }

        // The trimmed name is used both for the affinity lookup and for creation.
        var parentWorkflowName = settings.WorkflowName.Trim();
        // Innermost step of the chain. It turns the Result into a JobResult<bool> so the worker
        // and orchestrator helpers can wrap it, and falls back to a generic message when the error
        // has none.
        Func<Task<Jobs.Infrastructure.Common.Models.JobResult<bool>>> body = async () =>
        {
            var createAndWatchResult = await CreateAndMaybeWatchAsync(
                settings,
                parentWorkflowName,
                shouldWatch,
                cancellationToken
            );

            return createAndWatchResult.Ok
                ? Jobs.Infrastructure.Common.Models.JobResult<bool>.Success(true)
                : Jobs.Infrastructure.Common.Models.JobResult<bool>.Failure(
                    Jobs.Infrastructure.Common.Models.JobErrorKind.InternalError,
                    createAndWatchResult.Error?.Message ?? "Re-validation failed."
                );
        };

        string? parentAffinityId = null;
        // The affinity is looked up only when an orchestrator is started and is passed to it. A
        // failed lookup returns before any service starts. This opens its own operations instance,
        // separate from the one used for creation.
        if (settings.StartOrchestrator)
        {
            var initOpsForAffinity = await InitializeValidationOperationsAsync(cancellationToken);
            var affinityResult =
                await initOpsForAffinity.GetWorkflowAffinityByNameAsync(parentWorkflowName, cancellationToken);
            if (!affinityResult.Ok)
            {
                return Results.Result.Failure(affinityResult.Error);
            }

            parentAffinityId = affinityResult.Data;
        }

        if (settings.StartWorker)
        {
            // The worker wraps the body first and the orchestrator wraps the result, so the
            // orchestrator is the outermost layer: it starts, its readiness is awaited, then the
            // worker and the create-and-watch step run.
            body = DataEnvironmentSetup.WrapWithWorker<bool>(body, _workerManager, Console);
        }

        if (settings.StartOrchestrator)
        {
            var inner = body;
            body = DataEnvironmentSetup.WrapWithOrchestrator<bool>(
                async orchestratorExited =>
                {
                    // Waiting for readiness stops when the command is cancelled or when the
                    // orchestrator exits early, whichever comes first.
                    using var waitCancelled =
                        CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, orchestratorExited);
                    await DataEnvironmentSetup.WaitForOrchestratorReadyAsync(
                        _databaseOperationsFactory,
                        ResolvedSnowflakeCredentials,
                        Console,
                        waitCancelled.Token
                    );
                    return await inner();
                },
                _orchestratorService,
                Console,
                ResolvedSnowflakeConnectionId,
                parentAffinityId,
                cancellationToken
            );
        }

        // Any failure of the wrapped chain is reported as CDV0016 with the parent name; the inner
        // message stays inside the JobResult.
        var combinedResult = await body();
        return combinedResult.Ok
            ? Results.Result.Success()
            : Results.Result.Failure(
                "CDV0016",
                ("workflowName", parentWorkflowName)
            );
    }

    /// <summary>
    /// Creates the re-validation workflow under a spinner, passing the optional name and the
    /// schema-recheck flag. On failure it logs and returns the creation error. On success it
    /// reports what was created and, if asked, watches the workflow by the name returned from
    /// creation, because the requested name can be null.
    /// </summary>
    private async Task<Results.Result> CreateAndMaybeWatchAsync(
        RevalidateWorkflowSettings settings,
        string parentWorkflowName,
        bool watch,
        CancellationToken cancellationToken
    )
    {
        var operations = await InitializeValidationOperationsAsync(cancellationToken);

        var createResult = await Console.RunWithSpinnerAsync(
            $"Creating re-validation workflow from parent '{parentWorkflowName}'...",
            () => operations.CreateRevalidationWorkflowAsync(
                parentWorkflowName,
                settings.RevalidationWorkflowName,
                settings.RecheckSchema,
                cancellationToken
            )
        );

        if (!createResult.TryRead(out var created, out var createError))
        {
            Logger.LogError(
                "Failed to create re-validation workflow for parent {WorkflowName}: {Error}",
                parentWorkflowName,
                createError?.Message
            );
            return Results.Result.Failure(createError);
        }

        EmitCreationResult(created, parentWorkflowName);

        if (!watch)
        {
            return Results.Result.Success();
        }

        return await WatchRevalidationWorkflowAsync(created.RevalidationWorkflowName, cancellationToken);
    }

    /// <summary>
    /// Builds target operations from the resolved Snowflake credentials on every call and returns
    /// their cloud data validation part.
    /// </summary>
    private async Task<ICloudDataValidationOperations> InitializeValidationOperationsAsync(
        CancellationToken cancellationToken
    )
    {
        var factory = await _databaseOperationsFactory.CreateTargetOperationsAsync(
            ResolvedSnowflakeCredentials,
            cancellationToken
        );
        return factory.CloudDataValidation;
    }

    /// <summary>
    /// In JSON mode the ids go into the envelope result; otherwise they are printed to the console.
    /// </summary>
    private void EmitCreationResult(RevalidationWorkflowResult created, string parentWorkflowName)
    {
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(
                new
                {
                    parent_workflow_name = parentWorkflowName,
                    anchor_workflow_id = created.AnchorWorkflowId,
                    effective_parent_workflow_id = created.EffectiveParentWorkflowId,
                    revalidation_workflow_id = created.RevalidationWorkflowId,
                    revalidation_workflow_name = created.RevalidationWorkflowName
                }
            );
        }
        else
        {
            // The chain line is shown only when the effective parent id differs from the anchor
            // workflow id.
            if (created.EffectiveParentWorkflowId != created.AnchorWorkflowId)
            {
                Console.InfoLine(
                    "Chain resolution",
                    $"anchor workflow {created.AnchorWorkflowId} → effective parent {created.EffectiveParentWorkflowId}"
                );
            }

            Console.Success(
                $"Re-validation workflow created. ID: {created.RevalidationWorkflowId}, name: {created.RevalidationWorkflowName}"
            );
            Console.Spacing();
        }
    }

    private async Task<Results.Result> WatchRevalidationWorkflowAsync(
        string revalidationWorkflowName,
        CancellationToken cancellationToken
    )
    {
        // Checked again because this method reads ProjectId directly.
        if (ProjectMetadata is null)
        {
            Logger.LogError("Project metadata is not available in {CommandName}", GetType().Name);
            return Results.Result.Failure("PRJ0013");
        }

        var projectId = ProjectMetadata.ProjectId;
        var credentialsId = ResolvedSnowflakeConnectionId;

        var loadingOptions = new CloudDataValidationLoadingOptions
        {
            CredentialsId = credentialsId,
            WorkflowName = revalidationWorkflowName
        };

        // The header is written for a CloudDataValidationWriter before the output mode is chosen,
        // so it is written in JSON mode too.
        if (_writer is CloudDataValidationWriter headerWriter)
        {
            headerWriter.WriteStatusHeader(revalidationWorkflowName);
        }

        Results.Result<CloudDataValidationState> result;
        // In JSON mode, or with any other writer, the job is watched with a no-op callback until
        // it completes; no cancellation token is passed here.
        if (JsonEnvelope.IsActive)
        {
            result = await _orchestrator.WatchJobAsync(
                projectId,
                revalidationWorkflowName,
                loadingOptions,
                _ => { },
                awaitCompletion: true
            );
        }
        else if (_writer is CloudDataValidationWriter statusWriter)
        {
            result = await WatchWithLiveDisplayAsync(
                projectId,
                revalidationWorkflowName,
                loadingOptions,
                statusWriter,
                cancellationToken
            );
        }
        else
        {
            result = await _orchestrator.WatchJobAsync(
                projectId,
                revalidationWorkflowName,
                loadingOptions,
                _ => { },
                awaitCompletion: true
            );
        }

        // A watch failure is returned as is, and nothing is written or reported.
        if (!result.TryRead(out var result2, out var error))
        {
            return Results.Result.Failure(error);
        }

        if (JsonEnvelope.IsActive)
        {
            _writer.WriteResults(result2);
        }
        else if (_writer is CloudDataValidationWriter statusWriter)
        {
            statusWriter.WriteResults(result2);
        }

        // Report problems are turned into warnings inside this call, so success is returned even
        // when reports cannot be written.
        await WriteReportsIfPossibleAsync(revalidationWorkflowName, result2);

        return Results.Result.Success();
    }

    /// <summary>
    /// Runs the watch inside the writer's live display. Each state update redraws the progress, and
    /// the first terminal status completes the shared completion source. After the watch returns, a
    /// failed watch sets CDV0005 and a finished state sets success. On cancellation, polling for
    /// this workflow is stopped and the exception is rethrown.
    /// </summary>
    private async Task<Results.Result<CloudDataValidationState>> WatchWithLiveDisplayAsync(
        string projectId,
        string workflowName,
        CloudDataValidationLoadingOptions loadingOptions,
        CloudDataValidationWriter liveWriter,
        CancellationToken cancellationToken
    )
    {
        // Both the state callback and the code after the watch complete this; TrySetResult keeps
        // only the first result and ignores later ones.
        var completionSource = new TaskCompletionSource<Results.Result<CloudDataValidationState>>();

        var liveTask = liveWriter.WriteLiveUpdatesAsync(async ctx =>
        {
            var result = await _orchestrator.WatchJobAsync(
                projectId,
                workflowName,
                loadingOptions,
                jobState =>
                {
                    var state = jobState.Data;
                    ctx.UpdateTarget(CloudDataValidationWriter.BuildValidationProgressDisplay(state));

                    if (jobState.Status.IsTerminal())
                    {
                        completionSource.TrySetResult(Results.Result<CloudDataValidationState>.Success(state));
                    }
                },
                awaitCompletion: true
            );

            if (!result.Ok)
            {
                completionSource.TrySetResult(
                    Results.Result<CloudDataValidationState>.Failure(
                        "CDV0005",
                        ("workflowName", workflowName)
                    )
                );
                return;
            }

            if (result.TryRead(out var state, out _) && state.IsFinished)
            {
                completionSource.TrySetResult(Results.Result<CloudDataValidationState>.Success(state));
            }
        });

        try
        {
            // The live display must end before the result is read; both waits observe
            // cancellation.
            await liveTask.WaitAsync(cancellationToken);
            return await completionSource.Task.WaitAsync(cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // Stops the orchestrator's polling for this workflow so it does not keep running after
            // cancellation.
            _orchestrator.StopPollingStateChanges(projectId, workflowName);
            throw;
        }
    }

    /// <summary>
    /// Does nothing when there is no project root. Reports go to
    /// &lt;ProjectRoot&gt;/reports/data-validation/&lt;directory name from the orchestrator&gt;:
    /// first the summary CSVs, then the detail reports. Detail reports get CancellationToken.None,
    /// so cancellation does not cut them short. Any exception becomes a logged warning plus a
    /// WORKFLOW_REPORTS_FAILED warning, and the command does not fail.
    /// </summary>
    internal async Task WriteReportsIfPossibleAsync(string workflowName, CloudDataValidationState state)
    {
        if (ProjectRoot is null)
        {
            return;
        }

        var outputDir = Path.Combine(
            ProjectRoot,
            "reports",
            "data-validation",
            _orchestrator.GetReportDirectoryName(workflowName)
        );
        try
        {
            _reportWriter.WriteReports(outputDir, state);

            await ValidationResultDetailReports.WriteAsync(
                _reportWriter,
                _orchestrator,
                ResolvedSnowflakeConnectionId,
                outputDir,
                state,
                EmitWarning,
                CancellationToken.None
            );

            // The report location is printed only outside JSON mode.
            if (!JsonEnvelope.IsActive)
            {
                Console.Spacing();
                Console.InfoLine("Reports", outputDir);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(
                ex,
                "Failed to write CSV reports for re-validation workflow {WorkflowName}",
                workflowName
            );
            EmitWarning(
                "WORKFLOW_REPORTS_FAILED",
                WorkflowReportWarnings.ReportsFailedMessage(outputDir, ex)
            );
        }
    }
}
