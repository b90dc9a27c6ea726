/*
 * Runs the Python data-migration orchestrator as a child process and turns what it does into
 * Result values or doctor checks. Each launch builds a PythonLaunchSpec from the venv's Python
 * executable, the resolved Snowflake session overrides and the cadence defaults. It then starts
 * the spec in one of three ways: as a single background process kept in workerProcess, as a
 * blocking foreground run, or as a pid-file-tracked detached process. The public start paths hold
 * the venv for the new process id once it has started. RunBackgroundAsync runs start, a caller
 * body and StopAsync in that order. The doctor, migrate-schema and validate-workflow-config
 * subcommands each provision the venv, buffer both output streams and map the exit code and stderr
 * text to a result.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigrationOrchestrator;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Services.Doctor;
using Snowflake.SnowConvert.Jobs.Services.Workflow;
using static Snowflake.SnowConvert.Results.Result;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Service for managing data migration orchestrator operations.
/// Single-instance: there is at most one background data migration orchestrator
/// process held by this service at a time.
/// </summary>
public class OrchestratorService : IOrchestratorService, IDisposable
{
    /// <summary>
    /// Source of the Python executable path, venv setup, the venv hold for running processes, and
    /// the held-back version reported in migrate-schema failures.
    /// </summary>
    private readonly DataMigrationOrchestratorEnvironmentManager _environmentManager;
    private readonly StartupOptions _startupOptions;
    private readonly ILogger<OrchestratorService> _logger;
    /// <summary>
    /// Optional; passed as is, possibly null, to SnowflakeSessionOverrides.ResolveAsync on every
    /// launch.
    /// </summary>
    private readonly ICredentialsManager? _credentialsManager;
    /// <summary>
    /// Optional; when it is absent, or when it resolves to null, SNOWFLAKE_INGEST_WAREHOUSE is not
    /// written into the launch environment.
    /// </summary>
    private readonly IOrchestratorIngestWarehouseSource? _ingestWarehouseSource;

    /// <summary>
    /// Failure text used by both the background and the foreground paths when ShellProcess.Start
    /// returns false.
    /// </summary>
    private const string ProcessDidNotStartMessage =
        "Data orchestrator process did not start.";

    /// <summary>
    /// Returned under DMG0011 by every path that needs a connection name, before any process or
    /// override resolution happens, when the name is null, empty or whitespace.
    /// </summary>
    private const string ConnectionNameRequiredMessage =
        "Snowflake connection name is required.";

    /// <summary>
    /// Labels on the DoctorCheck entries that RunDoctorAsync builds itself; environment-setup
    /// failures and doctor-process failures use different labels.
    /// </summary>
    private const string LabelOrchestratorEnvironment = "Orchestrator environment";
    private const string LabelOrchestratorDoctor = "Orchestrator doctor";

    /// <summary>
    /// Disables auto-update for this command: the Python environment manager
    /// keeps whatever version is already installed.
    /// </summary>
    internal const string NoAutoUpdateFlag = "--no-auto-update";

    /// <summary>
    /// Settings key that controls the persistent auto-update default.
    /// </summary>
    internal const string AutoUpdateSettingKey = "autoUpdate";

    /// <summary>
    /// Local-process cadence default for <c>ORCHESTRATOR_TASK_PULL_INTERVAL_SECONDS</c>
    /// when the caller did not supply one.
    /// </summary>
    private const int LocalTaskPullIntervalSeconds = 3;

    /// <summary>
    /// Local-process cadence default for <c>ORCHESTRATOR_WORKFLOW_CYCLE_INTERVAL_SECONDS</c>.
    /// </summary>
    private const int LocalWorkflowCycleIntervalSeconds = 2;

    /// <summary>
    /// Used only by StartDetachedAsync to test whether the pid read from the pid file belongs to a
    /// live process.
    /// </summary>
    private readonly IProcessSignaler signaler;

    /// <summary>
    /// Most recent stdout lines from the data-migration orchestrator process,
    /// so monitor views can render what the background work is doing.
    /// </summary>
    private readonly RecentActivityBuffer activityBuffer;

    /// <summary>
    /// The running background orchestrator process started by
    /// <see cref="StartBackground(ShellProcess)"/>.
    /// </summary>
    private ShellProcess? workerProcess;

    /// <summary>
    /// Recent stdout/stderr lines of the latest background launch attempt. Reassigned
    /// at the start of every launch attempt and kept after <see cref="StopAsync"/>
    /// clears <see cref="workerProcess"/>.
    /// </summary>
    private DetachedLocalProcessRunner.RecentLines outputTail = new(20);

    /// <summary>
    /// Initializes a new instance of the <see cref="OrchestratorService"/> class.
    /// </summary>
    public OrchestratorService(
        DataMigrationOrchestratorEnvironmentManager environmentManager,
        StartupOptions startupOptions,
        ILogger<OrchestratorService> logger,
        IProcessSignaler? processSignaler = null,
        ICredentialsManager? credentialsManager = null,
        IOrchestratorIngestWarehouseSource? ingestWarehouseSource = null)
    {
        _environmentManager = environmentManager;
        _startupOptions = startupOptions;
        _logger = logger;
        _credentialsManager = credentialsManager;
        _ingestWarehouseSource = ingestWarehouseSource;
        // Falls back to a ProcessSignaler when none is injected.
        signaler = processSignaler ?? new ProcessSignaler();
        // Holds five stdout lines; unlike outputTail it is never replaced between launches and
        // never receives stderr.
        activityBuffer = new RecentActivityBuffer(5);
    }

    /// <summary>
    /// The most recent orchestrator stdout lines, oldest first.
    /// </summary>
    public IReadOnlyList<string> RecentActivity => activityBuffer.Snapshot;

    /// <summary>
    /// Creates the orchestrator Python venv and installs dependencies. When
    /// <paramref name="force"/> is set, the venv is recreated from scratch.
    /// </summary>
    public async Task<Result> EnsureEnvironmentAsync(bool skipPipUpgrade, string? pipExtras = null, CancellationToken cancellationToken = default, Action<string>? onPipOutput = null, bool force = false)
    {
        // Checked once, up front; an already-cancelled token throws here instead of producing a
        // Failure.
        cancellationToken.ThrowIfCancellationRequested();

        try
        {
            // Positional mapping: skipPipUpgrade fills the noAutoUpdate parameter and onPipOutput
            // fills onOutput, and these are forwarded on to the environment manager.
            await SetupPythonEnvironmentAsync(skipPipUpgrade, onPipOutput, pipExtras, force);
            return Success();
        }
        catch (OperationCanceledException)
        {
            // Must come before the general catch below, or cancellation would be reported as a
            // DMG0011 failure instead of propagating.
            throw;
        }
        catch (VenvInUseException venvInUseException)
        {
            _logger.LogWarning(
                venvInUseException,
                "Orchestrator Python environment is in use; not changing it");
            // DMG0076 carries the exception's own ErrorContext rather than a message pair.
            return Failure("DMG0076", venvInUseException.ErrorContext);
        }
        catch (ProvisionedVenvCannotServeException idleException)
        {
            _logger.LogWarning(
                idleException,
                "Orchestrator Python environment was provisioned outside scai and cannot serve this request");
            // DMG0077 likewise reuses the exception's ErrorContext.
            return Failure("DMG0077", idleException.ErrorContext);
        }
        catch (Exception ex)
        {
            // Any other setup error becomes DMG0011, with the exception message as the only
            // context entry.
            _logger.LogError(ex, "Failed to set up orchestrator Python environment");
            return Failure("DMG0011",
                context: [("message", ex.Message)]);
        }
    }

    /// <summary>
    /// Starts the data migration orchestrator as a background process.
    /// </summary>
    public Result Start(string snowflakeConnectionName, string? affinity = null)
    {
        // Blocks the calling thread on the async start, including the session-override resolution.
        return StartAsync(snowflakeConnectionName, affinity).GetAwaiter().GetResult();
    }

    private async Task<Result> StartAsync(
        string snowflakeConnectionName,
        string? affinity
    ){
        // Validates the name before BuildOrchestratorLaunchAsync, so nothing is resolved or
        // started for a blank name.
        if (string.IsNullOrWhiteSpace(snowflakeConnectionName))
        {
            return Failure("DMG0011",
                context: [("message", ConnectionNameRequiredMessage)]);
        }

        var launch = await BuildOrchestratorLaunchAsync(snowflakeConnectionName, affinity);
        // No console sharing here, unlike the foreground path, which passes shareConsole: true.
        var process = launch.ToShellProcess();

        // StartBackground replaces workerProcess and outputTail whether or not the process
        // actually starts.
        var result = StartBackground(process);

        // Hold the venv so it is not deleted out from under the running orchestrator.
        if (result.Ok)
        {
            // The venv is held only when the process started, keyed by its process id.
            _environmentManager.HoldVenvFor(process.Id);
        }

        return result;
    }

    /// <summary>
    /// How long <see cref="StopAsync"/> waits after the graceful shutdown request before
    /// force-killing a background orchestrator.
    /// </summary>
    internal TimeSpan BackgroundStopGracePeriod { get; set; } = PythonProcessHelpers.ForegroundStopGracePeriod;

    /// <summary>
    /// Records the process in workerProcess before Start is attempted, so the field is already set
    /// when Start returns false.
    /// </summary>
    internal Result StartBackground(ShellProcess process)
    {
        workerProcess = process;

        // A fresh tail per attempt.
        var tail = new DetachedLocalProcessRunner.RecentLines(20);
        // Handlers capture the local tail, not the field, so lines from this attempt keep landing
        // in this attempt's buffer even if a later launch reassigns outputTail.
        outputTail = tail;

        _logger.LogDebug("Starting orchestrator: {command}", workerProcess.GetProcessStartInfoAsString());

        // A false return yields DMG0011 and no output handlers are attached.
        if (!workerProcess.Start())
        {
            return Failure("DMG0011",
                context: [("message", ProcessDidNotStartMessage)]);
        }

        // A null Data value marks the end of the redirected stream in .NET's
        // DataReceivedEventArgs, so it is dropped before logging or buffering.
        workerProcess.HandleStandardOutput((_, args) =>
        {
            if (args.Data == null) return;
            _logger.LogDebug("[data-migration-orchestrator] {message}", args.Data);
            // Stdout feeds both the monitor buffer (five lines) and the launch tail (twenty
            // lines).
            activityBuffer.Add(args.Data);
            tail.Add(args.Data);
        });

        workerProcess.HandleStandardError((_, args) =>
        {
            if (args.Data == null) return;
            // Stderr lines are logged as warnings and go only to the launch tail, never to
            // RecentActivity.
            _logger.LogWarning("[data-migration-orchestrator | stderr] {message}", args.Data);
            tail.Add(args.Data);
        });

        return Success();
    }

    /// <summary>
    /// Runs the data migration orchestrator in the foreground, blocking until the
    /// process exits or <paramref name="cancellationToken"/> is cancelled. Cancellation
    /// stops the process, waiting up to <see cref="PythonProcessHelpers.ForegroundStopGracePeriod"/>
    /// before force-killing.
    /// </summary>
    public async Task<Result> RunForegroundAsync(string snowflakeConnectionName, Action<string>? onStdout = null, Action<string>? onStderr = null, string? affinity = null, Action? onReady = null, CancellationToken cancellationToken = default)
    {
        // An already-cancelled token throws before the connection name is checked or any process
        // is started.
        cancellationToken.ThrowIfCancellationRequested();

        if (string.IsNullOrWhiteSpace(snowflakeConnectionName))
        {
            return Failure("DMG0011",
                context: [("message", ConnectionNameRequiredMessage)]);
        }

        var launch = await BuildOrchestratorLaunchAsync(snowflakeConnectionName, affinity);
        // shareConsole: true, unlike the background and detached launches.
        var process = launch.ToShellProcess(shareConsole: true);

        _logger.LogDebug("Executing command: {command}", process.GetProcessStartInfoAsString());

        if (!process.Start())
        {
            return Failure("DMG0011",
                context: [("message", ProcessDidNotStartMessage)]);
        }

        // Held as soon as the process starts, before readiness is known, so even a run that fails
        // before becoming ready has held the venv.
        _environmentManager.HoldVenvFor(process.Id);

        // Fed every non-null line from both streams; IsReady is read only after exit, to classify
        // how the run ended.
        var readiness = new ForegroundReadiness(new OrchestratorReadinessDetector(), onReady);

        process.HandleStandardOutput((_, args) =>
        {
            if (args.Data != null)
            {
                onStdout?.Invoke(args.Data);
                readiness.Observe(args.Data);
            }
        });
        process.HandleStandardError((_, args) =>
        {
            if (args.Data == null) return;
            _logger.LogWarning("[data-migration-orchestrator | stderr] {message}", args.Data);
            onStderr?.Invoke(args.Data);
            readiness.Observe(args.Data);
        });

        // Passing the token and grace period lets cancellation stop the child, gracefully first
        // and then by force, instead of abandoning it.
        var exitCode = await process.WaitForExitAsync(cancellationToken,
            PythonProcessHelpers.ForegroundStopGracePeriod,
            onWarning: warning => _logger.LogWarning("Data migration orchestrator stop: {warning}", warning));

        // Cancellation is a stop, not a failure.
        if (cancellationToken.IsCancellationRequested)
        {
            // After cancellation the exit code is only logged; the result is Success whatever the
            // code.
            _logger.LogInformation("Data migration orchestrator stopped on request (exit code {exitCode})", exitCode);
            return Success();
        }

        // Checked before the exit code, so a clean exit that never signalled readiness still
        // fails, e.g. code 0 gives "exited with code 0 before it was ready".
        if (!readiness.IsReady)
        {
            _logger.LogError(
                "Data migration orchestrator exited with code {exitCode} before it was ready",
                exitCode);

            return Failure(
                "DMG0011",
                context: [("message", $"Data migration orchestrator exited with code {exitCode} before it was ready")]);
        }

        // Reached only by a ready, uncancelled run; any non-zero code fails with that code in the
        // message.
        if (exitCode != 0)
        {
            _logger.LogError("Data migration orchestrator exited with code {exitCode}", exitCode);

            return Failure(
                "DMG0011",
                context: [("message", $"Data migration orchestrator exited with code {exitCode}")]);
        }

        return Success();
    }

    /// <summary>
    /// Starts the data migration orchestrator as a pid-file-tracked detached local process.
    /// Output goes to a per-run log in the data logs directory.
    /// </summary>
    public async Task<Result<DetachedLocalProcess>> StartDetachedAsync(string snowflakeConnectionName, string pidFilePath, TimeSpan readyTimeout, string? affinity = null, CancellationToken cancellationToken = default)
    {
        // An already-cancelled token throws before the pid file is read or anything is launched.
        cancellationToken.ThrowIfCancellationRequested();

        // The non-generic Failure helper does not fit this return type, hence the
        // Result<DetachedLocalProcess> form.
        if (string.IsNullOrWhiteSpace(snowflakeConnectionName))
        {
            return Result<DetachedLocalProcess>.Failure("DMG0011",
                context: [("message", ConnectionNameRequiredMessage)]);
        }

        // A live pid recorded in the pid file means the orchestrator is already
        // running: point at the stop command instead of spawning a second copy,
        // and leave the pid file untouched.
        if (LocalPidFileStop.TryReadPid(pidFilePath, _logger, out var runningPid)
            && signaler.IsAlive(runningPid))
        {
            // DMG0068 names the process kind, the live pid and the stop command the user should
            // run.
            return Result<DetachedLocalProcess>.Failure("DMG0068",
                context: new (string key, object? value)[]
                {
                    ("process", "orchestrator"),
                    ("pid", runningPid),
                    ("stopCommand", "scai data orchestrator stop --local"),
                });
        }

        // Same launch spec as the other paths; the detached runner then adjusts its environment
        // dictionary in place before the process starts.
        var launch = await BuildOrchestratorLaunchAsync(snowflakeConnectionName, affinity);
        DetachedLocalProcessRunner.PrepareDetachedEnvironment(launch.Environment);

        // The per-run log path is built from the data logs directory and the "orchestrator" name.
        var output = DetachedLocalProcessRunner.CreateLogPath(
            ProjectPathUtils.EnsureDataLogsDirectory(_startupOptions), "orchestrator");

        // The runner is given the readiness detector, the pid file and the timeout; its Result is
        // returned unchanged.
        var started = await DetachedLocalProcessRunner.StartAsync(
            launch,
            output,
            new OrchestratorReadinessDetector(),
            pidFilePath,
            readyTimeout,
            "orchestrator",
            _logger,
            cancellationToken);

        // Hold the venv so it is not deleted out from under the running orchestrator.
        if (started is { Ok: true, Data: { } process })
        {
            // The detached process is held by its Pid, whereas the other paths use
            // ShellProcess.Id.
            _environmentManager.HoldVenvFor(process.Pid);
        }

        return started;
    }

    /// <summary>
    /// Stops the background orchestrator process gracefully, then kills it if the
    /// graceful stop does not finish within <see cref="BackgroundStopGracePeriod"/>.
    /// </summary>
    public void Stop()
    {
        // Synchronous wrapper that blocks until the graceful stop, or the kill, completes.
        StopAsync().GetAwaiter().GetResult();
    }

    /// <inheritdoc />
    public async Task StopAsync()
    {
        // No background process means nothing to stop; calling again after a stop returns here at
        // once.
        if (workerProcess is not { } process)
        {
            return;
        }

        // Clear first so a repeated Stop or Dispose does nothing.
        workerProcess = null;

        _logger.LogInformation("Stopping data migration orchestrator...");

        // The captured local is stopped even though the field is already null, using the
        // configurable grace period.
        await process.StopAsync(
            BackgroundStopGracePeriod,
            onWarning: warning => _logger.LogWarning("Data migration orchestrator stop: {warning}", warning));
    }

    /// <summary>
    /// Kills the background orchestrator process if still alive.
    /// </summary>
    public void Dispose()
    {
        // Disposal after StopAsync, or before any start, finds null and does nothing.
        if (workerProcess is null)
        {
            return;
        }

        _logger.LogInformation("Disposing OrchestratorService: killing data migration orchestrator process.");
        // Kills at once, with no grace period, unlike StopAsync.
        workerProcess.Kill();
        workerProcess = null;
    }

    /// <summary>
    /// Runs <paramref name="body"/> for the lifetime of a background orchestrator
    /// process: brings it up, waits for <paramref name="body"/> to complete, then
    /// stops the orchestrator. See <see cref="StopAsync"/>.
    /// </summary>
    public Task<Result<T>> RunBackgroundAsync<T>(
        string snowflakeConnectionName,
        Func<CancellationToken, Task<T>> body,
        Action? onStarted = null,
        Action? onStopped = null,
        string? affinity = null,
        CancellationToken cancellationToken = default
    ){
        // Wraps StartAsync in a delegate so the core lifecycle below can be driven by any start
        // step.
        return RunBackgroundAsync(
            () => StartAsync(snowflakeConnectionName, affinity),
            body,
            onStarted,
            onStopped,
            cancellationToken);
    }

    /// <summary>
    /// Core lifecycle of <see cref="RunBackgroundAsync{T}(String,Func{CancellationToken,Task{T}},Action,Action,String,CancellationToken)"/>,
    /// where <paramref name="start"/> supplies the start step.
    /// </summary>
    internal async Task<Result<T>> RunBackgroundAsync<T>(
        Func<Task<Result>> start,
        Func<CancellationToken, Task<T>> body,
        Action? onStarted,
        Action? onStopped,
        CancellationToken cancellationToken = default)
    {
        // Runs outside the try, so an exception thrown by start propagates before the finally
        // exists and this method does not call StopAsync for it.
        var startResult = await start();

        // A null or failed start is turned into an exception; e.g. a blank connection name yields
        // a DMG0011 whose "message" entry is ConnectionNameRequiredMessage, and that text becomes
        // the exception message.
        if (startResult is null || !startResult.Ok)
        {
            var message = startResult?.Error?.Context is { } context
                && context.TryGetValue("message", out var contextMessage)
                    ? Convert.ToString(contextMessage, CultureInfo.InvariantCulture)
                    : null;

            // Falls back to a fixed text when the error has no usable "message" entry, for example
            // a DMG0076 result whose context carries other keys.
            message = string.IsNullOrWhiteSpace(message)
                ? nameof(StartAsync) + " returned a null or unsuccessful result."
                : message;

            // The tail is the snapshot of the latest launch attempt's stdout and stderr, kept even
            // though the start failed.
            throw new OrchestratorStartupException(message, exitCode: null, tail: outputTail.Snapshot);
        }

        try
        {
            // onStarted runs inside the try block, so if it throws, the finally still stops the
            // orchestrator.
            if (onStarted is not null)
            {
                _logger.LogDebug("Executing onStarted for background process");
                onStarted();
                _logger.LogDebug("onStarted executed");
            }

            T? result;
            // The body gets the caller's token, so cancellation reaches the body; this service
            // does not stop on its own here.
            try
            {
                _logger.LogDebug("Background process started, executing body");
                result = await body(cancellationToken);
                _logger.LogDebug("Background process body executed");
            }
            catch (Exception bodyException)
            {
                // Every body exception is wrapped, OperationCanceledException included, so callers
                // see OrchestratorStartupException with the original as the inner exception.
                throw new OrchestratorStartupException(
                    $"Failed to obtain a body result: {bodyException.Message}",
                    exitCode: null,
                    innerException: bodyException);
            }

            // For a value-type T such as int, a result of 0 is not null, so only reference or
            // nullable results can reach this throw.
            return result is null
                ? throw new OrchestratorStartupException("Background orchestrator body returned no result.", exitCode: null)
                : Result<T>.Success(result);
        }
        finally
        {
            // Runs on every path after a successful start, including a throwing onStarted or body:
            // the orchestrator is stopped first, then onStopped is invoked.
            await StopAsync();
            onStopped?.Invoke();
            _logger.LogDebug("Background process stopped");
        }
    }

    /// <summary>
    /// Delegates Python environment setup to the environment manager.
    /// The optional <paramref name="pipExtras"/> forwards the optional Python extras
    /// to install, <paramref name="onOutput"/> streams pip progress lines to the
    /// caller, and <paramref name="force"/> recreates the venv from scratch.
    /// </summary>
    protected virtual Task SetupPythonEnvironmentAsync(bool noAutoUpdate = false, Action<string>? onOutput = null, string? pipExtras = null, bool force = false)
    {
        // Parameter order differs from this method's: force comes first and onOutput last.
        return _environmentManager.SetupPythonEnvironmentAsync(force, noAutoUpdate, pipExtras, onOutput);
    }

    /// <summary>
    /// Resolves the Snowflake session overrides for <paramref name="snowflakeConnectionName"/>
    /// and assembles the launch spec, shared by the background, foreground and detached paths.
    /// </summary>
    internal async Task<PythonLaunchSpec> BuildOrchestratorLaunchAsync(string snowflakeConnectionName, string? affinity)
    {
        // Overrides are resolved per launch, so each start picks up the current credentials for
        // the connection.
        var sessionOverrides = await SnowflakeSessionOverrides.ResolveAsync(_credentialsManager, snowflakeConnectionName, _logger);

        return BuildOrchestratorLaunch(snowflakeConnectionName, affinity, sessionOverrides);
    }

    internal PythonLaunchSpec BuildOrchestratorLaunch(
        string snowflakeConnectionName,
        string? affinity,
        SnowflakeSessionOverrides sessionOverrides)
    {
        var basePythonExecutable = _environmentManager.GetPythonExecutablePath();
        // This bin directory serves as both the PATH base of the child environment and the working
        // directory of the launch.
        var pythonEnvBinDir = PythonProcessHelpers.ResolvePythonEnvBinDirectory(basePythonExecutable);

        var env = PythonProcessHelpers.BuildPythonChildEnvironment(pythonEnvBinDir.FullName);
        // Set before the overrides are applied, so an override can still replace the connection
        // name if it writes this key.
        env["SNOWFLAKE_CONNECTION_NAME"] = snowflakeConnectionName;

        // Layer the resolved session overrides on top of the base env so they win
        // over any inherited SNOWFLAKE_* values.
        sessionOverrides.ApplyTo(env);

        // A null ingest warehouse leaves the variable unset, preserving inheritance.
        var resolvedIngestWarehouse = _ingestWarehouseSource?.Resolve();
        // Only null skips the variable; an empty string from the source is still written.
        if (resolvedIngestWarehouse is not null)
        {
            env["SNOWFLAKE_INGEST_WAREHOUSE"] = resolvedIngestWarehouse;
        }

        // Adds host-process tracking entries together with the logs directory under the
        // DATA_MIGRATION_ORCHESTRATOR_LOGS_DIR key.
        PythonProcessHelpers.AddHostProcessTracking(env, "DATA_MIGRATION_ORCHESTRATOR_LOGS_DIR",
            ProjectPathUtils.EnsureDataLogsDirectory(_startupOptions));

        // Blank affinity leaves the variable unset rather than set to an empty value.
        if (!string.IsNullOrWhiteSpace(affinity))
        {
            env["DATA_MIGRATION_ORCHESTRATOR_AFFINITY"] = affinity;
        }

        // Local-process loop cadence defaults, unless the caller explicitly set either value.
        ApplyLocalIntervalDefault(
            env,
            "ORCHESTRATOR_TASK_PULL_INTERVAL_SECONDS",
            LocalTaskPullIntervalSeconds,
            Environment.GetEnvironmentVariable("ORCHESTRATOR_TASK_PULL_INTERVAL_SECONDS"));
        // The override is read from this host process's environment, not from env; e.g. when the
        // host has no value, env gets "2" here.
        ApplyLocalIntervalDefault(
            env,
            "ORCHESTRATOR_WORKFLOW_CYCLE_INTERVAL_SECONDS",
            LocalWorkflowCycleIntervalSeconds,
            Environment.GetEnvironmentVariable("ORCHESTRATOR_WORKFLOW_CYCLE_INTERVAL_SECONDS"));

        // Builds the command python -m data_migration_orchestrator start --log-destination both.
        var arguments = new List<string>
        {
            "-m",
            "data_migration_orchestrator",
            "start",
            "--log-destination",
            "both",
        };

        // Launch spec: interpreter, arguments, working directory (the env bin dir) and the
        // environment dictionary.
        return new PythonLaunchSpec(
            basePythonExecutable,
            arguments,
            pythonEnvBinDir.FullName,
            env);
    }

    /// <summary>
    /// Seeds an orchestrator cadence variable to the local-process default unless the
    /// caller already supplied a non-empty value.
    /// </summary>
    internal static void ApplyLocalIntervalDefault(
        IDictionary<string, string> environmentVariables,
        string envName,
        int localDefaultSeconds,
        string? callerOverride)
    {
        // Whitespace counts as unset, e.g. an override of "  " writes the default; a real override
        // leaves the dictionary entry as it already was.
        if (string.IsNullOrWhiteSpace(callerOverride))
        {
            environmentVariables[envName] = localDefaultSeconds.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Builds the argument list for <c>python -m data_migration_orchestrator doctor</c>.
    /// Optional <paramref name="configPath"/> is forwarded as <c>-c</c>. Optional
    /// <paramref name="sourcePlatform"/> (e.g. <c>"sqlserver"</c>) is forwarded as
    /// <c>--source-platform</c>.
    /// </summary>
    internal static List<string> BuildDoctorArguments(string module, string? configPath, string? sourcePlatform)
    {
        // Example: module "data_migration_orchestrator", config "cfg.yaml", no platform gives -m
        // data_migration_orchestrator doctor -c cfg.yaml.
        var arguments = new List<string> { "-m", module, "doctor" };
        if (!string.IsNullOrWhiteSpace(configPath))
        {
            arguments.Add("-c");
            arguments.Add(configPath);
        }
        // Each option is added only when its value is non-blank, so both may be absent.
        if (!string.IsNullOrWhiteSpace(sourcePlatform))
        {
            arguments.Add("--source-platform");
            arguments.Add(sourcePlatform);
        }
        return arguments;
    }

    /// <inheritdoc />
    public async Task<IReadOnlyList<DoctorCheck>> RunDoctorAsync(string? snowflakeConnectionId, string? configPath, CancellationToken cancellationToken, bool skipPipUpgrade = false, string? sourcePlatform = null)
    {
        // Cancellation is passed on to the environment setup and the doctor process, which is
        // stopped when the token is cancelled.
        var provisionResult = await EnsureEnvironmentAsync(skipPipUpgrade, cancellationToken: cancellationToken);

        // Provisioning failure is reported as a single Warning check, not an exception; this is
        // the only check here that sets BlocksLocalProcess.
        if (!provisionResult.Ok)
        {
            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelOrchestratorEnvironment,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"Could not set up orchestrator Python environment: {provisionResult.Error?.Message}",
                    Suggestion = PythonProcessHelpers.EnvironmentBuildFailedSuggestion("orchestrator"),
                    Section = "Orchestrator",
                    BlocksLocalProcess = true,
                }
            };
        }

        var pythonExecutable = _environmentManager.GetPythonExecutablePath();
        // Uses the executable's plain parent directory, not ResolvePythonEnvBinDirectory as the
        // launch path does; null occurs when the path has no parent, such as a root.
        var pythonEnvBin = Directory.GetParent(pythonExecutable);
        if (pythonEnvBin is null)
        {
            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelOrchestratorDoctor,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"Could not determine parent directory of Python executable: {pythonExecutable}",
                    Section = "Orchestrator",
                }
            };
        }

        var env = PythonProcessHelpers.BuildPythonChildEnvironment(pythonEnvBin.FullName);
        // Unlike launches, the connection name is optional here and is simply left unset when
        // blank.
        if (!string.IsNullOrWhiteSpace(snowflakeConnectionId))
        {
            env["SNOWFLAKE_CONNECTION_NAME"] = snowflakeConnectionId;
        }

        var arguments = BuildDoctorArguments("data_migration_orchestrator", configPath, sourcePlatform);

        var process = new ShellProcess(
            pythonExecutable,
            arguments,
            workingDirectory: pythonEnvBin.FullName,
            environmentVariables: env);

        // Stdout is kept for parsing the checks, stderr for classifying a failed exit.
        var output = new StringBuilder();
        var stderr = new StringBuilder();
        try
        {
            // A false return is reported as a Warning check, not a failure.
            if (!process.Start(false))
            {
                return new[]
                {
                    new DoctorCheck
                    {
                        Label = LabelOrchestratorDoctor,
                        Status = DoctorCheckStatus.Warning,
                        Detail = "Orchestrator doctor process did not start",
                        Section = "Orchestrator",
                    }
                };
            }

            // Handlers append each non-null line; stderr lines are also logged at debug level.
            process.HandleStandardOutput((_, args) =>
            {
                if (args.Data != null) output.AppendLine(args.Data);
            });
            process.HandleStandardError((_, args) =>
            {
                if (args.Data == null) return;
                stderr.AppendLine(args.Data);
                _logger.LogDebug("[data-migration-orchestrator doctor | stderr] {message}", args.Data);
            });

            // Uses the token and grace period so a cancelled doctor run is stopped rather than
            // left running.
            await process.WaitForExitAsync(cancellationToken,
                PythonProcessHelpers.ForegroundStopGracePeriod,
                onWarning: warning => _logger.LogWarning("Orchestrator doctor stop: {warning}", warning));
        }
        catch (Exception ex)
        {
            // Any exception from starting or waiting becomes one Warning check, so a doctor
            // failure does not abort the caller.
            _logger.LogWarning(ex, "Orchestrator doctor process failed");
            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelOrchestratorDoctor,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"Orchestrator doctor failed: {ex.Message}",
                    Section = "Orchestrator",
                }
            };
        }

        // Checked after the wait so a doctor stopped by cancellation throws instead of being
        // classified by its exit code.
        cancellationToken.ThrowIfCancellationRequested();

        if (process.ExitCode != 0)
        {
            // Older orchestrator builds have no `doctor` subcommand: argparse then
            // fails with "invalid choice", which is reported as a skipped check.
            var stderrText = stderr.ToString();
            // Case-insensitive match on argparse's rejection text, checked only for a non-zero
            // exit.
            if (stderrText.Contains("invalid choice", StringComparison.OrdinalIgnoreCase))
            {
                return new[]
                {
                    new DoctorCheck
                    {
                        Label = LabelOrchestratorDoctor,
                        Status = DoctorCheckStatus.Skipped,
                        Detail = "Installed Data Migration Orchestrator version does not support the doctor subcommand — upgrade to a newer release to enable orchestrator health checks",
                        Section = "Orchestrator",
                    }
                };
            }

            // Any other non-zero exit is a Warning whose detail ends with the tail of stderr
            // (three lines).
            return new[]
            {
                new DoctorCheck
                {
                    Label = LabelOrchestratorDoctor,
                    Status = DoctorCheckStatus.Warning,
                    Detail = $"Orchestrator doctor exited with code {process.ExitCode}: {PythonProcessHelpers.ExtractStderrTail(stderrText, 3)}",
                    Section = "Orchestrator",
                }
            };
        }

        // An empty parse is only logged; the caller gets an empty list, not a warning check.
        var parsed = PythonDoctorOutputParser.Parse(output.ToString());
        if (parsed.Count == 0)
        {
            _logger.LogWarning(
                "Orchestrator doctor produced no parseable checks; output length={Length}",
                output.Length);
        }

        // Checks with a null or empty section get "Orchestrator" through a record copy; the others
        // pass through unchanged.
        return parsed
            .Select(c => string.IsNullOrEmpty(c.Section) ? c with { Section = "Orchestrator" } : c)
            .ToList();
    }

    /// <inheritdoc />
    public async Task<Result> RunMigrateSchemaAsync(string snowflakeConnectionName, CancellationToken cancellationToken, bool skipPipUpgrade = false)
    {
        if (string.IsNullOrWhiteSpace(snowflakeConnectionName))
        {
            return Failure("DMG0011",
                context: [("message", ConnectionNameRequiredMessage)]);
        }

        // The token reaches only environment setup; the migrate-schema process below waits without
        // it.
        var provisionResult = await EnsureEnvironmentAsync(skipPipUpgrade,
            cancellationToken: cancellationToken);

        if (!provisionResult.Ok)
        {
            // Provisioning failures are returned as is, keeping DMG0076, DMG0077 or DMG0011 and
            // their context.
            return provisionResult;
        }

        var pythonExecutable = _environmentManager.GetPythonExecutablePath();
        var pythonEnvBin = Directory.GetParent(pythonExecutable);
        if (pythonEnvBin is null)
        {
            return Failure("DMG0011",
                context: [("message", $"Could not determine parent directory of Python executable: {pythonExecutable}")]);
        }

        var env = PythonProcessHelpers.BuildPythonChildEnvironment(pythonEnvBin.FullName);
        // Always set, since a blank name was rejected above.
        env["SNOWFLAKE_CONNECTION_NAME"] = snowflakeConnectionName;

        // Builds the command python -m data_migration_orchestrator migrate-schema.
        var arguments = new List<string>
        {
            "-m",
            "data_migration_orchestrator",
            "migrate-schema",
        };

        var process = new ShellProcess(
            pythonExecutable,
            arguments,
            workingDirectory: pythonEnvBin.FullName,
            environmentVariables: env);

        var output = new StringBuilder();
        var stderr = new StringBuilder();
        try
        {
            // A false return yields DMG0011 with a start-specific message.
            if (!process.Start(false))
            {
                return Failure("DMG0011",
                    context: [("message", "Orchestrator migrate-schema process did not start.")]);
            }

            process.HandleStandardOutput((_, args) =>
            {
                if (args.Data != null) output.AppendLine(args.Data);
            });
            process.HandleStandardError((_, args) =>
            {
                if (args.Data == null) return;
                stderr.AppendLine(args.Data);
                _logger.LogDebug("[data-migration-orchestrator migrate-schema | stderr] {message}", args.Data);
            });

            // Waits with no token and no grace period, so cancellation does not stop this process.
            await process.WaitForExitAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Orchestrator migrate-schema process failed");
            return Failure("DMG0011",
                context: [("message", $"Orchestrator migrate-schema failed: {ex.Message}")]);
        }

        // On success both captured streams are discarded.
        if (process.ExitCode == 0)
        {
            return Success();
        }

        // The held-back version, when present, lets the message explain why an older build is
        // installed.
        return Failure("DMG0011",
            context: [("message", BuildMigrateSchemaFailureMessage(process.ExitCode, stderr.ToString(), output.ToString(), _environmentManager.HeldBackVersion))]);
    }

    /// <summary>
    /// Builds the failure message for a non-zero <c>migrate-schema</c> exit. An installed
    /// orchestrator build that predates the subcommand is reported as such, and when
    /// auto-update being off kept that build in place the message names the pinned
    /// version and how to turn auto-update back on (<see cref="HeldBackPackageVersion"/>).
    /// </summary>
    internal static string BuildMigrateSchemaFailureMessage(
        int exitCode,
        string stderr,
        string stdout,
        HeldBackPackageVersion? heldBack)
    {
        // Checked before the exit code is used; argparse's "invalid choice" marks a build without
        // the subcommand.
        if (stderr.Contains("invalid choice", StringComparison.OrdinalIgnoreCase))
        {
            // A non-null held-back version means auto-update was off and kept an older install;
            // the message names the installed and pinned versions and the three switches involved.
            if (heldBack is not null)
            {
                return $"Installed Data Migration Orchestrator {heldBack.Installed} does not support " +
                    $"migrate-schema; this scai uses {heldBack.Pinned}, but auto-update is off, so scai " +
                    $"kept the installed version. Turn auto-update back on and rerun to install it: drop " +
                    $"the {NoAutoUpdateFlag} flag, set SCAI_AUTO_UPDATE=true " +
                    $"(or unset it), and if neither is set, run `scai settings set {AutoUpdateSettingKey}=true`.";
            }

            return "Installed Data Migration Orchestrator version does not support migrate-schema — upgrade to a newer release.";
        }

        // Falls back to trimmed stdout when the stderr tail is blank; e.g. code 2, empty stderr,
        // stdout "  locked\n" gives "exited with code 2: locked".
        var tail = PythonProcessHelpers.ExtractStderrTail(stderr, 3);
        if (string.IsNullOrWhiteSpace(tail))
        {
            tail = stdout.Trim();
        }

        return $"Orchestrator migrate-schema exited with code {exitCode}: {tail}";
    }

    /// <inheritdoc />
    public async Task<Result<WorkflowConfigValidationResult>> ValidateWorkflowConfigAsync(
        string configPath,
        WorkflowConfigValidationFlow flow,
        string? sourcePlatform = null,
        CancellationToken cancellationToken = default)
    {
        // A blank path fails before any environment setup or process work.
        if (string.IsNullOrWhiteSpace(configPath))
        {
            return Result<WorkflowConfigValidationResult>.Failure(
                "DMG0011",
                context: [("message", "Workflow config path is required.")]);
        }

        try
        {
            // Sets up the venv directly rather than through EnsureEnvironmentAsync, with
            // auto-update allowed and no forced rebuild.
            await SetupPythonEnvironmentAsync(noAutoUpdate: false, onOutput: null, pipExtras: null);
        }
        catch (VenvInUseException venvInUseException)
        {
            _logger.LogWarning(
                venvInUseException,
                "Orchestrator Python environment is in use; not changing it for workflow config validation");
            return Result<WorkflowConfigValidationResult>.Failure(
                "DMG0076",
                venvInUseException.ErrorContext);
        }
        catch (ProvisionedVenvCannotServeException idleException)
        {
            _logger.LogWarning(
                idleException,
                "Orchestrator Python environment was provisioned outside scai and cannot serve workflow config validation");
            return Result<WorkflowConfigValidationResult>.Failure(
                "DMG0077",
                idleException.ErrorContext);
        }
        catch (Exception ex)
        {
            // Any other setup error becomes DMG0011, logged as a warning rather than an error.
            _logger.LogWarning(ex, "Could not set up orchestrator Python environment for workflow config validation");
            return Result<WorkflowConfigValidationResult>.Failure(
                "DMG0011",
                context: [("message", $"Could not set up orchestrator Python environment: {ex.Message}")]);
        }

        var pythonExecutable = _environmentManager.GetPythonExecutablePath();
        var pythonEnvBinDir = Directory.GetParent(pythonExecutable);
        if (pythonEnvBinDir is null)
        {
            return Result<WorkflowConfigValidationResult>.Failure(
                "DMG0011",
                context: [("message", $"Could not determine parent directory of Python executable: {pythonExecutable}")]);
        }

        // An enum value outside the two flows throws ArgumentOutOfRangeException instead of
        // returning a Failure.
        var flowArg = flow switch
        {
            WorkflowConfigValidationFlow.Migration => "migration",
            WorkflowConfigValidationFlow.Validation => "validation",
            _ => throw new ArgumentOutOfRangeException(nameof(flow), flow, "Unsupported workflow validation flow.")
        };

        // A config that cannot be converted is a validation outcome, so it returns Success with
        // Valid = false and the parsed error lines, and no process is run.
        var convertResult = WorkflowConfigSnowflakeJson.TryConvertFromFile(configPath, flow);
        if (!convertResult.Ok)
        {
            return Result<WorkflowConfigValidationResult>.Success(new WorkflowConfigValidationResult
            {
                Valid = false,
                Errors = WorkflowConfigSnowflakeJson.ParseErrorLines(convertResult.Error),
            });
        }

        // A GUID in "N" format (32 hex digits) makes the temp file name unique per call.
        var tempJsonPath = Path.Combine(Path.GetTempPath(), $"scai-workflow-config-{Guid.NewGuid():N}.json");

        var env = PythonProcessHelpers.BuildPythonChildEnvironment(pythonEnvBinDir.FullName);
        var arguments = new List<string>
        {
            "-m",
            "data_migration_orchestrator",
            "validate-workflow-config",
            "--flow",
            flowArg,
            "-c",
            tempJsonPath,
        };
        // The source platform is forwarded only for the migration flow; for validation it is
        // ignored.
        if (flow == WorkflowConfigValidationFlow.Migration && !string.IsNullOrWhiteSpace(sourcePlatform))
        {
            arguments.Add("--source-platform");
            arguments.Add(sourcePlatform);
        }

        try
        {
            // The file is written inside the try/finally, so if this write throws, the cleanup
            // still runs.
            await File.WriteAllTextAsync(tempJsonPath, convertResult.Data!, cancellationToken);

            // arguments.ToList() hands the process a copy of the list.
            var process = new ShellProcess(
                pythonExecutable,
                arguments.ToList(),
                pythonEnvBinDir.FullName,
                env,
                true,
                null,
                false);

            var output = new StringBuilder();
            var stderr = new StringBuilder();
            try
            {
                // A false return exits through the finally, so the temp file is still deleted.
                if (!process.Start(false))
                {
                    return Result<WorkflowConfigValidationResult>.Failure(
                        "DMG0011",
                        context: [("message", "Orchestrator workflow config validation process did not start")]);
                }

                process.HandleStandardOutput((_, args) =>
                {
                    if (args.Data != null) output.AppendLine(args.Data);
                });
                process.HandleStandardError((_, args) =>
                {
                    if (args.Data == null) return;
                    stderr.AppendLine(args.Data);
                    _logger.LogDebug("[validate-workflow-config | stderr] {message}", args.Data);
                });

                await process.WaitForExitAsync();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Orchestrator workflow config validation process failed");
                return Result<WorkflowConfigValidationResult>.Failure(
                    "DMG0011",
                    context: [("message", $"Orchestrator workflow config validation failed: {ex.Message}")]);
            }

            // The unsupported-subcommand case is recognised only when the exit is non-zero and
            // stderr holds argparse's text.
            var stderrTextForError = stderr.ToString();
            if (process.ExitCode != 0 &&
                stderrTextForError.Contains("invalid choice", StringComparison.OrdinalIgnoreCase))
            {
                return Result<WorkflowConfigValidationResult>.Failure(
                    "DMG0011",
                    context: [("message", "Installed Data Migration Orchestrator version does not support workflow config validation — upgrade to a newer release.")]);
            }

            // Any other exit code is not checked: parseable stdout yields Success even after a
            // non-zero exit.
            var parsed = PythonWorkflowConfigValidationOutputParser.Parse(output.ToString());
            // Unparseable output fails with the stderr tail as the only diagnostic.
            if (parsed is null)
            {
                return Result<WorkflowConfigValidationResult>.Failure(
                    "DMG0011",
                    context: [("message", $"Could not parse orchestrator workflow config validation output: {PythonProcessHelpers.ExtractStderrTail(stderrTextForError, 3)}")]);
            }

            return Result<WorkflowConfigValidationResult>.Success(parsed);
        }
        finally
        {
            // Runs on every way out of the outer try, early returns included; delete errors are
            // logged at debug level and swallowed so they never replace the result.
            try
            {
                if (File.Exists(tempJsonPath))
                {
                    File.Delete(tempJsonPath);
                }
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Could not delete temporary workflow config JSON at {Path}", tempJsonPath);
            }
        }
    }
}
