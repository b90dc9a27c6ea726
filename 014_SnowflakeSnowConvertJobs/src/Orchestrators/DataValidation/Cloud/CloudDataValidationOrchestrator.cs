using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud;

/// <summary>
/// Orchestrates cloud-based data validation using SnowConvert's workflow-based architecture
/// </summary>
// =Start Cloud Workflow Orchestrators=
public class CloudDataValidationOrchestrator(
    IJobManager<CloudDataValidationState, CloudDataValidationState> jobManager,
    ITelemetryService telemetryService,
    ICredentialsManager credentialsManager,
    IDatabaseOperationsFactory dbOperationsFactory,
    ILogger<
        JobOrchestratorBase<CloudDataValidationOptions, CloudDataValidationState, CloudDataValidationState>
    >? logger = null
) : CloudWorkflowOrchestratorBase<
    CloudDataValidationOptions,
    CloudDataValidationLoadingOptions,
    CloudDataValidationState,
    ICloudDataValidationOperations
>(jobManager, telemetryService, credentialsManager, dbOperationsFactory, logger)
// =End Cloud Workflow Orchestrators=
{
    /// <summary>
    /// Shared by WorkflowEventType; it is the event type used when the workflow's stored procedure
    /// runs.
    /// </summary>
    private const string CloudDataValidationWorkflowEventType = "data-validation";

    /// <summary>
    /// The default workflow name prefix for data validation
    /// </summary>
    public const string WorkflowNamePrefixValue = "DATA_VALIDATION_WORKFLOW_";

    // =Start Cloud Data Validation ProgressReport=
    /// <summary>
    /// Unique type identifier for cloud data validation jobs
    /// </summary>
    public override string JobType => "Cloud Data Validation";

    /// <summary>
    /// Service name to display in progress messages
    /// </summary>
    protected override string ServiceName => "Data Validation Service";

    /// <summary>
    /// Workflow event type for stored procedure execution
    /// </summary>
    protected override string WorkflowEventType => CloudDataValidationWorkflowEventType;

    /// <summary>
    /// Error message when setup table is missing
    /// </summary>
    protected override string SetupNotCompletedError =>
        "Cloud data validation setup has not been completed. The WORKFLOW table was not found.";

    /// <summary>
    /// Workflow name prefix for data validation jobs
    /// </summary>
    protected override string WorkflowNamePrefix => WorkflowNamePrefixValue;

    /// <summary>
    /// Gets the data validation operations from the target database operations
    /// </summary>
    protected override ICloudDataValidationOperations GetCloudOperations(
        ITargetDatabaseOperations operations
    ) => operations.CloudDataValidation;
    // =End Cloud Data Validation ProgressReport=

    // =Start Cloud Data Validation StartJob=
    /// <summary>
    /// Starts the cloud data validation job using workflow-based architecture.
    /// </summary>
    /// <param name="options">Starting options</param>
    /// <param name="jobContext">Job context for progress reporting</param>
    /// <returns>Initial data validation state</returns>
    protected override async Task<CloudDataValidationState> StartJobAsync(
        CloudDataValidationOptions options,
        JobContext<CloudDataValidationState> jobContext
    )
    {
        // Credentials are resolved by ID for every start, so each job opens its own operations
        // instance.
        var operations = await InitializeOperationsAsync(
            options.CredentialsId,
            jobContext.CancellationToken
        );
        var cloudOperations = GetCloudOperations(operations);

        // The service and workflow table must be ready before any workflow is created or used,
        // because creation writes into that table.
        await EnsureWorkflowTableReadyAsync(
            cloudOperations,
            operations.Orchestrator,
            jobContext,
            options.StartService,
            options.StartOrchestrator,
            options.ComputePool,
            options.Warehouse,
            options.CustomImage
        );

        string workflowName;
        // A whitespace-only name counts as absent, so a new workflow is created instead of using a
        // blank name.
        if (!string.IsNullOrWhiteSpace(options.PreCreatedWorkflowName))
        {
            workflowName = options.PreCreatedWorkflowName;
            Logger.LogInformation("Using pre-created validation workflow: {WorkflowName}", workflowName);
            // Telemetry for a pre-created workflow is tracked the same way as for a created one,
            // so both paths report a workflow creation event.
            TrackWorkflowCreated(jobContext, workflowName);
        }
        else
        {
            workflowName = await CreateWorkflowAsync(cloudOperations, options, jobContext);
        }

        // The workflow name is stored on the state so later state fetches can locate the workflow;
        // both branches assign it before this point.
        jobContext.State.Data.WorkflowName = workflowName;
        return jobContext.State.Data;
    }

    /// <summary>
    /// Creates a new workflow.
    /// </summary>
    private async Task<string> CreateWorkflowAsync(
        ICloudDataValidationOperations operations,
        CloudDataValidationOptions options,
        JobContext<CloudDataValidationState> jobContext
    )
    {
        // The name is generated before progress is reported so the same name is used for creation,
        // logging and telemetry.
        var workflowName = GetWorkflowName();

        jobContext.ReportProgress(job =>
        {
            job.Message = "Creating workflow...";
            return job;
        });

        // Telemetry is tracked only after this call returns, so a failed creation is never
        // reported as created.
        await operations.CreateWorkflow(
            workflowName,
            options.WorkflowConfiguration,
            jobContext.CancellationToken
        );

        Logger.LogInformation("Validation workflow created: {WorkflowName}", workflowName);
        TrackWorkflowCreated(jobContext, workflowName);
        return workflowName;
    }

    /// <inheritdoc />
    public override CloudDataValidationState CreateInitialState(
        CloudDataValidationOptions options
    ) => new() { Timestamp = DateTime.UtcNow, IsFinished = false };

    // =End Cloud Data Validation StartJob=

    // =Start Cloud Data Validation FetchState=
    private static ResultDetailTasks StartResultDetailQueries(
        ICloudDataValidationOperations operations,
        long workflowId
    )
    {
        // All four queries start at once and run concurrently; the tasks are returned unawaited,
        // so the caller must await each one to observe results or exceptions.
        return new ResultDetailTasks(
            operations.GetSchemaValidationResultsAsync(workflowId),
            operations.GetMetricsValidationResultsAsync(workflowId),
            operations.GetRowValidationSummaryAsync(workflowId),
            operations.GetDataValidationErrorsAsync(workflowId)
        );
    }

    private sealed record ResultDetailTasks(
        Task<IReadOnlyList<SchemaValidationResultRow>> Schema,
        Task<IReadOnlyList<MetricsValidationResultRow>> Metrics,
        Task<IReadOnlyList<RowValidationSummaryRow>> RowSummary,
        Task<IReadOnlyList<DataValidationErrorRow>> Errors
    );

    /// <summary>
    /// Opens streaming readers for small-table row and cell validation results.
    /// Callers are responsible for consuming the readers.
    /// </summary>
    public async Task<ValidationResultDetailStreams> OpenResultDetailStreamsAsync(
        string credentialsId,
        long workflowId,
        CancellationToken cancellationToken = default
    )
    {
        var operations = await InitializeOperationsAsync(credentialsId, cancellationToken);
        var cloudOperations = GetCloudOperations(operations);
        // Both streams are created from the same operations instance and are not consumed here;
        // nothing runs against the database until the caller enumerates them.
        return new ValidationResultDetailStreams(
            cloudOperations.StreamRowValidationResultsAsync(workflowId, cancellationToken),
            cloudOperations.StreamCellValidationResultsAsync(workflowId, cancellationToken)
        );
    }

    /// <summary>
    /// Fetches the current state of the validation workflow and its results from the target
    /// database.
    /// </summary>
    protected override async Task<Result<CloudDataValidationState>> FetchStateAsync(
        string migrationProjectId,
        string jobId,
        CloudDataValidationLoadingOptions loadingOptions)
    {
        var operations = await InitializeOperationsAsync(loadingOptions.CredentialsId, CancellationToken.None);
        var cloudOperations = GetCloudOperations(operations);

        // The progress and result views are keyed by workflow id, so the name is resolved first.
        if (await cloudOperations.ResolveWorkflowIdAsync(loadingOptions.WorkflowName) is not { } workflowId)
        {
            return Result<CloudDataValidationState>.Failure("CDV0005", ("workflowName", loadingOptions.WorkflowName));
        }

        var workflowTask = cloudOperations.GetWorkflowStateAsync(workflowId, loadingOptions.WorkflowName);
        var progressTask = cloudOperations.GetTableValidationProgressAsync(workflowId);
        var schemaTask = cloudOperations.GetSchemaValidationResultsAsync(workflowId);
        var metricsTask = cloudOperations.GetMetricsValidationResultsAsync(workflowId);
        var rowSummaryTask = cloudOperations.GetRowValidationSummaryAsync(workflowId);
        var errorsTask = cloudOperations.GetDataValidationErrorsAsync(workflowId);

        // One failed query faults the whole fetch; the caller treats that as a transient read.
        await Task.WhenAll(workflowTask, progressTask, schemaTask, metricsTask, rowSummaryTask, errorsTask);

        var workflow = await workflowTask;
        var progress = await progressTask ?? [];

        return Result<CloudDataValidationState>.Success(new CloudDataValidationState
        {
            Timestamp = DateTime.UtcNow,
            WorkflowName = loadingOptions.WorkflowName,
            WorkflowId = workflowId,
            WorkflowStatus = workflow.Status,
            IsFinished = workflow.Status is DataValidationWorkflow.WorkflowStatus.Finished
                or DataValidationWorkflow.WorkflowStatus.Failed,
            TotalTables = progress.Count,
            ValidatedTables = progress.Count(table => table.Status == TableValidationStatus.Valid),
            FailedTables = progress.Count(table => table.Status is TableValidationStatus.Invalid or TableValidationStatus.ExecutionError),
            TableStates = progress.Select(table => new TableValidationState
            {
                TableName = table.TableName,
                SchemaValidated = table.SchemaValidated,
                MetricsValidated = table.MetricsValidated,
                RowsValidated = table.RowsValidated,
                Status = table.Status,
                ErrorMessage = table.ErrorMessage,
            }).ToList(),
            SchemaValidationResults = await schemaTask ?? [],
            MetricsValidationResults = await metricsTask ?? [],
            RowValidationSummary = await rowSummaryTask ?? [],
            DataValidationErrors = await errorsTask ?? [],
        });
    }

    /// <summary>
    /// Reacts to state changes and reports progress to the job context.
    /// </summary>
    protected override Task<bool> ReactToStateChangeAsync(
        JobContext<CloudDataValidationState> jobContext,
        Result<CloudDataValidationState> newState
    )
    {
        // A failed read is treated as transient: returning true keeps polling, and the reported
        // state is left unchanged so a single bad fetch never marks the job failed.
        if (!newState.TryRead(out var stateData, out _))
        {
            Logger.LogWarning("Failed to fetch workflow state, will retry...");
            return Task.FromResult(true);
        }

        jobContext.ReportProgress(state =>
        {
            state.Data = stateData;
            // Failed workflow status wins over IsFinished, so a workflow that finished with a
            // failure reports Failed rather than Completed; otherwise an unfinished workflow stays
            // InProgress.
            state.Status =
                stateData.WorkflowStatus == DataValidationWorkflow.WorkflowStatus.Failed
                    ? JobStatus.Failed
                    : stateData.IsFinished
                        ? JobStatus.Completed
                        : JobStatus.InProgress;
            return state;
        });

        // Returning false stops further state polling; ReportFinish is called only here, after
        // progress has been reported with the final status.
        if (stateData.IsFinished)
        {
            jobContext.ReportFinish();
            return Task.FromResult(false);
        }

        return Task.FromResult(true);
    }
    // =End Cloud Data Validation FetchState=
}
