using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Cli.Commands.Data.Doctor;
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console;
using Spectre.Console.Cli;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Base class for workflow create commands that consolidates common patterns.
/// Eliminates duplication between BigQuery, Teradata, and future workflow commands.
/// </summary>
public abstract class CreateWorkflowCommandBase<TConfigDto, TOptions, TLoadingOptions, TState>
    : AsyncJobCommandBase<TOptions, TLoadingOptions, TState, TState, CreateWorkflowCommandSettings<TConfigDto>>
    where TConfigDto : class
    where TOptions : class
    where TLoadingOptions : class
    where TState : class, Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces.ICloneable<TState>
{
    private readonly IDewService workerManager;
    private readonly IOrchestratorService orchestratorService;
    private readonly IDirectModeService directModeService;
    private readonly IOrchestratorSnowflakeService orchestratorSnowflakeService;
    private readonly IWorkerSnowflakeService workerSnowflakeService;
    private readonly IDataEnvironmentSetupService environmentSetupService;
    private readonly IDatabaseOperationsFactory databaseOperationsFactory;
    private readonly ConfigDisplayContext configDisplayContext;
    private readonly IAutoUpdatePolicy autoUpdatePolicy;
    private readonly IDoctorResultWriter doctorWriter;
    private readonly ILocalProcessRegistry localProcessRegistry;
    private readonly DevChannelSpcsSetupHelper devChannelSpcsSetupHelper;
    private bool watch;
    private bool startWorker;
    private bool startOrchestrator;
    private bool direct;
    private bool skipReports;
    private bool runDispatchReadinessCheck;
    private bool dispatchReadinessRendered;
    /// <summary>
    /// Starts true so that before ApplyConnectionPlacement runs, SnowflakeRequirements asks for the
    /// non-interactive OAuth set, the one used when a local process opens the connection.
    /// </summary>
    private bool connectionOpenedByLocalProcess = true;
    private string? orchestratorAffinity;
    private string? preCreatedWorkflowName;
    private string? directModeConfigPath;
    private TConfigDto? validatedConfig;
    private volatile LiveDisplayContext? liveContext;
    private volatile bool liveDisplayFailed;
    private readonly TaskCompletionSource liveDisplayFailure = new(
        TaskCreationOptions.RunContinuationsAsynchronously);
    private CancellationToken localOrchestratorExited = CancellationToken.None;
    protected string? pendingWorkflowName;
    private string? reportOutputDir;
    private int workerSpinnerTick;
    private volatile TState? lastKnownState;
    private volatile CancellationTokenSource? spinnerCts;
    private Error? watchStoppedError;

    /// <summary>Longest a status read may take to confirm a failed Direct Mode run.</summary>
    internal TimeSpan RunFailedStatusReadTimeout { get; set; } = TimeSpan.FromSeconds(60);

    /// <summary>Scope opener for shutdown signals. Tests swap in a recorder; the seam avoids installing process-wide handlers in unit tests.</summary>
    internal Func<CancellationToken, ShutdownSignalScope> ListenForShutdownSignals { get; set; } = ShutdownSignalScope.Listen;

    // Workflow-specific status detection
    protected abstract bool IsWorkflowTerminal(TState state);
    protected abstract bool IsWorkflowSuccessful(TState state);
    protected abstract string DescribeFinishedWithFailures(TState state);
    protected abstract string DescribeFinishedWithNoTables(TState state);
    protected abstract string DescribeWorkflowStatus(TState state);

    // Workflow-specific configuration
    protected abstract WorkflowErrors Errors { get; }
    protected abstract WorkflowConfigValidationFlow ValidationFlow { get; }
    protected abstract string DefaultConfigPath { get; }
    protected abstract string ReportsSubdirectory { get; }

    protected abstract string NoLiveCompletionMessage { get; }

    /// <summary>Spinner label for the quiet Direct Mode wait, e.g. "Monitoring workflow...".</summary>
    protected abstract string DirectModeWaitMessage { get; }

    /// <summary>The command that starts this workflow in Direct Mode, shown when that mode is misused.</summary>
    protected abstract string DirectModeStartCommand { get; }

    // Workflow-specific name generation
    protected abstract string GenerateWorkflowName();

    /// <summary>
    /// Reads the affinity stamped on the workflow this command launched. Implemented per
    /// workflow type; used after a Direct Mode run.
    /// </summary>
    protected abstract Task<Result<string>> ReadStoredWorkflowAffinityAsync(TLoadingOptions loadingOptions);

    /// <summary>
    /// Attaches the pre-created workflow name to the orchestrator options. Only called in --direct mode.
    /// </summary>
    protected abstract void ApplyPreCreatedWorkflowName(TOptions options, string workflowName);

    /// <summary>
    /// Resolves the --direct source platform argument from the validated options.
    /// </summary>
    protected abstract string ResolveDirectModeSourcePlatform(TOptions options);

    // Workflow-specific config handling
    protected abstract bool IsValidConfigExtension(string extension);
    protected abstract Result<TConfigDto> ValidateConfigContent(string configContent);
    protected abstract string GetAffinity(TConfigDto config);
    // Stable directory segment inside the project's reports folder. Must be deterministic
    // across pipeline updates so re-runs overwrite instead of accumulating new folders.
    protected abstract string GetReportDirectoryName(string remoteJobId);

    // Workflow-specific options building
    protected abstract Result<TOptions> BuildOptionsCore(
        CreateWorkflowCommandSettings<TConfigDto> settings,
        TConfigDto workflowConfig,
        string credentialsId,
        string warehouse);

    // Workflow-specific rendering
    protected abstract IRenderable BuildProgressDisplay(TState state);
    protected abstract bool CanRenderLive { get; }
    protected abstract Task RunLiveUpdatesAsync(Func<LiveDisplayContext, Task> action);
    protected abstract void WriteWorkflowHeader(string workflowName);
    protected abstract void WriteFinalState(TState data);
    protected abstract string? GetRemoteWorkflowName(TState state);

    protected CreateWorkflowCommandBase(
        CommandDependencies dependencies,
        IAsyncJobOrchestrator<TOptions, TLoadingOptions, TState, TState> orchestrator,
        IResultWriter<TOptions, TState> writer,
        IDewService workerManager,
        IOrchestratorService orchestratorService,
        IDirectModeService directModeService,
        IOrchestratorSnowflakeService orchestratorSnowflakeService,
        IWorkerSnowflakeService workerSnowflakeService,
        IDataEnvironmentSetupService environmentSetupService,
        IDatabaseOperationsFactory databaseOperationsFactory,
        ConfigDisplayContext configDisplayContext,
        IAutoUpdatePolicy autoUpdatePolicy,
        IDoctorResultWriter doctorWriter,
        ILocalProcessRegistry localProcessRegistry,
        DevChannelSpcsSetupHelper devChannelSpcsSetupHelper) : base(orchestrator, writer, dependencies)
    {
        this.workerManager = workerManager;
        this.orchestratorService = orchestratorService;
        this.directModeService = directModeService;
        this.orchestratorSnowflakeService = orchestratorSnowflakeService;
        this.workerSnowflakeService = workerSnowflakeService;
        this.environmentSetupService = environmentSetupService;
        this.databaseOperationsFactory = databaseOperationsFactory;
        this.configDisplayContext = configDisplayContext;
        this.autoUpdatePolicy = autoUpdatePolicy;
        this.doctorWriter = doctorWriter;
        this.localProcessRegistry = localProcessRegistry;
        this.devChannelSpcsSetupHelper = devChannelSpcsSetupHelper;
    }

    protected override bool ShouldWatch => watch;

    /// <summary>
    /// The <c>--start-orchestrator</c> runner holds the job directly, so its scai process
    /// owes a pickup only while it is alive. Only then is the wait for a pending workflow
    /// bounded; otherwise it has no timeout.
    /// </summary>
    protected override TimeSpan PickupTimeout => localOrchestratorExited.CanBeCanceled
        ? WorkflowPendingTimeout.FromEnvironment()
        : Timeout.InfiniteTimeSpan;

    protected override CancellationToken JobRunnerExited => localOrchestratorExited;

    protected override bool IsAwaitingPickup(JobState<TState> state)
        => state.Data is { } workflowState && IsWorkflowPending(workflowState);

    protected virtual bool IsWorkflowPending(TState state) => false;

    protected override JobResult<TState> OnPickupTimedOut(string remoteJobId, TimeSpan waited)
        => StopWatch(remoteJobId, FormattableString.Invariant($"it stayed pending for {waited.TotalMinutes:0} min while the local orchestrator scai started was running, and that orchestrator did not pick it up"));

    protected override JobResult<TState> OnJobRunnerExited(string remoteJobId)
        => StopWatch(remoteJobId, "the local orchestrator scai started exited while the workflow was " + (lastKnownState is { } state ? DescribeWorkflowStatus(state) : "pending"));

    /// <summary>
    /// The pending workflow will never move: name the recent scai output as the likely cause
    /// and leave the workflow's state untouched, so a later healthy orchestrator picks it up.
    /// </summary>
    private JobResult<TState> StopWatch(string remoteJobId, string reason)
    {
        // The log tail comes from the orchestrator scai started, since only that process is
        // watched for pickup.
        var recentActivity = orchestratorService.RecentActivity;
        var tail = recentActivity.Count > 0
            ? string.Join(Environment.NewLine, recentActivity)
            : "(it wrote nothing)";
        var error = Result.CreateError(
            "DMG0083",
            ("workflow", remoteJobId),
            ("reason", reason),
            ("logTail", tail),
            ("logPath", ProjectPathUtils.ResolveDataLogsDirectory(this.StartupOptions)));
        // Kept so HandleJobResult can show the full coded error instead of the plain message on
        // JobResult.
        watchStoppedError = error;
        return JobResult<TState>.Failure(
            JobErrorKind.Fatal,
            error.Message,
            new Dictionary<string, object> { [WorkflowNameDetailKey] = remoteJobId });
    }

    internal const int MaxTableErrorsInFailure = 3;

    /// <summary>Key of the workflow name carried on direct-mode failures, so an automated caller can observe the migration_workflow row.</summary>
    internal const string WorkflowNameDetailKey = "workflowName";

    protected bool SkipReports => skipReports;

    protected override Task<JobResult<TState>?>? CompleteFromExternalProcessAsync(
        string migrationProjectId, string remoteJobId, TLoadingOptions loadingOptions)
    {
        if (!direct)
        {
            return null;
        }

        return AwaitDirectModeDriverAsync(migrationProjectId, remoteJobId, loadingOptions, ExecutionCancellationToken);
    }

    /// <summary>
    /// Direct-mode watch: the driver process, not the orchestrator task, drives the
    /// workflow. Waits for the driver to exit, then fetches the workflow state once.
    /// Exit 1 is handled by <see cref="CompleteAfterRunFailedExitAsync"/>; any other exit
    /// code that is not accepted, or a workflow that is not terminal, is surfaced as a
    /// failure, never reported as success.
    /// </summary>
    internal async Task<JobResult<TState>> AwaitDirectModeDriverAsync(
        string migrationProjectId,
        string remoteJobId,
        TLoadingOptions loadingOptions,
        CancellationToken cancellationToken = default)
    {
        // DriverExited is set by the Direct Mode wrapper; reaching here without it means the
        // driver was never launched.
        var driver = directModeService.DriverExited
            ?? throw new InvalidOperationException("The Direct Mode driver has not been started.");

        int exitCode;
        try
        {
            exitCode = await driver.WaitAsync(cancellationToken);
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            Logger.LogWarning(
                "Stopped waiting for the Direct Mode driver of {RemoteJobId}: interrupted before it finished.",
                remoteJobId);

            // The watch ends here, so the displayed identity no longer names an affinity.
            if (configDisplayContext.Identity is { } identity)
            {
                configDisplayContext.Identity = identity with { Affinity = null };
            }

            return JobResult<TState>.Failure(JobErrorKind.Fatal, InterruptedWatchMessage);
        }

        // The driver may stamp the workflow with an affinity other than this process's
        // config derived; describe the run by the one stored on the workflow.
        await ReportStoredDirectModeAffinityAsync(remoteJobId, loadingOptions);

        // Exit 1 means Direct Mode itself failed; a status read here only confirms the outcome.
        if (exitCode == 1)
        {
            return await CompleteAfterRunFailedExitAsync(migrationProjectId, remoteJobId, loadingOptions, exitCode, cancellationToken);
        }

        if (!IsAcceptableDirectModeExitCode(exitCode))
        {
            return JobResult<TState>.Failure(JobErrorKind.Fatal, FormatDriverFailure(exitCode));
        }

        // The WatchJobAsync callback is a no-op: this is a single read after exit, not a watch.
        Result<TState> statusResult;
        try
        {
            statusResult = await Orchestrator.WatchJobAsync(
                migrationProjectId,
                remoteJobId,
                loadingOptions,
                _ => { });
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            Logger.LogWarning(ex, "Direct Mode post-exit status fetch failed for {RemoteJobId}", remoteJobId);
            return JobResult<TState>.Failure(JobErrorKind.Fatal, FormatStatusFetchFailure(exitCode, remoteJobId, ex.Message));
        }

        if (!statusResult.TryRead(out var statusAfterExit, out var readError) || statusAfterExit is null)
        {
            return JobResult<TState>.Failure(JobErrorKind.Fatal, FormatStatusFetchFailure(exitCode, remoteJobId, readError?.Message ?? "no workflow state returned"));
        }

        // An accepted exit code with a non-terminal workflow is treated as a driver failure and
        // includes the observed status, so exit 0 alone never counts as success.
        if (!IsWorkflowTerminal(statusAfterExit))
        {
            Logger.LogWarning(
                "Direct Mode driver exited with code {ExitCode} but Snowflake reports {RemoteJobId} as {WorkflowStatus}",
                exitCode, remoteJobId, DescribeWorkflowStatus(statusAfterExit));
            return JobResult<TState>.Failure(JobErrorKind.Fatal, FormatDriverFailure(exitCode, DescribeWorkflowStatus(statusAfterExit)));
        }

        var reportsIncomplete = IsDirectModeReportsIncompleteExit(exitCode);
        if (reportsIncomplete)
        {
            EmitWarning(
                "DIRECT_MODE_REPORTS_INCOMPLETE",
                "Direct Mode finished the workflow, but its reports are incomplete: the final metadata mirror to Snowflake did not drain, or not every table reached a final validation verdict. CSV reports and status views may be missing rows. Check the driver logs.");
        }

        PublishFinalState(
            migrationProjectId,
            remoteJobId,
            statusAfterExit,
            reportsIncomplete ? "Direct Mode completed with incomplete reports" : "Direct Mode completed");

        if (IsWorkflowSuccessful(statusAfterExit))
        {
            Logger.LogInformation(
                "Job completed successfully after Direct Mode driver exit: {RemoteJobId} (reportsIncomplete={ReportsIncomplete})",
                remoteJobId, reportsIncomplete);
            return JobResult<TState>.Success(statusAfterExit);
        }

        var failureMessage = DescribeFinishedWithFailures(statusAfterExit);
        var skipped = DescribeFinishedSkipped(statusAfterExit);
        // A non-successful terminal state becomes Success only when one of the describers finds
        // something. HandleJobResult then turns it into exit 1 with the specific message; with
        // neither, it is a generic fatal failure.
        return (failureMessage is null && skipped is null)
            ? JobResult<TState>.Failure(JobErrorKind.Fatal, "Job failed")
            : JobResult<TState>.Success(statusAfterExit);
    }

    /// <summary>
    /// Exit 1 means Direct Mode itself failed. A terminal workflow with failed tables
    /// completes so those failures are reported; otherwise the failure stands, now
    /// carrying the cause.
    /// </summary>
    private async Task<JobResult<TState>> CompleteAfterRunFailedExitAsync(
        string migrationProjectId,
        string remoteJobId,
        TLoadingOptions loadingOptions,
        int exitCode,
        CancellationToken cancellationToken)
    {
        var state = await TryReadStateAfterRunFailedAsync(migrationProjectId, remoteJobId, loadingOptions, cancellationToken);

        // Without a readable terminal state the exit-1 failure keeps only the driver message; the
        // state adds nothing to report.
        if (state is null || !IsWorkflowTerminal(state))
        {
            return JobResult<TState>.Failure(JobErrorKind.Fatal, FormatDriverFailure(exitCode));
        }

        // Exit 1 with no failed table means the cause lies in the driver itself, so the run fails
        // even if the workflow reports success.
        if (DescribeFinishedWithFailures(state) is null)
        {
            return JobResult<TState>.Failure(
                JobErrorKind.Fatal,
                FormatDirectModeFailedAfterTerminalState(
                    exitCode,
                    DescribeWorkflowStatus(state),
                    IsWorkflowSuccessful(state),
                    directModeService.RecentActivity,
                    directModeService.RecentErrors));
        }

        Logger.LogInformation(
            "Direct Mode driver exited with code {ExitCode} after {RemoteJobId} finished with failed tables",
            exitCode, remoteJobId);
        PublishFinalState(migrationProjectId, remoteJobId, state, "Direct Mode completed with failed tables");
        // Success here lets HandleJobResult report the failed tables and return exit 1.
        return JobResult<TState>.Success(state);
    }

    /// <summary>
    /// Confirms the outcome of a run that already failed, so the cause can be attached to
    /// the failure. Every path degrades to <c>null</c>. The read is bounded by
    /// <see cref="RunFailedStatusReadTimeout"/> and aborted by cancellation.
    /// </summary>
    private async Task<TState?> TryReadStateAfterRunFailedAsync(
        string migrationProjectId, string remoteJobId, TLoadingOptions loadingOptions, CancellationToken cancellationToken)
    {
        try
        {
            var statusResult = await Orchestrator
                .WatchJobAsync(migrationProjectId, remoteJobId, loadingOptions, _ => { })
                .WaitAsync(RunFailedStatusReadTimeout, cancellationToken);

            if (statusResult.TryRead(out var state, out var statusError) && state is not null)
            {
                return state;
            }

            Logger.LogWarning(
                "Direct Mode status read after a failed run of {RemoteJobId} returned no state: {Reason}",
                remoteJobId, statusError?.Message ?? "no workflow state returned");
        }
        catch (TimeoutException)
        {
            Logger.LogWarning(
                "Direct Mode status read after a failed run of {RemoteJobId} took longer than {Timeout}",
                remoteJobId, RunFailedStatusReadTimeout);
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // A read interrupted by Ctrl+C is inconclusive, not an extra wait on the user.
            Logger.LogWarning(
                "Direct Mode status read after a failed run of {RemoteJobId} was interrupted",
                remoteJobId);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(
                ex, "Direct Mode status read after a failed run of {RemoteJobId} failed", remoteJobId);
        }

        return default;
    }

    private void PublishFinalState(string migrationProjectId, string remoteJobId, TState state, string? message)
    {
        ProcessStateChanged(new JobState<TState>
        {
            MigrationProjectId = migrationProjectId,
            JobId = remoteJobId,
            Status = JobStatus.Completed,
            Message = message,
            Data = state,
        });
    }

    /// <summary>
    /// Failure message for a driver exit, with the driver's recent errors and output.
    /// </summary>
    private string FormatDriverFailure(int exitCode, string? observedStatus = null)
        => FormatDirectModeDriverFailure(exitCode, observedStatus, directModeService.RecentActivity, directModeService.RecentErrors);

    private string FormatStatusFetchFailure(int exitCode, string remoteJobId, string reason)
        => FormatDirectModeStatusFetchFailure(exitCode, remoteJobId, reason, directModeService.RecentActivity);

    /// <summary>
    /// Reads the affinity the Direct Mode driver stamped on the workflow it started and
    /// publishes it as this process's effective identity. The result is published as
    /// read, including its absence, so a failed read does not keep a cached affinity.
    /// </summary>
    private async Task ReportStoredDirectModeAffinityAsync(string remoteJobId, TLoadingOptions loadingOptions)
    {
        // With no identity published yet there is nothing to correct, so the stored affinity is
        // not read at all.
        if (configDisplayContext.Identity is not { } identity)
        {
            return;
        }

        var stored = await ReadStoredWorkflowAffinityAsync(loadingOptions);
        if (!stored.Ok)
        {
            Logger.LogWarning(
                "Could not read the affinity stored on Direct Mode workflow {RemoteJobId}: {Error}",
                remoteJobId, stored.Error?.Message);
        }

        // A failed read publishes null instead of keeping the affinity derived from the config.
        configDisplayContext.Identity = identity with { Affinity = stored.Ok ? stored.Data : null };
    }

    /// <summary>The Direct Mode driver failure message: exit code, the workflow status Snowflake reports, recent errors and the output it produced.</summary>
    internal static string FormatDirectModeDriverFailure(
        int exitCode,
        string? observedStatus,
        IReadOnlyList<string> recentActivity,
        IReadOnlyList<string>? recentErrors = null)
    {
        var status = string.IsNullOrWhiteSpace(observedStatus)
            ? string.Empty
            : $" Snowflake reports the workflow as '{observedStatus}'.";
        return $"Direct Mode driver exited with code {exitCode} before the workflow reached a terminal state." +
               $"{status}{FormatRecentErrors(recentErrors)}{FormatRecentActivity(recentActivity)}";
    }

    /// <summary>
    /// The exit-1 failure message for a terminal workflow without failed tables; it says
    /// so when the workflow itself reports success.
    /// </summary>
    internal static string FormatDirectModeFailedAfterTerminalState(
        int exitCode,
        string observedStatus,
        bool noFailedTable,
        IReadOnlyList<string> recentActivity,
        IReadOnlyList<string>? recentErrors = null)
        => $"Direct Mode driver exited with code {exitCode}, and Snowflake reports the workflow as '{observedStatus}'" +
           $"{(noFailedTable ? " with no failed table." : ".")}" +
           $"{FormatRecentErrors(recentErrors)}{FormatRecentActivity(recentActivity)}";

    /// <summary>Most failed tables spelled out inline; the rest behind a count.</summary>
    internal static string FormatTableErrors(IEnumerable<(string Table, string Error)> tables)
    {
        // Tables whose error is null or whitespace are dropped before the count, so they add to
        // neither the inline list nor the overflow.
        var entries = tables
            .Select(t => (t.Table, Error: (t.Error ?? string.Empty).Trim()))
            .Where(t => t.Error.Length > 0)
            .ToArray();
        if (entries.Length == 0)
        {
            return string.Empty;
        }

        // Trailing periods are trimmed so each entry joins cleanly into one sentence.
        var shown = string.Join(" | ", entries.Take(MaxTableErrorsInFailure).Select(t => $"{t.Table}: {t.Error.TrimEnd('.')}"));
        // With 5 errors and MaxTableErrorsInFailure 3, three are shown and "| and 2 more" follows.
        // With 3 or fewer, overflow is 0 or negative and no suffix is added.
        var overflow = entries.Length - MaxTableErrorsInFailure;
        // The leading ". " assumes the result is appended right after a sentence without a closing
        // period.
        return $". Table errors: {shown}" + (overflow > 0 ? $" | and {overflow:N0} more" : string.Empty);
    }

    private static string FormatRecentErrors(IReadOnlyList<string>? recent)
    {
        // Null is treated as no errors. Blank lines are dropped so an all-blank list adds no
        // "Driver errors" text.
        var lines = (recent ?? []).Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();
        return lines.Length == 0 ? string.Empty : $" Driver errors: {string.Join(" | ", lines)}.";
    }

    /// <summary>
    /// The status read failed after the driver exited with an accepted code: name the
    /// exit code but emphasize the read failure.
    /// </summary>
    internal static string FormatDirectModeStatusFetchFailure(
        int exitCode,
        string remoteJobId,
        string reason,
        IReadOnlyList<string> recentActivity)
        => $"Direct Mode driver exited with code {exitCode}, but the status of workflow {remoteJobId} " +
           $"could not be read from Snowflake: {reason}.{FormatRecentActivity(recentActivity)}";

    private static string FormatRecentActivity(IReadOnlyList<string> recent)
        => recent.Count == 0 ? string.Empty : $" Recent driver output: " + string.Join(" | ", recent);

    /// <summary>
    /// Exit 0 is a completed run; 3 is a completed run whose reports are incomplete;
    /// 4 is also accepted.
    /// </summary>
    internal static bool IsAcceptableDirectModeExitCode(int exitCode)
        => exitCode == 0 || IsDirectModeReportsIncompleteExit(exitCode)
            || exitCode == 4;

    internal static bool IsDirectModeReportsIncompleteExit(int exitCode)
        => exitCode == 3;

    protected virtual Error? DescribeFinishedSkipped(TState state) => null;

    protected override SnowflakeConnectionRequirements SnowflakeRequirements =>
        connectionOpenedByLocalProcess
            ? SnowflakeConnectionRequirements.DefaultWithNonInteractiveOAuth
            : SnowflakeConnectionRequirements.DefaultWithSsoExceptAuthorizationCode;

    public override async Task<int> ExecuteAsync(
        CommandContext context,
        CreateWorkflowCommandSettings<TConfigDto> settings,
        CancellationToken cancellationToken)
    {
        // This must run before base.ExecuteAsync, which resolves credentials using
        // SnowflakeRequirements, and that property depends on the placement.
        ApplyConnectionPlacement(settings);

        if (!StartsLocalProcesses(settings))
        {
            return await base.ExecuteAsync(context, settings, cancellationToken);
        }

        // Only --start-orchestrator / --start-worker / --direct launch a local scai process,
        // so only they listen for shutdown signals; the other modes keep terminating at once.
        using var shutdown = ListenForShutdownSignals(cancellationToken);
        return await base.ExecuteAsync(context, settings, shutdown.Token);
    }

    /// <summary>
    /// Whether this invocation launches a local scai process: only <c>--direct</c>,
    /// <c>--start-worker</c> and <c>--start-orchestrator</c>.
    /// </summary>
    internal static bool StartsLocalProcesses(CreateWorkflowCommandSettings<TConfigDto> settings)
        => settings.Direct || settings.StartWorker || settings.StartOrchestrator;

    /// <summary>
    /// How the watch renders progress.
    /// </summary>
    internal enum WatchRendering
    {
        /// <summary>Spinner over the Direct Mode wait; --direct without --json.</summary>
        DirectModeSpinner,

        /// <summary>Live progress panels on an interactive terminal.</summary>
        Live,

        /// <summary>Live rendering is possible but the terminal is not interactive: a summary at the end.</summary>
        Plain,

        /// <summary>--json or no live rendering: a single completion status line.</summary>
        StatusLine,
    }

    internal static WatchRendering ResolveWatchRendering(bool jsonActive, bool canRenderLive, bool direct, bool interactiveTerminal)
    {
        // Direct Mode keeps its spinner even on a non-interactive terminal; only --json
        // turns it into the status line, because spinner frames would corrupt the JSON output.
        if (direct && !jsonActive)
        {
            return WatchRendering.DirectModeSpinner;
        }

        if (jsonActive || !canRenderLive)
        {
            return WatchRendering.StatusLine;
        }

        return interactiveTerminal ? WatchRendering.Live : WatchRendering.Plain;
    }

    /// <summary>
    /// Records, inside <see cref="ExecuteAsync"/> and before any credential or project
    /// access, whether this invocation starts a local process that opens the connection:
    /// <c>--direct</c>, <c>--start-worker</c> or <c>--start-orchestrator</c>.
    /// </summary>
    internal void ApplyConnectionPlacement(CreateWorkflowCommandSettings<TConfigDto> settings)
        => connectionOpenedByLocalProcess = settings.StartWorker || settings.StartOrchestrator || settings.Direct;

    protected override bool ShowProgressBar => ShouldWatch;

    /// <summary>
    /// Command-specific worker export settings from the validated config; none by default.
    /// </summary>
    protected virtual WorkerExportDataSettings? GetWorkerExportData(TConfigDto config) => null;

    /// A worker only claims orchestrators that drain its own affinity, and conversely
    /// traffic to another affinity never reaches it. So a workflow whose effective affinity
    /// differs from the project's default affinity is silently unreachable by anything
    /// launched without --affinity. Warn up front instead of letting the workflow queue.
    private void WarnIfWorkflowAffinityDivergesFromProjectDefault(string? workflowAffinity, string? projectAffinity)
    {
        // With either affinity blank, or the project default claiming the workflow's affinity,
        // there is no divergence to warn about.
        if (string.IsNullOrWhiteSpace(workflowAffinity)
            || string.IsNullOrWhiteSpace(projectAffinity)
            || WorkflowAffinity.Claims(projectAffinity, workflowAffinity))
        {
            return;
        }

        EmitWarning(
            "WORKFLOW_AFFINITY_DIFFERS_FROM_PROJECT_DEFAULT",
            $"This workflow's affinity '{workflowAffinity}' differs from the project's default affinity " +
            $"'{projectAffinity}', so workers or orchestrators set up for this project may not pick it up.");
    }

    /// <summary>Emits any extra non-fatal warnings derived from the validated workflow config.</summary>
    protected virtual void EmitConfigContentWarnings(TConfigDto config)
    {
    }

    /// <summary>Writes workflow-specific result files (CSV reports, etc.) for the current state.</summary>
    protected virtual void WriteReportsForState(string outputDir, TState state)
    {
    }

    /// <summary>
    /// Hook for pipelines that need monitorability-specific finalization once the
    /// watch loop has reached a terminal state. Default: no-op.
    /// </summary>
    protected virtual Task WriteFinalReportsAsync(string outputDir, TState state) =>
        Task.CompletedTask;

    protected override async Task<Result> PrepareExecutionAsync(
        CreateWorkflowCommandSettings<TConfigDto> commandSettings)
    {
        this.startWorker = commandSettings.StartWorker;
        this.startOrchestrator = commandSettings.StartOrchestrator;
        this.direct = commandSettings.Direct;
        this.skipReports = commandSettings.SkipReports;
        // Every local-process mode implies watching: the command stays up to host the process.
        this.watch = commandSettings.Watch || startWorker || startOrchestrator || direct;

        // Direct Mode requires --watch.
        if (direct && !commandSettings.Watch)
        {
            return Result.Failure("CDW0004", ("command", DirectModeStartCommand));
        }

        // Direct Mode stands alone: it starts no worker, orchestrator or service of its own.
        if (direct && (startWorker || startOrchestrator || commandSettings.StartService))
        {
            return Result.Failure(
                "DMG0011",
                ("message", "--direct cannot be combined with --start-worker, --start-orchestrator, or --start-service."));
        }

        if (startOrchestrator && commandSettings.StartService)
        {
            return Result.Failure("DMG0019");
        }

        // Dispatch readiness only matters when the workflow is left to services this
        // invocation does not start, and --skip-doctor was not given.
        runDispatchReadinessCheck = !startWorker && !startOrchestrator && !direct
            && !commandSettings.StartService && !commandSettings.SkipDoctor;

        if (!commandSettings.EnvironmentAlreadyPrepared)
        {
            var environmentResult = await EnsureEnvironmentsAsync(commandSettings);
            if (!environmentResult.Ok)
            {
                return environmentResult;
            }
        }

        var configResult = await ReadAndValidateConfigAsync(commandSettings);
        if (!configResult.Ok)
        {
            return configResult;
        }

        // The config has been validated above, so the affinity is taken from it. Null only if
        // validation left no config.
        orchestratorAffinity = validatedConfig is { } yamlValidated
            ? GetAffinity(yamlValidated)
            : null;

        if (ProjectMetadata is null)
        {
            Logger.LogError("Project metadata is not available in {CommandName}", GetType().Name);
            return Result.Failure("PRJ0013");
        }

        // The warning comes after metadata is confirmed, since it compares against the project
        // default.
        WarnIfWorkflowAffinityDivergesFromProjectDefault(orchestratorAffinity, ProjectMetadata.EffectiveDefaultAffinity);

        // Relaunch remote SPCS services that are out of date before the workflow is handed to them.
        {
            var relaunchResult = await RelaunchOutOfDateServicesAsync();
            if (!relaunchResult.Ok)
            {
                return relaunchResult;
            }
        }

        // BigQuery Direct Mode runs without a worker config; every other dialect needs one even
        // under --direct.
        if (startWorker || (direct && ProjectMetadata.SourceDialect != SourceDialect.BigQuery))
        {
            var workerResult = await workerManager.GenerateWorkerConfigAsync(
                ProjectMetadata.SourceDialect,
                this.ResolvedSnowflakeConnectionId,
                orchestratorAffinity,
                ProjectMetadata.SourceConnection,
                validatedConfig is { } validated ? GetWorkerExportData(validated) : null);
            if (!workerResult.Ok)
            {
                return workerResult;
            }
        }
        else if (!startOrchestrator && !direct)
        {
            var result = commandSettings.StartService;
            if (result)
            {
                this.Console.Warning("Remember to stop the data service when it is no longer needed: scai data orchestrator stop");
            }

            return Result.Success();
        }

        var startWarning = commandSettings.StartService;
        if (startWarning)
        {
            this.Console.Warning("Remember to stop the data service when it is no longer needed: scai data orchestrator stop");
        }

        return Result.Success();
    }

    /// <summary>
    /// Offers to relaunch remote SPCS orchestrator and worker services whose runtime is out
    /// of date. Skipped in Direct Mode or without resolved credentials; a side this
    /// invocation starts locally is not considered.
    /// </summary>
    private async Task<Result> RelaunchOutOfDateServicesAsync()
    {
        // Without credentials nothing can be queried, so the relaunch step is skipped instead of
        // failing.
        if (direct || ResolvedSnowflakeCredentials is not { } credentials)
        {
            return Result.Success();
        }

        var services = new List<SpcsDispatchRelaunch.Service>();

        // The drift status counts dev-channel images as current (DevChannelSpcsSetupHelper).
        if (!startOrchestrator)
        {
            services.Add(new SpcsDispatchRelaunch.Service(
                "Data Migration Service",
                "scai data orchestrator update",
                "DMG0041",
                async () => devChannelSpcsSetupHelper.ClearVersionDriftForDevImages(
                    await orchestratorSnowflakeService.GetStatusAsync(credentials, this.ExecutionCancellationToken)),
                () => orchestratorSnowflakeService.UpgradeIfNeededAsync(credentials, cancellationToken: this.ExecutionCancellationToken)));
        }

        if (!startWorker)
        {
            // One relaunch entry per deployed remote worker, each updated by its own service name.
            foreach (var worker in await workerSnowflakeService.ListDeployedWorkersAsync(
                credentials, this.ExecutionCancellationToken))
            {
                var serviceName = worker.ServiceName;
                services.Add(new SpcsDispatchRelaunch.Service(
                    $"Data Exchange Worker Service {serviceName}",
                    $"scai data worker update --service-name {serviceName}",
                    "DMG0042",
                    async () => devChannelSpcsSetupHelper.ClearVersionDriftForDevImages(
                        await workerSnowflakeService.GetStatusAsync(credentials, serviceName, this.ExecutionCancellationToken)),
                    () => workerSnowflakeService.UpgradeIfNeededAsync(
                        credentials, serviceName, cancellationToken: this.ExecutionCancellationToken)));
            }
        }

        var relaunch = new SpcsDispatchRelaunch(this.Console, this.JsonEnvelope, this.Logger);
        return await relaunch.RunAsync(services, autoUpdatePolicy.IsDisabled(), RunFailedCtItemsAsync);

        // Local function capturing credentials. The relaunch calls it only when it needs the
        // number of unfinished workflows.
        async Task<Result<int>> RunFailedCtItemsAsync()
        {
            var connectionString = await credentials.ToConnectionString();
            var operations = databaseOperationsFactory.CreateTargetOperations(connectionString, this.ExecutionCancellationToken);
            return await operations.CloudDataMigration.CountUnfinishedWorkflowsAsync(this.ExecutionCancellationToken);
        }
    }

    /// <summary>
    /// Ensures the environments this command's selected agents run in exist. A local
    /// --start-worker additionally needs the dialect's optional extractor dependencies.
    /// </summary>
    private async Task<Result> EnsureEnvironmentsAsync(CreateWorkflowCommandSettings<TConfigDto> commandSettings)
    {
        if (direct)
        {
            if (ProjectMetadata is null)
            {
                Logger.LogError("Project metadata is not available in {CommandName}", GetType().Name);
                return Result.Failure("PRJ0013");
            }

            return await DataEnvironmentSetup.EnsureDirectModeAsync(
                this.Console,
                environmentSetupService,
                ProjectMetadata.SourceDialect,
                autoUpdatePolicy.IsDisabled(),
                ExecutionCancellationToken);
        }

        // An orchestrator started alone relies on a worker running elsewhere; the warning comes
        // before the environment setup.
        if (startOrchestrator && !startWorker)
        {
            this.Console.Warning("Remember to make sure at least one Data Exchange Worker is running and connected to the same Snowflake account.");
        }

        WorkerEnvironmentSpec? workerSpec = null;
        if (startWorker)
        {
            if (ProjectMetadata is null)
            {
                Logger.LogError("Project metadata is not available in {CommandName}", GetType().Name);
                return Result.Failure("PRJ0013");
            }

            workerSpec = new WorkerEnvironmentSpec(
                DewPipInstallExtraGroups.ForSourceDialect(ProjectMetadata.SourceDialect));
        }

        var report = await this.Console.RunWithSpinnerAsync(
            "Setting up Python environments...",
            () => environmentSetupService.EnsureAsync(
                workerSpec,
                true,
                autoUpdatePolicy.IsDisabled(),
                this.ExecutionCancellationToken));

        return DataEnvironmentSetup.RenderReport(this.Console, report);
    }

    protected override Result<TOptions> BuildOptions(
        CreateWorkflowCommandSettings<TConfigDto> commandSettings)
    {
        // BuildOptions depends on PrepareExecutionAsync having stored the validated config, so it
        // must run afterwards.
        var config = validatedConfig
            ?? throw new InvalidOperationException("validatedConfig must be set by PrepareExecutionAsync before BuildOptions is called.");

        if (commandSettings.StartService)
        {
            var computePoolValidation = ValidateComputePool(commandSettings.ComputePool);
            if (!computePoolValidation.Ok)
            {
                Logger.LogError("Configuration error: {ErrorCode} - {Message}",
                    computePoolValidation.Error.Code, computePoolValidation.Error.Message);
                return Result<TOptions>.Failure(computePoolValidation.Error);
            }
        }
        else if (!string.IsNullOrWhiteSpace(commandSettings.ComputePool))
        {
            this.Console.Warning("--compute-pool is ignored without --start-service");
        }

        EmitConfigContentWarnings(config);

        var warehouse = ResolvedSnowflakeCredentials?.Warehouse;

        if (commandSettings.StartService)
        {
            if (string.IsNullOrWhiteSpace(warehouse))
            {
                return Result<TOptions>.Failure(Errors.WarehouseRequired);
            }

            if (string.IsNullOrWhiteSpace(commandSettings.ComputePool))
            {
                return Result<TOptions>.Failure(Errors.ComputePoolRequired);
            }
        }

        // ResolvedSnowflakeConnectionId is assumed set by the base class before options are built.
        var optionsResult = BuildOptionsCore(commandSettings, config, ResolvedSnowflakeConnectionId!, warehouse);
        if (!optionsResult.Ok)
        {
            return optionsResult;
        }

        var options = optionsResult.Data!;

        if (commandSettings.Direct)
        {
            // Settle the workflow name once, so the driver and the orchestrator options share it.
            preCreatedWorkflowName = GenerateWorkflowName();
            directModeConfigPath = commandSettings.ConfigPath;
            ApplyPreCreatedWorkflowName(options, preCreatedWorkflowName);
        }

        configDisplayContext.WorkflowConfigPath = commandSettings.ConfigPath;
        configDisplayContext.WorkerConfigPath = workerManager.ActiveConfigPath;
        configDisplayContext.Identity = DataConnectionIdentity.For(
            ResolvedSnowflakeConnectionId,
            ProjectMetadata?.SourceConnection,
            MetadataSchema,
            orchestratorAffinity);

        return Result<TOptions>.Success(options);
    }

    protected abstract string MetadataSchema { get; }

    private async Task<Result> ReadAndValidateConfigAsync(CreateWorkflowCommandSettings<TConfigDto> commandSettings)
    {
        var configPath = ResolveConfigPath(commandSettings);

        var pathValidation = ValidateConfigPath(configPath);
        if (!pathValidation.Ok)
        {
            Logger.LogError("Configuration error: {ErrorCode} - {Message}", pathValidation.Error.Code, pathValidation.Error.Message);
            return pathValidation;
        }

        Logger.LogInformation("Loading workflow configuration from: {ConfigPath}", configPath);

        // Not cancellable: the file is small and the execution token is not yet meaningful here.
        var configContent = await File.ReadAllTextAsync(configPath, CancellationToken.None);

        string? resolvedSourcePlatform = null;
        if (ValidationFlow == WorkflowConfigValidationFlow.Migration)
        {
            // sourcePlatform is peeked from the raw YAML before validation, because the schema
            // check needs it. Peek failures are logged at debug level and leave it null.
            var peekedSourcePlatform = DataSourcePlatformResolver.ReadYamlSourcePlatform(
                configContent,
                ex => Logger.LogDebug(ex, "Could not peek sourcePlatform from migration YAML before validation"));
            var resolveSourcePlatform = ResolveProjectSourcePlatform(
                commandSettings.SourceLanguage,
                peekedSourcePlatform,
                CredentialsManager);
            if (resolveSourcePlatform.Error is { } resolveError)
            {
                Logger.LogError("Configuration error: {ErrorCode} - {Message}", resolveError.Code, resolveError.Message);
                return Result.Failure(resolveError);
            }

            resolvedSourcePlatform = resolveSourcePlatform.Data;
        }

        // Direct Mode skips the local schema validation.
        if (!direct)
        {
            var validationResult = await orchestratorService.ValidateWorkflowConfigAsync(configPath, ValidationFlow, resolvedSourcePlatform);
            if (!validationResult.Ok)
            {
                Logger.LogError("Configuration error: {ErrorCode} - {Message}",
                    validationResult.Error.Code, validationResult.Error.Message);
                return Result.Failure(validationResult.Error);
            }

            if (!validationResult.Data!.Valid)
            {
                // Each error goes on its own indented line beginning with "-".
                var errorsList = string.Join("", validationResult.Data.Errors.Select(error => $"\n  - {error}"));
                var validationError = Result.Failure(Errors.ConfigFileInvalidSchema, ("errors", errorsList));
                Logger.LogError("Configuration error: {ErrorCode} - {Message}",
                    validationError.Error.Code, validationError.Error.Message);
                return validationError;
            }
        }

        var contentValidation = ValidateConfigContent(configContent);
        if (!contentValidation.Ok)
        {
            Logger.LogError("Configuration error: {ErrorCode} - {Message}",
                contentValidation.Error.Code, contentValidation.Error.Message);
            return Result.Failure(contentValidation.Error);
        }

        validatedConfig = contentValidation.Data!;
        // The resolved, trimmed path is written back so later steps (BuildOptions, Direct Mode)
        // use the same file.
        commandSettings.ConfigPath = configPath;
        return Result.Success();
    }

    private string ResolveConfigPath(CreateWorkflowCommandSettings<TConfigDto> commandSettings)
    {
        return string.IsNullOrWhiteSpace(commandSettings.ConfigPath)
            ? DefaultConfigPath
            : commandSettings.ConfigPath.Trim();
    }

    private Result ValidateConfigPath(string configPath)
    {
        if (string.IsNullOrWhiteSpace(configPath))
        {
            return Result.Failure(Errors.ConfigPathRequired);
        }

        if (!File.Exists(configPath))
        {
            return Result.Failure(Errors.ConfigFileNotFound, ("path", configPath));
        }

        // The extension is lowercased so the per-workflow check is case-insensitive, e.g. ".YAML"
        // is treated like ".yaml".
        var extension = Path.GetExtension(configPath).ToLowerInvariant();
        if (!IsValidConfigExtension(extension))
        {
            return Result.Failure(Errors.ConfigFileInvalidFormat, ("path", configPath));
        }

        return Result.Success();
    }

    private Result ValidateComputePool(string? computePool)
    {
        if (string.IsNullOrWhiteSpace(computePool))
        {
            return Result.Failure(Errors.ComputePoolRequired);
        }

        return Result.Success();
    }

    /// Always written under the flat `workflowName` key regardless of the pipeline-specific
    /// Result field — the shared JsonFailure record carries a generic Details map and the JSON
    /// consumer keys off that name.
    private IReadOnlyDictionary<string, object>? FinishedWithFailuresDetails(TState state)
    {
        // Falls back to the pre-created Direct Mode name when the state does not carry one.
        var workflowName = GetRemoteWorkflowName(state) ?? preCreatedWorkflowName;
        return string.IsNullOrEmpty(workflowName)
            ? null
            : new Dictionary<string, object> { [WorkflowNameDetailKey] = workflowName };
    }

    // Workflow-specific remote job handling
    protected override bool IsRemoteJobCreated(JobState<TState> state)
    {
        return GetRemoteWorkflowName(state.Data) is not null;
    }

    protected override string GetRemoteJobId(JobState<TState> state)
    {
        return GetRemoteWorkflowName(state.Data)
               ?? throw new InvalidOperationException("Workflow Name not found in state");
    }

    protected override void OnJobInfoAvailable(string remoteJobId, TState initialState)
    {
        pendingWorkflowName = remoteJobId;
        // Reports resolve to <projectRoot>/reports/<subdir>/<name>. They are null with
        // --skip-reports or without a project, which turns every report write off.
        reportOutputDir = ResolveReportOutputDir(ProjectRoot, skipReports, ReportsSubdirectory, GetReportDirectoryName(remoteJobId));
    }

    /// <summary>Null — not an empty-pathed directory carrying the reports subdirectory — when there is no project to report into.</summary>
    internal static string? ResolveReportOutputDir(string? projectRoot, bool skipReports, string reportsSubdirectory, string reportDirectoryName)
        => projectRoot is null || skipReports ? null : Path.Combine(projectRoot, "reports", reportsSubdirectory, reportDirectoryName);

    protected override async Task<JobResult<TState>> RunJobAsync(string migrationProjectId, TOptions jobOptions)
    {
        // Rendered at most once; the flag in RenderDispatchReadinessAsync guards against a second
        // run through ExecuteWithProgressAsync.
        await RenderDispatchReadinessAsync();
        return await base.RunJobAsync(migrationProjectId, jobOptions);
    }

    protected override async Task<JobResult<TState>> ExecuteWithProgressAsync(TOptions jobOptions)
    {
        await RenderDispatchReadinessAsync();

        Func<Task<JobResult<TState>>> runCore = () => RunWithProgressAsync(jobOptions);

        if (direct)
        {
            if (string.IsNullOrWhiteSpace(preCreatedWorkflowName) || string.IsNullOrWhiteSpace(directModeConfigPath))
            {
                return JobResult<TState>.Failure(
                    JobErrorKind.Usage,
                    "Direct Mode requires a pre-created workflow name and config path from BuildOptions.");
            }

            // Every dialect but BigQuery needs the worker config generated in PrepareExecutionAsync.
            var deaConfigPath = workerManager.ActiveConfigPath;
            var requiresWorker = ProjectMetadata?.SourceDialect != SourceDialect.BigQuery;
            if (requiresWorker && string.IsNullOrWhiteSpace(deaConfigPath))
            {
                return JobResult<TState>.Failure(
                    JobErrorKind.Usage,
                    "Direct Mode requires a hydrated DEA config; GenerateWorkerConfigAsync did not set ActiveConfigPath.");
            }

            // The previous delegate is captured before runCore is reassigned; otherwise the lambda
            // would call itself.
            var orchestratorCore = runCore;
            runCore = async () =>
            {
                if (requiresWorker)
                {
                    await WaitForWorkerReadyAsync();
                }

                return await orchestratorCore();
            };
            // The Direct Mode wrapper is the outermost layer, so it launches the driver before the
            // worker wait and the orchestrator watch run.
            runCore = DataEnvironmentSetup.WrapWithDirectMode(
                runCore,
                directModeService,
                directModeConfigPath,
                preCreatedWorkflowName,
                ResolveDirectModeSourcePlatform(jobOptions),
                ResolvedSnowflakeConnectionId,
                ValidationFlow == WorkflowConfigValidationFlow.Migration,
                requiresWorker ? deaConfigPath : null,
                orchestratorAffinity,
                ExecutionCancellationToken);
        }
        else
        {
            if (startWorker)
            {
                // Worker wrapping comes before orchestrator wrapping, so the worker is started
                // first and the orchestrator wrapper runs around it.
                runCore = DataEnvironmentSetup.WrapWithWorker(runCore, workerManager, this.Console);
            }

            if (startOrchestrator)
            {
                var orchestratorCore = runCore;
                runCore = DataEnvironmentSetup.WrapWithOrchestrator(
                    async orchestratorExited =>
                    {
                        // The exit token is saved before the watch starts, so PickupTimeout and
                        // JobRunnerExited observe this orchestrator's lifetime.
                        localOrchestratorExited = orchestratorExited;
                        await WaitForWorkerReadyAsync(orchestratorExited);
                        return await orchestratorCore();
                    },
                    orchestratorService,
                    this.Console,
                    ResolvedSnowflakeConnectionId,
                    orchestratorAffinity,
                    ExecutionCancellationToken);
            }
        }

        return await runCore();
    }

    /// <summary>
    /// Renders the dispatch-readiness checks once before the run, when the invocation
    /// leaves the workflow to remote services and credentials are resolved. Under --json
    /// the findings are emitted as warnings instead.
    /// </summary>
    private async Task RenderDispatchReadinessAsync()
    {
        if (!dispatchReadinessRendered
            && runDispatchReadinessCheck
            && ResolvedSnowflakeCredentials is { } dispatchCredentials)
        {
            // The flag is set before the awaits, so a second call during the check does not start
            // it again.
            dispatchReadinessRendered = true;
            var defaultDatabase = SnowConvertMetadata.DatabaseName;
            var localOrchestratorAffinities = localProcessRegistry.GetLiveAffinities(LocalProcessKind.Orchestrator, ResolvedSnowflakeConnectionId, defaultDatabase);
            var localWorkerAffinities = localProcessRegistry.GetLiveAffinities(LocalProcessKind.Worker, ResolvedSnowflakeConnectionId, defaultDatabase);

            Task<IReadOnlyList<DoctorCheck>> CheckAsync() => DispatchInfrastructureCheck.RunAsync(
                orchestratorSnowflakeService,
                workerSnowflakeService,
                dispatchCredentials,
                orchestratorAffinity,
                localOrchestratorAffinities,
                localWorkerAffinities,
                ExecutionCancellationToken);

            if (JsonEnvelope.IsActive)
            {
                // Under --json the same findings surface through the warning channel
                // instead and the workflow proceeds.
                foreach (var (code, message) in DispatchReadinessWarnings.FromChecks(await CheckAsync()))
                {
                    EmitWarning(code, message);
                }
            }
            else
            {
                var checks = await this.Console.RunWithSpinnerAsync(
                    "Checking dispatch infrastructure...",
                    CheckAsync);

                if (checks.Count > 0)
                {
                    doctorWriter.WriteCompactChecks(checks);
                }
            }
        }
    }

    /// <summary>
    /// Waits until the orchestrator side is ready before the job proceeds.
    /// </summary>
    private Task WaitForWorkerReadyAsync(CancellationToken cancellationToken = default)
        => DataEnvironmentSetup.WaitForOrchestratorReadyAsync(databaseOperationsFactory, ResolvedSnowflakeCredentials, this.Console, cancellationToken);

    /// <summary>
    /// Runs the migration/extraction/transformation job while rendering progress as
    /// chosen by <see cref="ResolveWatchRendering"/>, then writes the final reports.
    /// </summary>
    private async Task<JobResult<TState>> RunWithProgressAsync(TOptions jobOptions)
    {
        JobResult<TState>? result = null;
        var projectId = (ProjectMetadata
            ?? throw new InvalidOperationException("Project metadata is required before RunWithProgressAsync runs.")).ProjectId;

        // An unknown rendering value leaves result null, which throws at the end of this method.
        switch (ResolveWatchRendering(this.JsonEnvelope.IsActive, CanRenderLive, direct, this.Console.IsInteractiveTerminal()))
        {
            case WatchRendering.Live:
                result = await RunJobBesideLiveDisplayAsync(projectId, jobOptions);
                WriteWatchSummary(result);
                break;

            case WatchRendering.Plain:
                Spectre.Console.AnsiConsoleExtensions.MarkupLine(this.Console, ConsoleFormatters.Dim(
                    "Not an interactive terminal: live progress is off until the workflow finishes."));
                result = await RunJobAsync(projectId, jobOptions);
                WriteWatchSummary(result);
                break;

            case WatchRendering.StatusLine:
                result = await RunJobAsync(projectId, jobOptions);
                this.Writer.WriteProgressStatus(NoLiveCompletionMessage);
                break;

            case WatchRendering.DirectModeSpinner:
                result = await this.Console.RunWithSpinnerAsync(DirectModeWaitMessage, () => RunJobAsync(projectId, jobOptions));
                WriteWatchSummary(result);
                break;
        }

        if (reportOutputDir is not null)
        {
            // Fall back to the last state seen when the result carries none.
            var finalState = result?.Data ?? lastKnownState;
            if (finalState is not null)
            {
                await WriteFinalReportsAsync(reportOutputDir, finalState);
            }
        }

        DisplayReportPath();

        return result ?? throw new InvalidOperationException("RunWithProgressAsync completed without producing a result.");
    }

    /// <summary>
    /// Runs the job beside the live display. The display ends when the job completes or
    /// the display fails; the job itself is always awaited to completion.
    /// </summary>
    private async Task<JobResult<TState>> RunJobBesideLiveDisplayAsync(string projectId, TOptions jobOptions)
    {
        // The job starts before the live display opens and is awaited at the end whatever happens
        // to the display, so a rendering failure never abandons or cancels the run.
        var job = RunJobAsync(projectId, jobOptions);

        try
        {
            await RunLiveUpdatesAsync(async ctx =>
            {
                liveContext = ctx;
                if (startWorker || startOrchestrator)
                {
                    StartSpinnerAnimation();
                }
                else if (lastKnownState is { } initialState)
                {
                    TryUpdateLive(ctx, BuildProgressDisplay(initialState));
                }

                try
                {
                    // Either outcome is the end of the watch: the run's own completion,
                    // or the live display failing mid-watch.
                    await Task.WhenAny(job, liveDisplayFailure.Task);
                }
                finally
                {
                    // Cleanup runs in finally so the spinner task stops and the context is cleared
                    // whether the wait ends normally or throws.
                    StopSpinnerAnimation();
                    liveContext = null;
                }
            });
        }
        catch (Exception ex)
        {
            OnLiveDisplayFailed(ex);
        }

        // liveDisplayFailed can also be set from TryUpdateLive on another thread, so it is read
        // after the display has closed rather than only in the catch.
        if (liveDisplayFailed)
        {
            AnsiConsoleExtensions.MarkupLine(this.Console, ConsoleFormatters.Dim(
                "Not an interactive terminal: live progress is off until the workflow finishes."));
        }

        return await job;
    }

    private void OnLiveDisplayFailed(Exception ex)
    {
        // Runs at most once: several sources (the spinner tick, ProcessStateChanged, the
        // RunLiveUpdatesAsync catch) can report the same failure.
        if (liveDisplayFailed)
        {
            return;
        }

        liveDisplayFailed = true;
        liveContext = null;
        StopSpinnerAnimation();
        Logger.LogWarning(ex, "Live progress display failed; continuing the watch without it.");
        // TrySetResult, because later failures must not throw. Completing this wakes the WhenAny
        // in RunJobBesideLiveDisplayAsync so the display ends.
        liveDisplayFailure.TrySetResult();
    }

    private void TryUpdateLive(LiveDisplayContext ctx, IRenderable display)
    {
        try
        {
            ctx.UpdateTarget(display);
        }
        catch (IOException ex)
        {
            OnLiveDisplayFailed(ex);
        }
    }

    /// Writes the workflow header and its final state once the watch has ended.
    private void WriteWatchSummary(JobResult<TState>? result)
    {
        if (pendingWorkflowName is not null)
        {
            WriteWorkflowHeader(pendingWorkflowName);
        }

        if (result?.Data is { } finalState)
        {
            WriteFinalState(finalState);
        }
    }

    protected override int HandleJobResult(JobResult<TState> result)
    {
        // A watch stopped by StopWatch takes priority: DMG0083 carries the log tail and log path
        // and replaces the generic failure message.
        if (!result.Ok && watchStoppedError is not null)
        {
            DisplayAndLogError(watchStoppedError, Writer.JobTitle);
            return 1;
        }

        // A finished workflow that skipped its work is a failure. Outside watch mode, or
        // under --json, the state is still written before the error.
        if (result is { Ok: true, Data: { } finalState } && DescribeFinishedSkipped(finalState) is { } skippedError)
        {
            // In watch mode without --json, WriteWatchSummary has already shown the final state,
            // so it is written here only in the other cases, to avoid showing it twice.
            if (!watch || JsonEnvelope.IsActive)
            {
                Writer.WriteResults(finalState);
            }

            DisplayAndLogError(skippedError, Writer.JobTitle);
            return 1;
        }

        if (result is { Ok: true, Data: { } failedWorkflow } &&
            DescribeFinishedWithFailures(failedWorkflow) is { } failureMessage)
        {
            if (!watch || JsonEnvelope.IsActive)
            {
                Writer.WriteResults(failedWorkflow);
            }

            var title = Writer.JobTitle;
            var message = title + " failed: " + failureMessage;
            DisplayAndLogError(message, title, FinishedWithFailuresDetails(failedWorkflow));
            return 1;
        }

        // Non-failure completion with nothing to publish (filter mismatch, zero extractions):
        // warn so CI callers, who judge by exit code, can tell "succeeded" from "vacuous".
        if (result is { Ok: true, Data: { } terminalState } &&
            DescribeFinishedWithNoTables(terminalState) is { } noTablesMessage)
        {
            EmitWarning("WORKFLOW_FINISHED_WITH_NO_TABLES", noTablesMessage);
        }

        // Interactive watch success returns 0 directly because the summary has already been
        // rendered.
        if (watch && result.Ok && !JsonEnvelope.IsActive)
        {
            return 0;
        }

        // Under --json a bare 0 from the watch would carry no envelope; hand a watch exit
        // to the base so it renders like a single-shot run.
        return base.HandleJobResult(result);
    }

    private void DisplayReportPath()
    {
        if (reportOutputDir is null || !Directory.Exists(reportOutputDir) || this.JsonEnvelope.IsActive)
        {
            return;
        }

        this.Console.Spacing();
        this.Console.InfoLine("Reports", reportOutputDir);
    }

    protected override void ProcessStateChanged(JobState<TState> state)
    {
        var workflowState = state.Data;
        // Set before the live update and the report write so that the spinner loop,
        // OnJobRunnerExited and the final-report fallback all see the newest state, even when
        // rendering or writing fails.
        lastKnownState = workflowState;

        // Live is updated here only while no spinner runs. With a spinner, the 80 ms loop redraws
        // from lastKnownState, so an update here would only be replaced on the next tick.
        if (liveContext is { } ctx && spinnerCts is null)
        {
            // In-watching state changes still drive Live; the spinner branch instead lets
            // its 80ms tick animate the stored state so the spinner stays alive between
            // server reports.
            TryUpdateLive(ctx, BuildProgressDisplay(workflowState));
        }

        if (reportOutputDir is null)
        {
            return;
        }

        try
        {
            // Report writing is best effort: an exception is logged and the watch goes on, so a
            // disk error cannot end a running workflow.
            WriteReportsForState(reportOutputDir, workflowState);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to write reports to {OutputDir}", reportOutputDir);
        }
    }

    /// <summary>
    /// Only started for --start-worker or --start-orchestrator, whose local processes write output
    /// worth animating.
    /// </summary>
    private void StartSpinnerAnimation()
    {
        spinnerCts = new CancellationTokenSource();
        var token = spinnerCts.Token;

        // Redraws every 80 ms so the spinner and the local processes' recent output keep
        // moving between state updates.
        Task.Run(async () =>
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // Cancelling during the delay ends the loop through the catch. Cancelling
                    // between ticks is caught by the while condition.
                    await Task.Delay(80, token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }

                // Both values are read once into locals because other threads can null them at any
                // moment (volatile fields).
                if (liveContext is { } ctx && lastKnownState is { } state)
                {
                    var display = BuildProgressDisplay(state);
                    var workerActivity = startWorker ? workerManager.RecentActivity : null;
                    var orchestratorActivity = startOrchestrator ? orchestratorService.RecentActivity : null;
                    display = ActivityRenderer.WithActivity(
                        display,
                        workerActivity,
                        orchestratorActivity,
                        workerSpinnerTick++);
                    TryUpdateLive(ctx, display);
                }
            }
        }, token);
    }

    private void StopSpinnerAnimation()
    {
        // Interlocked.Exchange lets the live display's finally block and OnLiveDisplayFailed both
        // call this; only the caller that takes the source cancels and disposes it, so it is never
        // disposed twice.
        var cts = Interlocked.Exchange(ref spinnerCts, null);
        cts?.Cancel();
        cts?.Dispose();
    }

}
