using Microsoft.Extensions.Logging;
using Miberia.Common.Controller;
using Newtonsoft.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Telemetry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Spectre.Console;
using Spectre.Console.Cli;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands
{
/// <summary>
/// Abstract base class for job-based commands.
/// Encapsulates common main flow for all jobs:
/// 1. Run prechecks (project, profile, credentials, language)
/// 2. Prepare execution (ccs.json, project structure)
/// 3. Build job options from settings
/// 4. Execute job with Progress/Status UI
/// 5. Update CCS registry
/// 6. Handle results and exit codes
/// </summary>
/// <typeparam name="TOptions">Job options type (e.g., AssessmentJobOptions)</typeparam>
/// <typeparam name="TState">Job state type (e.g., AssessmentJobState)</typeparam>
/// <typeparam name="TResult">Job result type (e.g., AssessmentResult)</typeparam>
/// <typeparam name="TSettings">Command settings type</typeparam>
public abstract class JobCommandBase<TOptions, TState, TResult, TSettings>
: CommandBase<TSettings>
where TOptions : class
where TState : class, ICloneable<TState>
where TResult : class
where TSettings : CommandSettings
{
/// <summary>Credentials manager for Snowflake/source connections.</summary>
protected readonly ITomlCredentialsManager CredentialsManager;

/// <summary>Job orchestrator that manages background jobs.</summary>
protected readonly IJobOrchestrator<TOptions, TResult, TState> Orchestrator;

/// <summary>Writer for console output.</summary>
protected readonly IResultWriter<TOptions, TResult> Writer;

/// <summary>Code unit registry - loaded in <see cref="LoadProjectMetadata"/>.</summary>
protected Registry CodeUnitRegistry;

/// <summary>Progress task for updating progress bar.</summary>
protected ProgressTask ProgressTask;

private string _resolvedSourceConnectionId;
private DbType? _resolvedSourceDbType;
private bool _sourceConnectionResolutionCompleted;

/// <summary>
/// Builds the job options from the command settings.
/// </summary>
protected abstract Result<TOptions> BuildOptions(TSettings settings);

/// <summary>
/// Processes job state changes (e.g., updating the progress bar).
/// </summary>
protected abstract void ProcessStateChanged(JobState<TState> state);

/// <summary>
/// Cancellation token for the current command execution.
/// Set at the start of ExecuteAsync.
/// </summary>
protected CancellationToken ExecutionCancellationToken { get; private set; }

/// <summary>Job type identifier for event publishing.</summary>
protected string JobType => Orchestrator.JobType;

/// <inheritdoc/>
protected override string CommandName => JobType;

/// <summary>
/// Whether to show the progress bar during job execution.
/// Defaults to whether the writer supports a progress bar.
/// Override to return false for commands that shouldn't show progress.
/// </summary>
protected virtual bool ShowProgressBar => Writer.SupportsProgressBar;

/// <summary>
/// Job-based commands track code unit activity by default.
/// Override to <c>false</c> for commands that skip CSV loading or registry updates
/// (e.g., SourceExtractionJobCommand, UserConversionJobCommand).
/// </summary>
protected override bool TracksCodeUnits => true;

/// <summary>
/// Connection resolution policy for the command. Backed by
/// <see cref="SnowflakeRequirements"/>: Required → connect (or surface auth
/// failure), Default → load local config metadata without connecting,
/// None → never resolve. Companions define their behaviour by overriding
/// <see cref="SnowflakeRequirements"/>.
/// </summary>
protected virtual SnowflakeConnectionRequirements SnowflakeRequirements
=> SnowflakeConnectionRequirements.Default;

/// <summary>
/// Required wins over everything. Otherwise MetadataPreferred is chosen only when the requirements
/// ask to load local config metadata, and None means no Snowflake resolution step at all.
/// </summary>
protected override SnowflakeResolutionPolicy SnowflakePolicy
=> !SnowflakeRequirements.IsRequired
    ? (SnowflakeRequirements.LoadMetadataFromLocalConfigWhenOptional
        ? SnowflakeResolutionPolicy.MetadataPreferred
        : SnowflakeResolutionPolicy.None)
    : SnowflakeResolutionPolicy.Required;

/// <summary>
/// Returns true when the command requires authentication for the cloud source dialect.
/// Override to return true for commands that connect to a non-Snowflake source.
/// </summary>
protected virtual bool RequiresSourceAuthentication(TSettings settings) => false;

/// <summary>
/// Driver resolution service. Wired up in the companion constructor.
/// Defaults to null for subclasses that don't register the service.
/// </summary>
protected ISourceDriverResolver? DriverResolver { get; set; }

/// <summary>
/// Driver loader cache used by driver resolution. Defaults to null.
/// </summary>
protected IDriverLoaderCache? DriverLoaderCache { get; set; }

/// <summary>
/// True once <see cref="ResolveSourceConnectionAsync"/> has completed successfully.
/// </summary>
protected bool HasResolvedSourceConnection => _sourceConnectionResolutionCompleted;

/// <summary>
/// Resolved source connection id. Throws if accessed before source resolution succeeded.
/// </summary>
protected string ResolvedSourceConnectionId =>
_sourceConnectionResolutionCompleted
? _resolvedSourceConnectionId
: throw new InvalidOperationException(
$"ResolvedSourceConnectionId accessed before ResolveSourceConnectionAsync was called in {GetType().Name}. Ensure RequiresSourceAuthentication is true.");

/// <summary>
/// Resolved source dialect. Throws if accessed before source resolution succeeded.
/// </summary>
protected DbType ResolvedSourceDbType =>
_sourceConnectionResolutionCompleted
? _resolvedSourceDbType!.Value
: throw new InvalidOperationException(
$"ResolvedSourceDbType accessed before ResolveSourceConnectionAsync was called in {GetType().Name}. Ensure RequiresSourceAuthentication is true.");

/// <param name="orchestrator">Job orchestrator that manages background jobs.</param>
/// <param name="writer">Writer for console output.</param>
/// <param name="dependencies">Shared command dependencies constructed by the service composition root.</param>
protected JobCommandBase(
IJobOrchestrator<TOptions,TResult,TState> orchestrator,
IResultWriter<TOptions, TResult> writer,
CommandDependencies dependencies
) : base(dependencies)
{
    CredentialsManager = dependencies.CredentialsManager;
    Orchestrator = orchestrator;
    Writer = writer;
}

/// <summary>
/// Command main flow:
/// 1. Run prechecks
/// 2. Build job options
/// 3. Execute job with Progress/Status UI
/// 4. Update CCS registry with results
/// 5. Handle output and return exit code
/// </summary>
/// <param name="context">Spectre.Console Context</param>
/// <param name="settings">Job Settings</param>
/// <returns>0 if the job succeeded 1 if the job failed</returns>
public override async Task<int> ExecuteAsync(CommandContext context, TSettings settings, CancellationToken cancellationToken)
{
    ExecutionCancellationToken = cancellationToken;
    // Starts as failure, so every early return and the catch report 1. The finally block reads the
    // final value to flush the JSON envelope as success or failure.
    int exitCode = 1;
    try
    {
        if (!await RunPreCommandChecksAsync(context, settings, RequiresProject))
        {
            return exitCode;
        }

        // Emitted only after prechecks pass, so commands that fail validation record no
        // invocation.
        EmitCommandInvokedTelemetry();

        var optionsResult = await PrepareAndBuildOptionsAsync(settings);
        if (!optionsResult.Ok)
        {
            return exitCode;
        }

        exitCode = await ExecuteJobWithScopesAsync(optionsResult.Data);
        return exitCode;
    }
    catch (Exception e)
    {
        DisplayAndLogError(e, CommandName);
        exitCode = 1;
        return exitCode;
    }
    finally
    {
        // Flushed in finally so a JSON envelope is written whether the command returned early,
        // succeeded or threw.
        JsonEnvelope.Flush(exitCode == 0);
        DisplayLogFileLocationOnError();
    }
}

protected async Task<bool> RunPreCommandChecksAsync(
CommandContext context,
TSettings settings,
bool includeProject)
{
if (!ValidateNoUnknownArguments(context))
{
return false;
}

bool hasInternet = false;
await Console.Status()
.Spinner(Spectre.Console.Spinner.Known.Default)
.StartAsync(
$"Checking network connectivity", async ctx =>
{
// CancellationToken.None is used, so the connectivity probe is not cancelled by the command's
// token.
hasInternet = await IsInternetAvailableAsync(settings, CancellationToken.None);
});

// Offline is fatal only for commands without offline support. Supported commands continue and
// reach HandleOfflineMode later, after project and profile checks.
if (!hasInternet && !SupportsOfflineMode)
{
    DisplayAndLogError(Result.CreateError("INT0004"));
    return false;
}

// Project validation goes before profile and language checks because they read project metadata.
if (includeProject && !ValidateProjectIfRequired(GetProjectLookupStartDirectory(settings)))
{
    return false;
}

if (!ApplyProfileConnections(settings))
{
    return false;
}

if (!ValidateSupportedLanguage())
{
    return false;
}

if (!ValidateSettingsBeforeAuthentication(settings))
{
    return false;
}

// Runs after settings validation, so invalid arguments are reported before any offline-mode
// handling.
if (!hasInternet && !HandleOfflineMode())
{
    return false;
}

// Skipped entirely under None. Otherwise it runs even offline, with hasInternet passed so the
// resolver can decide what it can do without a connection.
if (SnowflakePolicy != SnowflakeResolutionPolicy.None &&
    !await ResolveSnowflakeConnectionAsync(settings, hasInternet))
{
    return false;
}

if (!await ValidateAccountOrTermsIfRequiredAsync(settings, hasInternet))
{
    return false;
}

// Resolve source connection when the command requires it and we have internet
if (hasInternet && RequiresSourceAuthentication(settings))
{
    if (!await ResolveSourceConnectionAsync(settings))
    {
        return false;
    }
}


return true;
}

protected override async Task<bool> FinalizeSnowflakeResolutionAsync(TSettings settings)
{
    // Nothing to finalize when resolution did not run or produced no connection id; returning true
    // lets commands with an optional Snowflake connection carry on.
    if (!IsSnowflakeConnectionResolutionCompleted)
        return true;

    if (!HasResolvedSnowflakeConnectionId)
        return true;

    // Credentials already resolved earlier are reused and only validated when the connection is
    // required. Credentials are loaded from storage only when the id is known but no credentials
    // were attached.
    if (ResolvedSnowflakeCredentials is var resolved and not null)
    {
        if (SnowflakeRequirements.IsRequired)
        {
            var result = SnowflakeRequirements.Validate(resolved, Orchestrator.JobType);
            if (!result.Ok)
            {
                DisplayAndLogError(result.Error, "Connection authentication failed");
                return false;
            }
        }
        await base.FinalizeSnowflakeResolutionAsync(settings);
        return true;
    }
    // A missing entry and an entry that is not Snowflake credentials both become null through the
    // cast, and both are reported as JOB0003.
    var creds = await CredentialsManager.LoadCredentialsAsync(new QualifiedCredentialsId
    {
        DbType = SnowConvert.Databases.Abstractions.DbType.Snowflake,
        Id = ResolvedSnowflakeConnectionId!,
    }) as BaseSnowflakeCredentials;

    if (creds is null)
    {
        DisplayAndLogError(
            Result.CreateError("JOB0003", ("JobType", Orchestrator.JobType)),
            "Connection authentication failed");
        return false;
    }
    if (SnowflakeRequirements.IsRequired)
    {
        var result = SnowflakeRequirements.Validate(creds, Orchestrator.JobType);
        if (!result.Ok)
        {
            DisplayAndLogError(result.Error, "Connection authentication failed");
            return false;
        }
    }

    // Stored so later steps read the same credentials without loading them again, keeping whether
    // the connection was given explicitly.
    SetResolvedSnowflakeConnection(
        ResolvedSnowflakeConnectionId!,
        UseExplicitSnowflakeConnection,
        creds);
    await base.FinalizeSnowflakeResolutionAsync(settings);
    return true;
}

/// <summary>
/// Hook for child classes to perform settings validation before the
/// Snowflake authentication step. Return false to abort.
/// </summary>
protected virtual bool ValidateSettingsBeforeAuthentication(TSettings settings) => true;

/// <summary>
/// Resolves the cloud source connection and runs an inline connectivity test.
/// </summary>
protected virtual async Task<bool> ResolveSourceConnectionAsync(TSettings settings)
{
    var sourceDialect = ProjectMetadata?.SourceDialect;
    var sourceDbType = sourceDialect?.ToDbType();
    // The source dialect must come from project metadata; with no project or no mappable dialect,
    // nothing can be resolved and PRJ0009 is shown.
    if (sourceDbType is null)
    {
        DisplayAndLogError(Result.CreateError("PRJ0009"), "Connection authentication failed");
        return false;
    }

    // Driver resolution is skipped unless both services were wired up, so subclasses that never
    // set them resolve the connection without an external driver.
    if (DriverResolver is not null && DriverLoaderCache is not null)
    {
        var driverPath = (settings as IDriverPathSettings)?.DriverPath;
        var driverResult = ResolveExternalDriverIfRequired(
            sourceDbType.Value,
            driverPath,
            DriverResolver,
            DriverLoaderCache);
        if (!driverResult.Ok)
        {
            DisplayAndLogError(driverResult.Error, "Driver resolution failed");
            return false;
        }
    }

    // Read connection name from settings first (if available), then fall back to project metadata.
    // Command-line settings take priority so the user can override the project default.
    string? connectionName = (settings as ISourceConnectionSettings)?.SourceConnection;
    // An empty string on the command line counts as unset and falls back to the project's
    // connection name.
    if (string.IsNullOrEmpty(connectionName))
    {
        connectionName = ProjectMetadata?.SourceConnection;
    }

    Result<(string ConnectionId, DbType DbType)>? resolveResult = null;
    Result? testResult = null;

    await Console.Status()
        .Spinner(Spectre.Console.Spinner.Known.Default)
        .StartAsync($"Authenticating in {sourceDialect}...", async ctx =>
        {
            resolveResult = await ConnectionResolver.ResolveSourceConnectionAsync(connectionName,sourceDialect,ProjectMetadata, ProjectRoot);
            if (!resolveResult.Ok)
                return;

            testResult = await ConnectionResolver.TestConnectionAsync(
                resolveResult.Data.ConnectionId,
                resolveResult.Data.DbType);
        });

    // Both results are assigned inside the spinner callback. testResult stays null when resolution
    // failed, so resolveResult must be checked first.
    if (!resolveResult!.Ok)
    {
        DisplayAndLogError(resolveResult.Error, "Connection authentication failed");
        return false;
    }

    if (!testResult!.Ok)
    {
        DisplayAndLogError(testResult.Error, "Connection authentication failed");
        return false;
    }

    _resolvedSourceConnectionId = resolveResult.Data.ConnectionId;
    _resolvedSourceDbType = resolveResult.Data.DbType;
    // Set last, only after resolve and test both succeed, so the Resolved accessors never hand out
    // partial state.
    _sourceConnectionResolutionCompleted = true;
    return true;
}

/// <summary>
/// Applies Project settings, builds options, and writes to console.
/// </summary>
/// <returns>Options if successful, null otherwise.</returns>
private async Task<Result<TOptions>> PrepareAndBuildOptionsAsync(TSettings settings)
{
    var prep = await PrepareExecutionAsync(settings);
    if (!prep.Ok)
    {
        DisplayAndLogError(prep.Error, "Preparation");
        return Result<TOptions>.Failure(prep.Error);
    }

    var jobOptionsResult = BuildOptions(settings);
    if (!jobOptionsResult.Ok)
    {
        DisplayAndLogError(jobOptionsResult.Error, "Configuration");
        return jobOptionsResult;
    }

    Writer.WriteOptions(jobOptionsResult.Data);
    return jobOptionsResult;
}

/// <summary>
/// Executes the job with all proper scopes and error handling.
/// </summary>
private async Task<int> ExecuteJobWithScopesAsync(TOptions jobOptions)
{
    // Read without a null check, so this path assumes prechecks loaded project metadata.
    string projectId = ProjectMetadata.ProjectId;

    InitializeTelemetryTags();

    int exitCode = 0;
    JobResult<TResult>? jobResult = null;
    Exception? caughtException = null;

    try
    {
        // The start time is marked before the job runs so code unit telemetry covers the whole
        // run.
        if (TracksCodeUnits)
            MarkCodeUnitTrackingStartTime();

        Logger.LogInformation(
            "Starting {JobType} for project {ProjectId}",
            JobType, projectId);

        // Execute job with Progress UI if enabled
        if (ShowProgressBar)
        {
            jobResult = await ExecuteWithProgressAsync(jobOptions);
        }
        else
        {
            jobResult = await RunJobAsync(projectId, jobOptions);
        }

        // If job completed but progress UI didn't finish, ensure it's stopped
        if (ProgressTask != null && !ProgressTask.IsFinished && IsJobCompleted(jobResult))
        {
            // Forces the bar to 100% when the job ended without reaching it, which keeps the final
            // render from showing a partial bar.
            ProgressTask.Value = 100;
            ProgressTask.StopTask();
        }

        // Update CCS registry with job results (CodeAnalysisJobOptions, AssessmentJobOptions, etc.)
        var registryUpdateResult = UpdateCodeUnitRegistry(jobResult);
        // A registry update failure is only logged. The exit code still comes from the job result
        // alone.
        if (!registryUpdateResult.Ok)
        {
            Logger.LogError(
                "Failed to update code unit registry after {JobType}: {Error}",
                JobType, registryUpdateResult.Error?.Message);
        }

        // Handle result
        exitCode = HandleJobResult(jobResult);

        return exitCode;
    }
    catch (Exception ex)
    {
        caughtException = ex;
        DisplayAndLogError(ex, JobType);

        var tags = GetTelemetryTags();
        TelemetryService.TrackException(ex, new { JobType = JobType, ProjectId = projectId }, tags);

        return 1;
    }
    finally
    {
        // Runs on success, failure and exception. jobResult is null when the job threw before
        // returning, and PopulateCodeUnitTelemetry must handle that.
        EmitCodeUnitTelemetryIfTracked(exitCode, caughtException, jobResult?.Error?.Message,
            emitter => PopulateCodeUnitTelemetry(emitter, jobResult));

        Logger.LogDebug("Flushing telemetry");
        // Awaited in finally so telemetry is flushed before the command returns, including after
        // an exception.
        await FinalizeTelemetryAsync();
        Logger.LogDebug("Telemetry flushed");
    }
}

/// <summary>
/// Prepares execution environment (e.g., ccs.json conversion, project structure).
/// Override if command needs special preparation.
/// </summary>
protected virtual Task<Result> PrepareExecutionAsync(TSettings settings)
{
return Task.FromResult(Result.Success());
}

/// <summary>
/// Executes job with Progress UI and updates ProgressTask via state changed callback.
/// </summary>
/// <param name="jobOptions">Job options.</param>
/// <returns>Job result.</returns>
protected virtual async Task<JobResult<TResult>> ExecuteWithProgressAsync(TOptions jobOptions)
{
    JobResult<TResult>? result = null;

    await Console.Progress()
        .AutoClear(false)
        .Columns(IncrementalProgressColumns)
        .StartAsync(async ctx =>
        {
            // Stored in the field before the job starts, so RunJobAsync and ProcessStateChanged
            // can see the task through ProgressTask.
            ProgressTask = ctx.AddTask(
                $"[green]{JobType}[/]",
                autoStart: true,
                maxValue: 100);

            ProgressTask!.StartTask();

            // Execute the orchestrator
            result = await RunJobAsync(ProjectMetadata.ProjectId, jobOptions);
        });

    // Non-null here because StartAsync completes only after the callback assigned result.
    return result!;
}

/// <summary>
/// Executes the job via the orchestrator and waits for completion.
/// Uses state change delegate to update ProgressTask.
/// Override in derived classes for customization.
/// </summary>
/// <param name="migrationProjectId">Migration project identifier.</param>
/// <param name="jobOptions">Job options.</param>
/// <returns>Job result (completed).</returns>
protected virtual async Task<JobResult<TResult>> RunJobAsync(string migrationProjectId, TOptions jobOptions)
{
    return await RunOrchestratorAsync(Orchestrator, migrationProjectId, jobOptions, ProgressTask, ProcessStateChanged);
}

/// <summary>
/// Starts a job via the orchestrator and waits for it to reach a terminal state.
/// Subscribes to state changes to update the progress bar and detect completion.
/// </summary>
protected async Task<JobResult<TJobResult>> RunOrchestratorAsync<TJobOptions, TJobResult, TJobState>(
    IJobOrchestrator<TJobOptions, TJobResult, TJobState> orchestrator,
    string projectId,
    TJobOptions options,
    ProgressTask? progressTask,
    Action<JobState<TJobState>>? onStateChanged = null)
    where TJobOptions : class
    where TJobResult : class
    where TJobState : class, ICloneable<TJobState>
{
    // Completed only by the state callback when a status becomes terminal; TrySetResult keeps
    // later terminal notifications from throwing. If the orchestrator never reports a terminal
    // state, the await below never returns.
    var completionSource = new TaskCompletionSource();

    // Subscribe to state changes to update progress and detect completion
    var startResult = await orchestrator.StartJob(projectId, options, state =>
    {
        // Call the callback for additional processing (e.g., file risk collection)
        if (onStateChanged != null)
        {
            // A supplied callback replaces the default progress update entirely, so a
            // ProcessStateChanged override that wants the bar to move must set the value itself.
            onStateChanged(state);
        }
        else if (progressTask != null && !progressTask.IsIndeterminate)
        {
            // Default: update progress from state
            progressTask.Value = state.Percentage;
        }

        // Check if job is in terminal state
        if (state.Status.IsTerminal())
        {
            // The callback runs on the orchestrator's side, so completion is signalled here and
            // the result is read only after the wait below ends.
            completionSource.TrySetResult();
        }
    });

    // Check the job creation result
    if (!startResult.TryGetData(out var jobId))
    {
        // Job failed to start - return the error directly
        return JobResult<TJobResult>.Failure(
            startResult.Error?.Kind ?? JobErrorKind.Unknown,
            startResult.Error?.Message ?? "Job failed to start",
            startResult.Error?.Details);
    }

    Logger.LogInformation("{JobType} job created successfully: {JobId}", orchestrator.JobType, jobId);

    // Wait for job completion
    await completionSource.Task;
    // Stopped once the job is terminal, so the Progress display can close even if the last
    // percentage reported was below 100.
    progressTask?.StopTask();

    // Get final result
    var jobResult = orchestrator.GetJobResult(projectId, jobId);

    if (jobResult.Ok)
    {
        Logger.LogInformation("{JobType} job finished: {JobId}", orchestrator.JobType, jobId);
    }
    else
    {
        Logger.LogWarning("{JobType} job failed: {JobId} - {Error}", orchestrator.JobType, jobId, jobResult.Error?.Message);
    }

    return jobResult;
}

/// <summary>
/// Checks if the job has completed (successfully or with error).
/// Override to provide job-specific completion checks.
/// </summary>
protected virtual bool IsJobCompleted(JobResult<TResult> result)
{
    // Most jobs complete after RunJobAsync returns
    return true;
}

/// <summary>
/// Handles the job result and writes output.
/// Override for custom result handling.
/// </summary>
/// <param name="result">Job result.</param>
/// <returns>Exit code (0 = success, 1 = error).</returns>
protected virtual int HandleJobResult(JobResult<TResult> result)
{
    if (result.Ok)
    {
        // Write the data result directly, let validation/output writer handle it
        Writer.WriteResults(result.Data);
        return 0;
    }

    // Return error
    string message = result.Error?.Message ?? "Unknown error";
    // A missing error message is shown as "Unknown error", so the output is never blank.
    DisplayAndLogError($"{Writer.JobTitle} failed: {message}", Writer.JobTitle);
    return 1;
}

/// <summary>
/// Updates the code unit registry (ccs.json) with job results.
/// Override to provide job-specific registry updates.
/// Default implementation does nothing.
/// </summary>
/// <param name="result">Job result.</param>
/// <returns>Result of the update operation.</returns>
protected virtual Result UpdateCodeUnitRegistry(JobResult<TResult> result)
{
    return Result.Success();
}

/// <summary>
/// Called from the finally block (outside registry lock) to populate command-specific
/// properties on the code unit telemetry event before it is emitted.
/// Override to set CodeAnalysis, AssessmentUnits, AssessmentUsages, AssessmentRefactors,
/// or other command-specific fields on the event.
/// </summary>
/// <param name="emitter">Emitter accessor to modify event properties.</param>
/// <param name="result">Job result, <c>null</c> if the job did not complete.</param>
protected virtual void PopulateCodeUnitTelemetry(CodeUnitTelemetryEmitter emitter, JobResult<TResult>? result)
{
}

/// <summary>
/// Updates the progress bar with percentage and optional description.
/// </summary>
/// <param name="percentage">Percentage (0-100).</param>
/// <param name="description">Optional description.</param>
protected void UpdateProgress(double percentage, string? description = null)
{
    // After the task is stopped, later updates are ignored, so late state callbacks cannot move a
    // finished bar.
    if (ProgressTask == null || ProgressTask.IsFinished)
        return;

    double adjustedValue = percentage;

    // Make sure small percentages (>0, <1) show as at least 1%
    if (adjustedValue > 0 && adjustedValue < 1)
    {
        // Example: 0.3 becomes 1, so early work shows as started; exactly 0 stays 0.
        adjustedValue = 1.0;
    }

    // Always keep within 0-100%
    adjustedValue = System.Math.Clamp(adjustedValue, 0.0, 100.0);

    // Update the progress task
    ProgressTask.Value = adjustedValue;

    // Update description if provided
    if (!string.IsNullOrEmpty(description))
    {
        ProgressTask.Description = description;
    }

    // Handle task completion
    if (adjustedValue >= 100.0)
    {
        // Reaching 100 stops the task, and the IsFinished guard above then blocks further changes.
        ProgressTask.StopTask();
    }
}

/// <summary>
/// Initializes telemetry common tags with job-specific context.
/// Override to add job-specific tags.
/// </summary>
protected virtual void InitializeTelemetryTags()
{
    // Common tags are changed on the shared telemetry service, so they apply to every event sent
    // afterwards.
    TelemetryService.CommonTags["jobType"] = JobType;
    if (ProjectMetadata != null)
        TelemetryService.CommonTags["projectType"] = ProjectMetadata.EffectiveProjectType.ToString();
}

/// <summary>
/// Gets telemetry tags for exception tracking.
/// </summary>
protected virtual Dictionary<string, string> GetTelemetryTags()
{
    // A fresh dictionary per call, so callers may change it without touching CommonTags.
    var tags = new Dictionary<string, string> { ["jobType"] = JobType };
    if (ProjectMetadata != null)
        tags["projectType"] = ProjectMetadata.EffectiveProjectType.ToString();
    return tags;
}

#region Progress Bar Configuration

/// <summary>
/// Progress columns for incremental jobs (with task description, bar, percentage, and spinner).
/// </summary>
protected static readonly ProgressColumn[] IncrementalProgressColumns =
{
    new TaskDescriptionColumn(),
    new ProgressBarColumn(),
    new PercentageColumn(),
    new SpinnerColumn()
};

/// <summary>
/// Progress columns for unknown/indeterminate jobs (description with spinner only).
/// Use this for jobs where the total number of steps is unknown.
/// </summary>
protected static readonly ProgressColumn[] InfiniteProgressColumns =
{
    new TaskDescriptionColumn(),
    new SpinnerColumn()
};

#endregion
}
}
