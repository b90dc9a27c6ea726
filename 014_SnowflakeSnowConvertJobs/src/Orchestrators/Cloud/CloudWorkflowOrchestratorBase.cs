using Microsoft.Extensions.Logging;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.Cloud;

/// <summary>
/// Shared surface for the background service that runs (or monitors) an SCAI workflow in the
/// caller's Snowflake account: workflow naming, connection setup, the early setup-readiness boot,
/// affinity inspection and progress tracking. Concrete entry points extend it via
/// <see cref="AsyncJobOrchestratorBase{TOptions,TLoadingOptions,TStateData,TParsingData}"/>.
/// </summary>
/// <remarks>
/// Initializes a new instance of the <see cref="CloudWorkflowOrchestratorBase{TOptions,TLoadingOptions,TStateData,TOperations}"/> class.
/// </remarks>
/// <param name="jobManager">The job manager</param>
/// <param name="credentialsManager">Credentials manager</param>
/// <param name="dbOperationsFactory">Factory used to build target database operations for credential-backed cloud commands</param>
/// <param name="logger">Optional logger</param>
public abstract class CloudWorkflowOrchestratorBase<TOptions, TLoadingOptions, TStateData, TOperations>(
    IJobManager<TStateData, TStateData> jobManager,
    ITelemetryService telemetryService,
    ICredentialsManager credentialsManager,
    IDatabaseOperationsFactory dbOperationsFactory,
    ILogger<JobOrchestratorBase<TOptions, TStateData, TStateData>>? logger = null)
    : AsyncJobOrchestratorBase<TOptions, TLoadingOptions, TStateData, TStateData>(
        jobManager,
        credentialsManager,
        telemetryService,
        logger)
    where TOptions : class
    where TLoadingOptions : class
    where TStateData : class, ICloneable<TStateData>
    where TOperations : ICloudOperations

