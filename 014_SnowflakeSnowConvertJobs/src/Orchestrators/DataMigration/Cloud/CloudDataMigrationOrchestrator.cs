/*
 * Runs a cloud data migration as a job in two phases: starting it, then polling it. Starting
 * builds the target database operations from the stored credentials and makes sure the workflow
 * table is ready. It then either adopts a pre-created workflow or creates a new one, and records
 * the workflow name in the job state. Each poll resolves that name to a workflow id, runs four
 * progress queries concurrently and folds their per-table partition rows into one state snapshot.
 * ReactToStateChangeAsync maps that snapshot to a job status and returns whether polling should
 * continue.
 */
using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud;

/// <summary>
/// Orchestrator for cloud-based data migrations.
/// Manages migration workflow creation, status polling, and progress reporting.
/// </summary>
public class CloudDataMigrationOrchestrator(
    IJobManager<CloudDataMigrationState, CloudDataMigrationState> jobManager,
    ITelemetryService telemetryService,
    ICredentialsManager credentialsManager,
    IDatabaseOperationsFactory dbOperationsFactory,
    ILogger<JobOrchestratorBase<CloudDataMigrationOptions, CloudDataMigrationState, CloudDataMigrationState>>? logger = null)
    : CloudWorkflowOrchestratorBase<CloudDataMigrationOptions, CloudDataMigrationLoadingOptions, CloudDataMigrationState, ICloudDataMigrationOperations>(
        jobManager, telemetryService, credentialsManager, dbOperationsFactory, logger)
{
    /// <summary>
    /// Backing value for WorkflowEventType, kept as a constant so the event type string is defined
    /// once.
    /// </summary>
    private const string CloudDataMigrationWorkflowEventType = "data-migration";

    /// <summary>
    /// Type identifier for this job type, used in factory method.
    /// </summary>
    public override string JobType => "Cloud Data Migration";

    /// <summary>
    /// Service name used in error messages for cloud operations.
    /// </summary>
    protected override string ServiceName => "Data Migration Service";

    /// <summary>
    /// Workflow event type for this orchestrator.
    /// </summary>
    protected override string WorkflowEventType => CloudDataMigrationWorkflowEventType;

    /// <summary>
    /// Error message displayed when orchestrator infrastructure has not been set up.
    /// </summary>
    protected override string SetupNotCompletedError =>
        "Cloud data migration setup has not been completed. The WORKFLOW table was not found. Run 'scai data orchestrator setup' to set up the infrastructure before starting a migration.";

    /// <summary>
    /// Gets the workflow name prefix.
    /// </summary>
    public const string WorkflowNamePrefixValue = "DATA_MIGRATION_WORKFLOW_";

    /// <summary>
    /// Gets the workflow name prefix.
    /// </summary>
    protected override string WorkflowNamePrefix => WorkflowNamePrefixValue;

    /// <summary>
    /// Gets the cloud data migration operations from the database operations.
    /// </summary>
    protected override ICloudDataMigrationOperations GetCloudOperations(ITargetDatabaseOperations operations)
    {
        return operations.CloudDataMigration;
    }

    /// <summary>
    /// Starts the cloud data migration workflow and returns the initial state.
    /// </summary>
    protected override async Task<CloudDataMigrationState> StartJobAsync(
        CloudDataMigrationOptions options,
        JobContext<CloudDataMigrationState> jobContext)
    {
        // Operations come from the credentials named in the options and use the job's cancellation
        // token, so cancelling the job can interrupt both the readiness check and workflow
        // creation.
        var operations = await InitializeOperationsAsync(options.CredentialsId, jobContext.CancellationToken);
        var cloudOperations = GetCloudOperations(operations);

        // This runs before any workflow is adopted or created. The options decide whether the
        // service and orchestrator are started, and on which compute pool and warehouse.
        await EnsureWorkflowTableReadyAsync(
            cloudOperations,
            operations.Orchestrator,
            jobContext,
            startService: options.StartService,
            startOrchestrator: options.StartOrchestrator,
            computePool: options.ComputePool,
            warehouse: options.Warehouse);

        string workflowName;
        // A blank or whitespace-only PreCreatedWorkflowName counts as absent, so "  " leads to
        // creating a new workflow. An adopted workflow is still tracked as created, so both paths
        // emit the same telemetry.
        if (!string.IsNullOrWhiteSpace(options.PreCreatedWorkflowName))
        {
            workflowName = options.PreCreatedWorkflowName;
            Logger.LogInformation("Using pre-created workflow: {WorkflowName}", workflowName);
            TrackWorkflowCreated(jobContext, workflowName);
        }
        else
        {
            workflowName = await CreateWorkflowAsync(cloudOperations, options, jobContext);
        }

        // Polling locates the workflow by this name. The same Data object is returned as the job's
        // initial result.
        jobContext.State.Data.WorkflowName = workflowName;

        return jobContext.State.Data;
    }

    private async Task<string> CreateWorkflowAsync(
        ICloudDataMigrationOperations operations,
        CloudDataMigrationOptions options,
        JobContext<CloudDataMigrationState> jobContext)
    {
        // The name is fetched once, so the create call, the log, the telemetry and the return
        // value all use the same value.
        var workflowName = GetWorkflowName();

        // The message is reported before the remote call, so it is visible while creation is
        // running.
        jobContext.ReportProgress(s =>
        {
            s.Message = "Creating workflow...";
            return s;
        });

        await operations.CreateWorkflow(
            workflowName,
            options.SourcePlatformId,
            options.WorkflowConfiguration,
            jobContext.CancellationToken);

        Logger.LogInformation("Workflow created: {WorkflowName}", workflowName);

        // Tracking happens only after CreateWorkflow returns; if the call throws, nothing is
        // tracked and no name is returned.
        TrackWorkflowCreated(jobContext, workflowName);

        return workflowName;
    }

    /// <summary>
    /// Creates the initial state for the job.
    /// </summary>
    public override CloudDataMigrationState CreateInitialState(CloudDataMigrationOptions options)
    {
        // No workflow name is set yet because StartJobAsync fills it in. IsFinished starts false
        // so the job does not look done before the first poll.
        return new CloudDataMigrationState
        {
            Timestamp = DateTime.UtcNow,
            PreprocessedTables = 0,
            IsFinished = false
        };
    }

    /// <summary>
    /// Fetches current state of the workflow from the orchestrator and the target database.
    /// </summary>
    protected override async Task<Result<CloudDataMigrationState>> FetchStateAsync(
        string migrationProjectId,
        string jobId,
        CloudDataMigrationLoadingOptions loadingOptions)
    {
        // No job context is available here, so these calls use CancellationToken.None and cannot
        // be cancelled.
        var operations = await InitializeOperationsAsync(loadingOptions.CredentialsId, CancellationToken.None);
        var cloudOperations = GetCloudOperations(operations);

        // The progress views are keyed by workflow id, so the name is resolved first.
        if (await cloudOperations.ResolveWorkflowIdAsync(loadingOptions.WorkflowName) is not { } workflowId)
        {
            // An unknown name yields failure code DMG0005 with the name as its parameter.
            // ReactToStateChangeAsync treats that failure as retryable and keeps polling.
            return Result<CloudDataMigrationState>.Failure("DMG0005", ("workflowName", loadingOptions.WorkflowName));
        }

        // All four queries start before any await so they run concurrently against the same
        // workflow id.
        var tableStatusTask = cloudOperations.GetTablePartitionProgressAsync(workflowId);
        var workflowTask = cloudOperations.GetWorkflowStateAsync(workflowId, loadingOptions.WorkflowName);
        var errorRowsTask = cloudOperations.GetDataMigrationErrorsAsync(workflowId);
        var tableErrorRowsTask = cloudOperations.GetTableProgressWithExampleErrorsAsync(workflowId);

        // If any query throws, this await rethrows and no snapshot is built.
        await Task.WhenAll(tableStatusTask, workflowTask, errorRowsTask, tableErrorRowsTask);

        // The tasks are already complete, so these awaits only read results. A null table list
        // becomes empty, which makes every count and sum below come out as 0.
        var tableStatus = await tableStatusTask ?? [];
        var workflow = await workflowTask;
        var errorRows = await errorRowsTask;
        var tableProgressWithErrorsExampleRows = await tableErrorRowsTask;

        // Example: two tables with 3 and 5 partitions, one of them preprocessed, give TotalTables
        // 2, PreprocessedTables 1 and TotalPartitions 8. IsFinished is true for both the Finished
        // and Failed workflow statuses.
        var stateData = new CloudDataMigrationState
        {
            Timestamp = DateTime.UtcNow,
            WorkflowName = loadingOptions.WorkflowName,
            WorkflowId = workflowId,
            PreprocessedTables = tableStatus.Count(t => t.HasBeenPreprocessed),
            TotalTables = tableStatus.Count,
            AggregatedCounts = new AggregatedPartitionCounts
            {
                TotalPartitions = tableStatus.Sum(t => t.TotalPartitions),
                PendingPartitions = tableStatus.Sum(t => t.PendingPartitions),
                ExtractingPartitions = tableStatus.Sum(t => t.PartitionsInExtractionPhase),
                LoadingPartitions = tableStatus.Sum(t => t.PartitionsInLoadingPhase),
                LoadedPartitions = tableStatus.Sum(t => t.LoadedPartitions),
                FailedPartitions = tableStatus.Sum(t => t.FailedPartitions),
            },
            WorkflowStatus = workflow.Status,
            IsFinished = workflow.Status is DataMigrationWorkflow.WorkflowStatus.Finished
                or DataMigrationWorkflow.WorkflowStatus.Failed,
            ErrorRows = errorRows ?? [],
            ProgressWithErrorRows = tableProgressWithErrorsExampleRows ?? [],
            TablePartitions = tableStatus.Select(t => new TablePartitionState
            {
                HasBeenPreprocessed = t.HasBeenPreprocessed,
                TableName = t.TableName,
                TotalPartitions = t.TotalPartitions,
                PartitionsInExtraction = t.PartitionsInExtractionPhase,
                PartitionsInLoading = t.PartitionsInLoadingPhase,
                LoadedPartitions = t.LoadedPartitions,
                FailedPartitions = t.FailedPartitions
            }).ToList()
        };

        return Result<CloudDataMigrationState>.Success(stateData);
    }

    /// <summary>
    /// Handles progress updates from the step orchestrator.
    /// </summary>
    /// <returns>True to continue polling, false to stop.</returns>
    protected override Task<bool> ReactToStateChangeAsync(
        JobContext<CloudDataMigrationState> jobContext,
        Result<CloudDataMigrationState> newState)
    {
        // A failed fetch, such as DMG0005, leaves the job state untouched; returning true asks for
        // another poll.
        if (!newState.TryRead(out var stateData, out var error))
        {
            Logger.LogWarning("Failed to fetch workflow state, will retry...");
            return Task.FromResult(true);
        }

        jobContext.ReportProgress(state =>
        {
            state.Data = stateData;
            // Failed is checked first because IsFinished is also true for a failed workflow;
            // without that order a failed run would be reported as Completed. Any other unfinished
            // status maps to Running.
            state.Status = stateData.WorkflowStatus == DataMigrationWorkflow.WorkflowStatus.Failed
                ? JobStatus.Failed
                : stateData.IsFinished ? JobStatus.Completed : JobStatus.Running;
            // A failed job carries its reason, the first error the workflow recorded, in place of its earlier message.
            if (state.Status == JobStatus.Failed
                && stateData.ErrorRows.FirstOrDefault(row => !string.IsNullOrWhiteSpace(row.LastErrorMessage)) is { } errorRow)
            {
                state.Message = errorRow.LastErrorMessage!;
            }

            return state;
        });

        Logger.LogDebug(
            "Workflow state updated: Tables={PreprocessedTables}/{TotalTables}, Partitions={ProcessedPartitions}/{TotalPartitions}, AllTablesPreprocessed={AllTablesPreprocessed}",
            stateData.PreprocessedTables, stateData.TotalTables, stateData.ProcessedPartitions, stateData.TotalPartitions, stateData.AllTablesPreprocessed);

        // Check if complete
        if (stateData.IsFinished)
        {
            // The job is finished for both Completed and Failed outcomes, because the status set
            // above already distinguishes them. Returning false ends polling.
            jobContext.ReportFinish();
            return Task.FromResult(false);
        }

        // The workflow is still running, so polling continues.
        return Task.FromResult(true);
    }
}
