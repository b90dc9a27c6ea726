/*
 * Launches a Python orchestrator module as a child process in direct mode, tracks it while it runs
 * and shuts it down. Start validates the inputs, converts the workflow config into a temporary
 * JSON file, builds the interpreter arguments and environment, starts the process and asks the
 * environment manager to hold the virtual environment for that process id. Stdout and stderr lines
 * go to the log and into two recent-line buffers, and DriverExited exposes the exit task.
 * RunBackgroundAsync chains start, a caller-supplied body, a wait for the driver to exit and a
 * stop in a finally block. The driver process, its exit task and the temp config path are shared
 * instance state that StopAsync, Dispose and the failed-start reset all clear.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigrationOrchestrator;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <remarks>
/// Starts the Python data migration orchestrator in direct mode
/// (<c>data_migration_orchestrator start --direct</c>) and manages the
/// lifetime of the driver process.
/// </remarks>
public class DirectModeService : IDirectModeService, IDisposable
{
    private const string ProcessDidNotStartMessage =
        "Direct Mode DMV driver process did not start.";
    private const string ConnectionNameRequiredMessage =
        "Snowflake connection name is required.";
    /// <summary>
    /// Passed after --workflow-type when isDataValidation is false; WorkflowTypeValidation is
    /// passed when it is true.
    /// </summary>
    private const string WorkflowTypeMigration = "data-migration";
    private const string WorkflowTypeValidation = "data-validation";
    /// <summary>
    /// One template serves both the stop warnings reported by ShellProcess.StopAsync and those from
    /// the fallback graceful-stop request in RequestDriverStop.
    /// </summary>
    private const string StopWarningTemplate = "Direct Mode DMV driver stop: {warning}";

    private readonly DataMigrationOrchestratorEnvironmentManager _environmentManager;
    private readonly StartupOptions _startupOptions;
    private readonly ILogger<DirectModeService> _logger;
    private readonly IProcessSignaler _signaler;
    private readonly ICredentialsManager? _credentialsManager;
    /// <summary>
    /// Filled from the driver's stdout and read through RecentActivity; the stderr buffer below is
    /// built with 10 rather than 5.
    /// </summary>
    private readonly RecentActivityBuffer _activityBuffer = new(5);
    private readonly RecentActivityBuffer _errorBuffer = new(10);
    /// <summary>
    /// Set in StartBackground and cleared by ResetFailedStartState, StopAsync and Dispose, so null
    /// means no driver is tracked.
    /// </summary>
    private ShellProcess? _driverProcess;
    private Task<int>? _driverExited;
    /// <summary>
    /// Recorded by Start before the launch so every cleanup path can delete the JSON file it names.
    /// </summary>
    private string? _tempConfigJsonPath;

    public DirectModeService(
        DataMigrationOrchestratorEnvironmentManager environmentManager,
        StartupOptions startupOptions,
        ILogger<DirectModeService> logger,
        IProcessSignaler? processSignaler = null,
        ICredentialsManager? credentialsManager = null)
    {
        _environmentManager = environmentManager;
        _startupOptions = startupOptions;
        _logger = logger;
        _credentialsManager = credentialsManager;
        // With no injected signaler, a new ProcessSignaler is used for the graceful stop signal.
        _signaler = processSignaler ?? new ProcessSignaler();
        // Starts at the foreground grace period; the internal setter lets tests shorten it.
        BackgroundStopGracePeriod = PythonProcessHelpers.ForegroundStopGracePeriod;
    }

    public IReadOnlyList<string> RecentActivity => _activityBuffer.Snapshot;

    public IReadOnlyList<string> RecentErrors => _errorBuffer.Snapshot;

    /// <summary>
    /// Null until a start succeeds and again after a stop or dispose; RunBackgroundAsync awaits it
    /// after the body finishes.
    /// </summary>
    public Task<int>? DriverExited => _driverExited;

    /// <summary>
    /// Blocks on the async override resolution so this synchronous entry point can hand resolved
    /// overrides to the private overload.
    /// </summary>
    public Result Start(
        string configPath,
        string workflowName,
        string sourcePlatform,
        string snowflakeConnectionName,
        bool isDataValidation,
        string? deaConfigPath,
        string? affinity = null)
        => Start(
            configPath,
            workflowName,
            sourcePlatform,
            snowflakeConnectionName,
            isDataValidation,
            deaConfigPath,
            affinity,
            sessionOverrides: ResolveSessionOverridesAsync(snowflakeConnectionName).GetAwaiter().GetResult());

    /// <summary>
    /// Steps run in order: validate, write the JSON config, build the launch, start; any failure
    /// returns before a process exists.
    /// </summary>
    private Result Start(
        string configPath,
        string workflowName,
        string sourcePlatform,
        string snowflakeConnectionName,
        bool isDataValidation,
        string? deaConfigPath,
        string? affinity,
        SnowflakeSessionOverrides sessionOverrides)
    {
        var inputValidation = ValidateStartInputs(
            configPath,
            workflowName,
            sourcePlatform,
            snowflakeConnectionName,
            deaConfigPath);
        if (!inputValidation.Ok)
        {
            return inputValidation;
        }

        // Convert the workflow config to JSON in a temporary file; the driver
        // receives its path through the --config argument.
        var configJsonResult = PrepareWorkflowConfig(configPath, isDataValidation);
        if (!configJsonResult.Ok)
        {
            // PrepareWorkflowConfig hands back a path only after writing the file, so nothing
            // needs deleting on this path.
            return Result.Failure(configJsonResult.Error);
        }

        _tempConfigJsonPath = configJsonResult.Data;

        var launch = BuildDriverLaunch(
            snowflakeConnectionName,
            sessionOverrides,
            deaConfigPath,
            affinity,
            configJsonResult.Data!,
            workflowName,
            sourcePlatform,
            isDataValidation);

        // The launch spec becomes the ShellProcess that StartBackground starts and tracks.
        var process = launch.ToShellProcess();

        var startResult = StartBackground(process);
        if (startResult.Ok)
        {
            // Reached only after a successful start, when the process has an id to hold the
            // virtual environment for.
            _environmentManager.HoldVenvFor(process.Id);
        }

        return startResult;
    }

    /// <summary>
    /// Internal so the public Start and RunBackgroundAsync share the same resolution, one blocking
    /// and one awaiting.
    /// </summary>
    internal Task<SnowflakeSessionOverrides> ResolveSessionOverridesAsync(
        string snowflakeConnectionName)
        => SnowflakeSessionOverrides.ResolveAsync(_credentialsManager, snowflakeConnectionName, _logger);

    /// <summary>
    /// How long <see cref="StopAsync"/> waits for a graceful exit before
    /// forcefully killing the driver. Tests may override this.
    /// </summary>
    internal TimeSpan BackgroundStopGracePeriod { get; set; }

    /// <summary>
    /// Starts the driver process, registers its output handlers and begins
    /// tracking its exit.
    /// </summary>
    internal Result StartBackground(ShellProcess process)
    {
        // Assigned before starting so ResetFailedStartState has a field to clear if the start
        // fails.
        _driverProcess = process;

        _logger.LogDebug(
            "Starting Direct Mode driver: {command}",
            _driverProcess.GetProcessStartInfoAsString());

        // The spawn mark precedes Start; Mark does nothing unless the timing environment variable
        // is set.
        DmvfPhaseTiming.Mark(DmvfPhaseTiming.PythonSpawn);

        if (!_driverProcess.Start())
        {
            // Clears the temp file, process and exit task so a later Start begins with no leftover
            // state.
            ResetFailedStartState();
            return Result.Failure("DMG0011", ("message", ProcessDidNotStartMessage));
        }

        // Handlers are attached and the exit task created only once the process has started.
        RegisterProcessHandlers();
        _driverExited = _driverProcess.WaitForExitAsync();

        return Result.Success();
    }

    public void Stop()
    {
        // Blocks the caller until the async stop, including its grace period, completes.
        StopAsync().GetAwaiter().GetResult();
    }

    /// <summary>
    /// Stops the driver, requesting a graceful stop first and allowing
    /// <see cref="BackgroundStopGracePeriod"/> for it to exit, then deletes the
    /// temporary workflow config file.
    /// </summary>
    public async Task StopAsync()
    {
        // Taking the field and nulling it first means a second Stop or a later Dispose finds
        // nothing to stop or kill.
        var process = _driverProcess;
        _driverProcess = null;

        try
        {
            if (process is not null)
            {
                _logger.LogInformation("Stopping Direct Mode DMV driver...");
                // The helper receives the grace period, a warning logger and a callback that sends
                // the graceful stop request.
                await process.StopAsync(
                    BackgroundStopGracePeriod,
                    warning => _logger.LogWarning(StopWarningTemplate, warning),
                    requestStop: () => RequestDriverStop(process));
            }
        }
        finally
        {
            // In the finally block, so the exit task is dropped and the temp file removed even if
            // stopping throws.
            _driverExited = null;
            TryDelete(_tempConfigJsonPath);
            _tempConfigJsonPath = null;
        }
    }

    internal void RequestDriverStop(ShellProcess process)
    {
        int pid;
        try
        {
            // Reading the id can throw for a process that is gone; the catch below treats that as
            // nothing left to signal.
            pid = process.Id;
        }
        catch (InvalidOperationException)
        {
            // Already exited.
            return;
        }

        // Any outcome other than Signaled falls back to the process's own graceful stop request.
        var result = _signaler.SendGracefulStop(pid);
        if (result != ProcessSignalOutcome.Signaled)
        {
            // Fall back to the process's own graceful stop request.
            process.RequestGracefulStop(warning =>
                _logger.LogWarning(StopWarningTemplate, warning));
        }
    }

    public void Dispose()
    {
        // Unlike StopAsync there is no graceful request or grace period; a tracked driver is
        // killed at once.
        if (_driverProcess is not null)
        {
            _logger.LogInformation("Disposing DirectModeService: killing Direct Mode driver process.");
            _driverProcess.Kill();
            _driverProcess = null;
        }

        _driverExited = null;
        TryDelete(_tempConfigJsonPath);
        _tempConfigJsonPath = null;
    }

    /// <summary>
    /// Starts the driver, runs the supplied background body, waits for the driver
    /// to exit and then stops it. Callers supply <paramref name="onStarted"/>/<paramref name="onStopped"/>
    /// hooks that run after the driver starts and after it is stopped.
    /// </summary>
    public async Task<Result<T>> RunBackgroundAsync<T>(
        string configPath,
        string workflowName,
        string sourcePlatform,
        string snowflakeConnectionName,
        bool isDataValidation,
        string? deaConfigPath,
        Func<Task<T>> body,
        Action? onStarted = null,
        Action? onStopped = null,
        string? affinity = null,
        CancellationToken cancellationToken = default)
    {
        // Resolve the session overrides before the driver is started.
        var sessionOverrides = await ResolveSessionOverridesAsync(snowflakeConnectionName);
        // The resolved overrides are captured by the start delegate, so starting never blocks on
        // resolution.
        return await RunBackgroundAsync(
            () => Start(
                configPath,
                workflowName,
                sourcePlatform,
                snowflakeConnectionName,
                isDataValidation,
                deaConfigPath,
                affinity,
                sessionOverrides),
            body,
            onStarted,
            onStopped,
            cancellationToken);
    }

    internal async Task<Result<T>> RunBackgroundAsync<T>(
        Func<Result> start,
        Func<Task<T>> body,
        Action? onStarted,
        Action? onStopped,
        CancellationToken cancellationToken)
    {
        // On a failed start the body, onStarted, StopAsync and onStopped are all skipped and the
        // start error is returned.
        var startResult = start();
        if (!startResult.Ok)
        {
            return Result<T>.Failure(startResult.Error);
        }

        onStarted?.Invoke();

        try
        {
            var result = await body();
            // After the body finishes, the result is held until the driver exits; the wait is
            // skipped if no exit task exists or cancellation was already requested.
            if (_driverExited != null && !cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // Cancelling the token ends this wait with OperationCanceledException, which
                    // the filter below absorbs only when this token caused it.
                    await _driverExited.WaitAsync(cancellationToken);
                }
                catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
                {
                    // Cancellation observed during driver exit wait: proceed to stop.
                }
            }

            // Marked both after a normal exit and after a cancelled wait, since both fall through
            // to here.
            DmvfPhaseTiming.Mark(DmvfPhaseTiming.PythonExit);
            return Result<T>.Success(result);
        }
        finally
        {
            // Stops the driver even when the body throws; any exception still propagates after
            // onStopped runs.
            await StopAsync();
            onStopped?.Invoke();
        }
    }

    private static Result ValidateStartInputs(
        string configPath,
        string workflowName,
        string sourcePlatform,
        string snowflakeConnectionName,
        string? deaConfigPath)
    {
        // The config must exist on disk; a blank path fails before any file check.
        if (string.IsNullOrWhiteSpace(configPath) || !File.Exists(configPath))
        {
            return Result.Failure("DMG0011", ("message", "Workflow config path is required and must exist."));
        }

        if (string.IsNullOrWhiteSpace(workflowName))
        {
            return Result.Failure("DMG0011", ("message", "Workflow name is required."));
        }

        if (string.IsNullOrWhiteSpace(sourcePlatform))
        {
            return Result.Failure("DMG0011", ("message", "Source platform is required."));
        }

        if (string.IsNullOrWhiteSpace(snowflakeConnectionName))
        {
            return Result.Failure("DMG0011", ("message", ConnectionNameRequiredMessage));
        }

        // Null means no DEA config; a non-null value must be non-blank and exist, so an empty
        // string fails while null passes.
        if (deaConfigPath is not null &&
            (string.IsNullOrWhiteSpace(deaConfigPath) || !File.Exists(deaConfigPath)))
        {
            return Result.Failure("DMG0011", ("message", "DEA configuration path must exist when provided."));
        }

        return Result.Success();
    }

    private static Result<string> PrepareWorkflowConfig(
        string configPath,
        bool isDataValidation)
    {
        // The flow value selects how the workflow config is checked and converted for migration or
        // validation.
        var flow = isDataValidation
            ? WorkflowConfigValidationFlow.Validation
            : WorkflowConfigValidationFlow.Migration;
        var converted = WorkflowConfigSnowflakeJson.TryConvertFromFile(configPath, flow);
        if (!converted.Ok)
        {
            return Result<string>.Failure(converted.Error);
        }

        // Format N gives a GUID as 32 hex digits with no hyphens, so each run writes a distinct
        // file in the temp directory.
        var path = Path.Combine(Path.GetTempPath(),
            $"scai-direct-workflow-config-{Guid.NewGuid():N}.json");
        try
        {
            // Any write exception becomes a DMG0011 failure carrying its message instead of
            // escaping Start.
            File.WriteAllText(path, converted.Data);
        }
        catch (Exception ex)
        {
            return Result<string>.Failure(
                "DMG0011",
                ("message", "Failed to write Direct Mode workflow config: " + ex.Message));
        }

        return Result<string>.Success(path);
    }

    private void RegisterProcessHandlers()
    {
        _driverProcess!.HandleStandardOutput((_, args) =>
        {
            // Null lines are skipped, so neither the log nor the buffer receives them.
            if (args.Data is null)
            {
                return;
            }

            _logger.LogDebug("[direct-mode] {message}", args.Data);
            _activityBuffer.Add(args.Data);
        });

        _driverProcess!.HandleStandardError((_, args) =>
        {
            if (args.Data is null)
            {
                return;
            }

            // Stderr lines are logged as warnings and kept separately from stdout so RecentErrors
            // shows only them.
            _logger.LogWarning("[direct-mode | stderr] {message}", args.Data);
            _errorBuffer.Add(args.Data);
        });
    }

    private void ResetFailedStartState()
    {
        TryDelete(_tempConfigJsonPath);
        _tempConfigJsonPath = null;
        _driverProcess = null;
        _driverExited = null;
    }

    /// <summary>
    /// Builds the ordered list of arguments to pass to the DMV driver for a workflow run.
    /// Callers must supply already-converted config JSON (via <see cref="WorkflowConfigSnowflakeJson"/>)
    /// and an already-resolved <paramref name="workflowName"/>.
    /// </summary>
    internal static IReadOnlyList<string> BuildDriverArguments(
        string configPath,
        string workflowName,
        string sourcePlatform,
        bool isDataValidation,
        string? deaConfigPath)
    {
        // For validation with name wf, platform x and no DEA config this yields -m
        // data_migration_orchestrator start --direct --log-destination both --config PATH
        // --workflow-type data-validation --name wf --source-platform x.
        List<string> args =
        [
            "-m", "data_migration_orchestrator",
            "start",
            "--direct",
            "--log-destination", "both",
            "--config", configPath,
            "--workflow-type", isDataValidation ? WorkflowTypeValidation : WorkflowTypeMigration,
            "--name", workflowName,
            "--source-platform", sourcePlatform
        ];

        // Blank or null DEA paths add no flag, so the pair is appended last and only with a real
        // value.
        if (!string.IsNullOrWhiteSpace(deaConfigPath))
        {
            args.Add("--dea-config");
            args.Add(deaConfigPath);
        }

        return args;
    }

    internal PythonLaunchSpec BuildDriverLaunch(
        string snowflakeConnectionName,
        SnowflakeSessionOverrides sessionOverrides,
        string? deaConfigPath,
        string? affinity,
        string configJsonPath,
        string workflowName,
        string sourcePlatform,
        bool isDataValidation)
    {
        var pythonExecutablePath = _environmentManager.GetPythonExecutablePath();
        // The bin directory's full name feeds both the child environment and the launch spec.
        var pythonEnvBinDir = PythonProcessHelpers.ResolvePythonEnvBinDirectory(pythonExecutablePath);

        var environmentVariables = BuildSharedPythonEnvironment(
            pythonEnvBinDir.FullName,
            snowflakeConnectionName,
            sessionOverrides,
            affinity);

        // Register host process tracking and point the driver's logs at the
        // project's data logs directory.
        PythonProcessHelpers.AddHostProcessTracking(
            environmentVariables,
            "DATA_MIGRATION_ORCHESTRATOR_LOGS_DIR",
            ProjectPathUtils.EnsureDataLogsDirectory(_startupOptions));

        return new PythonLaunchSpec(
            pythonExecutablePath,
            [.. BuildDriverArguments(configJsonPath, workflowName, sourcePlatform, isDataValidation, deaConfigPath)],
            pythonEnvBinDir.FullName,
            environmentVariables);
    }

    // Deletion is best-effort; ignore IOException because the file may still be in use.
    private static void TryDelete(string? path)
    {
        // Null or blank paths, such as after an earlier cleanup cleared the field, are skipped.
        if (string.IsNullOrWhiteSpace(path))
        {
            return;
        }

        // Only IOException is swallowed; other exception types reach the caller.
        try { File.Delete(path); }
        catch (IOException) { }
    }

    internal static Dictionary<string, string> BuildSharedPythonEnvironment(
        string pythonEnvBinDir,
        string snowflakeConnectionName,
        SnowflakeSessionOverrides sessionOverrides,
        string? affinity)
    {
        // Starts from the helper's base child environment and overlays the entries below.
        var environmentVariables = PythonProcessHelpers.BuildPythonChildEnvironment(pythonEnvBinDir);

        environmentVariables["SNOWFLAKE_CONNECTION_NAME"] = snowflakeConnectionName;
        // Applied after the connection name, so any key ApplyTo writes, this one included,
        // replaces the earlier value.
        sessionOverrides.ApplyTo(environmentVariables);

        // Forward the parent's phase-timing destination if set so the child
        // process writes its marks to the same file.
        var phaseTimingPath = Environment.GetEnvironmentVariable(DmvfPhaseTiming.EnvVarName);
        if (!string.IsNullOrWhiteSpace(phaseTimingPath))
        {
            environmentVariables[DmvfPhaseTiming.EnvVarName] = phaseTimingPath;
        }

        // Affinity is forwarded only when non-blank; otherwise the variable is left out.
        if (!string.IsNullOrWhiteSpace(affinity))
        {
            environmentVariables["DATA_MIGRATION_ORCHESTRATOR_AFFINITY"] = affinity;
        }

        return environmentVariables;
    }
}