{
    private readonly ICredentialsManager credentialsManager = credentialsManager;
    private readonly IDatabaseOperationsFactory dbOperationsFactory = dbOperationsFactory;

    /// <summary>
    /// Service noun used when reporting setup progress (e.g. "an interactive
    /// session", "a WHO-service"). Concrete orchestrators override this with
    /// their own noun.
    /// </summary>
    protected abstract string ServiceName { get; }

    /// <summary>
    /// The job here is creating the workflow, which the caller then watches in Snowflake: it is
    /// awaited, so the caller's state names the workflow (or the failure) when the start returns.
    /// </summary>
    protected override async Task<JobResult<string>> DispatchJobAsync(TOptions options, JobContext<TStateData> jobContext, string jobDescriptor)
    {
        jobContext.ReportStart();
        await ExecuteJobCoreAsync(options, jobContext, jobDescriptor);
        return JobResult<string>.Success(jobContext.JobId);
    }

    /// <summary>
    /// Mode name reported as the service type of the <c>cloudWorkflowCreated</c>
    /// telemetry event. Concrete orchestrators override this so the base can fire
    /// telemetry in a single place.
    /// </summary>
    protected abstract string WorkflowEventType { get; }

    /// <summary>
    /// Message thrown when the workflow table is not ready and this run starts
    /// neither a service nor a local orchestrator.
    /// </summary>
    protected abstract string SetupNotCompletedError { get; }

    /// <summary>
    /// Per-mode prefix used when generating a new workflow name. Each concrete orchestrator picks
    /// its own value so the base can build and parse names the same way via
    /// <see cref="CloudWorkflowNaming"/>.
    /// </summary>
    protected abstract string WorkflowNamePrefix { get; }

    /// <summary>
    /// Wraps a connection-string-backed target operations instance in the
    /// orchestrator's narrowly-typed cloud operations contract.
    /// </summary>
    protected abstract TOperations GetCloudOperations(ITargetDatabaseOperations operations);

    // Jobs whose progress view has already been observed in this process — further waits for
    // them are skipped. Keyed by job id.
    private readonly HashSet<string> jobsWithAvailableProgress =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Returns the workflow name for a fresh run of this orchestrator. The name is generated lazily,
    /// at the point where it is needed, rather than being generated and stored when the options
    /// are parsed.
    /// </summary>
    public string GetWorkflowName() => CloudWorkflowNaming.NewWorkflowName(this.WorkflowNamePrefix, DateTime.UtcNow);

    /// <summary>
    /// Returns the local Reports directory name for a workflow's downloaded session files:
    /// the unique suffix punctuated with dashes (see <see cref="CloudWorkflowNaming.GetReportDirectoryName"/>).
    /// </summary>
    public string GetReportDirectoryName(string workflowName) =>
        CloudWorkflowNaming.GetReportDirectoryName(workflowName, this.WorkflowNamePrefix);

    /// <summary>
    /// Reports which application (warehouse) an existing workflow is bound to — the affinity chosen
    /// when it was created — so the chained report download can connect with a matching profile.
    /// Failures (missing workflow, connection errors) surface as an error result rather than
    /// throwing.
    /// </summary>
    public virtual async Task<Result<string>> GetWorkflowAffinityAsync(string credentialsId, string workflowName)
    {
        try
        {
            // A fresh connection is built on every call; nothing is cached between affinity
            // lookups.
            var operations = this.GetCloudOperations(await this.InitializeOperationsAsync(credentialsId, CancellationToken.None));
            return Result<string>.Success(await operations.GetWorkflowAffinityAsync(workflowName));
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            return Result<string>.Failure(
                "CDW0006",
                Databases.Utils.ExceptionUtils.FlattenException(ex),
                ("WorkflowName", workflowName!));
        }
    }

    /// <summary>
    /// Loads the SNOWFLAKE_DIRECT connection string for the given credentials id and builds the
    /// target database operations on top of it. Throws if the credentials cannot
    /// be loaded — the command-level action is responsible for surfacing the error.
    /// </summary>
    protected async Task<ITargetDatabaseOperations> InitializeOperationsAsync(
        string credentialsId,
        CancellationToken cancellationToken)
    {
        // Only the SnowflakeDirect credential type is looked up, whatever the credentials id
        // refers to.
        var qualifiedCredentialsId = new QualifiedCredentialsId
        {
            Id = credentialsId,
            DbType = DbType.Snowflake
        };
        var connectionString = await this.credentialsManager.LoadConnectionStringAsync(qualifiedCredentialsId);
        // Both a null and an empty connection string count as missing, so the factory never sees
        // an empty one.
        if (string.IsNullOrEmpty(connectionString))
        {
            throw new InvalidOperationException(
                $"Could not load connection string for credentials ID '{credentialsId}' and database type '{DbType.Snowflake}'.");
        }

        return this.dbOperationsFactory
            .CreateTargetOperations(connectionString, cancellationToken);
    }

    /// <summary>
    /// Early boot: make sure the supporting infrastructure is in place before the workflow is
    /// prepared.
    /// With <paramref name="startService"/>, starts the service if needed and then waits for the
    /// WORKFLOW table.
    /// With <paramref name="startOrchestrator"/> (local mode), no remote service is involved and
    /// the WORKFLOW table is waited for.
    /// Otherwise this only checks that the table already exists — a failed check yields
    /// <see cref="WorkflowTableCheckFailedException"/> and a missing table an
    /// <see cref="InvalidOperationException"/> (setup not completed) — so nothing is provisioned
    /// behind the caller's back.
    /// </summary>
    /// <param name="customImage">Custom SPCS image to start (only used with <paramref name="startService"/>)</param>
    protected async Task EnsureWorkflowTableReadyAsync(
        TOperations operations,
        ISnowflakeOrchestratorService orchestrator,
        JobContext<TStateData> jobContext,
        bool startService,
        bool startOrchestrator,
        string computePool,
        string warehouse,
        string? customImage = null)
    {
        // Priority order: startService wins over startOrchestrator, and only when both are false
        // is the table merely checked.
        if (startService)
        {
            // A service cannot start without a compute pool, so an empty value fails here before
            // any progress is reported.
            ArgumentException.ThrowIfNullOrEmpty(computePool);
            jobContext.ReportProgress(s =>
            {
                s.Message = $"Starting {this.ServiceName}...";
                s.Status = JobStatus.InProgress;
                return s;
            });

            var serviceResult = await orchestrator.StartServiceIfNeededAsync(computePool, warehouse, customImage);
            if (!serviceResult.Ok)
            {
                // Falls back to a generic message when the service result carries no error text.
                throw new InvalidOperationException(serviceResult.Error ?? $"Failed to start {this.ServiceName}");
            }
        }
        else if (!startOrchestrator)
        {
            // Nothing to start: just resolve the existing WORKFLOW table, reporting a check
            // failure distinctly from a truly missing table.
            if (!(await operations.IsWorkflowTableReadyAsync(jobContext.CancellationToken)).TryRead(out var tableReady, out var checkError))
            {
                // A failed check is kept apart from a missing table so that an expired session or
                // connection error is not reported as "setup not completed".
                throw new WorkflowTableCheckFailedException(checkError!);
            }

            if (!tableReady)
            {
                throw new InvalidOperationException(this.SetupNotCompletedError);
            }

            // The check-only path returns here and never waits, so nothing is provisioned without
            // the caller asking.
            return;
        }

        // Reached after a service start or in local orchestrator mode; both need the table to
        // appear before the workflow is prepared.
        jobContext.ReportProgress(s =>
        {
            s.Message = "Waiting for DATA_MIGRATION schema to be available...";
            s.Status = JobStatus.InProgress;
            return s;
        });

        this.Logger.LogInformation(
            "Waiting for WORKFLOW table to become available{Context}...",
            startOrchestrator ? " (local orchestrator)" : string.Empty);

        // Block until DATA_MIGRATION.WORKFLOW is queryable.
        await operations.WaitForWorkflowTableToBeReady(jobContext.CancellationToken);
    }

    /// <summary>
    /// Runs the <paramref name="waitForProgressView"/> wait for <paramref name="jobId"/>,
    /// skipping it once the job's progress view is known to be available.
    /// </summary>
    protected async Task WaitUntilProgressIsAvailableAsync(
        string jobId,
        Func<CancellationToken?, Task> waitForProgressView)
    {
        // The set is per instance and never cleared, so each job id waits at most once for the
        // life of this orchestrator.
        if (this.jobsWithAvailableProgress.Contains(jobId))
        {
            return;
        }

        // The id is recorded only after the wait completes; if the wait throws, the next call
        // waits again.
        await waitForProgressView(null);
        // This is a plain HashSet with no locking, so concurrent calls for the same job can both
        // run the wait.
        this.jobsWithAvailableProgress.Add(jobId);
    }

    /// <summary>
    /// Emits the <c>cloudWorkflowCreated</c> telemetry event with this mode's
    /// <see cref="WorkflowEventType"/>. The workflow name is passed verbatim — it is
    /// a real per-workflow identifier with no CSV path, so no anonymization step is required.
    /// </summary>
    protected void TrackWorkflowCreated(JobContext<TStateData> jobContext, string workflowName)
    {
        this.TelemetryService.TrackEvent(
            name: "cloudWorkflowCreated",
            data: new
            {
                workflowName,
                migrationProjectId = jobContext.MigrationProjectId,
                serviceType = this.WorkflowEventType,
            },
            tags: jobContext.JobTags);
    }
}
