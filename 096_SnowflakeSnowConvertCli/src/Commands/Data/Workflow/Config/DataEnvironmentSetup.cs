/*
 * Shared helpers that Data workflow commands use to prepare and check what a data run needs. They
 * set up the Python environments behind a spinner and turn the setup report into console output
 * and a Result. They also wait for the orchestrator's schema migrations, check that the
 * orchestrator is set up, and make sure a compute pool is running. The wrap helpers build deferred
 * job bodies that run inside a background worker, orchestrator or direct-mode process. Each
 * wrapper maps a failure to start or run that process to a JobSetupFailed job result.
 */
using Spectre.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;

/// <summary>
/// Stateless; every member takes its services, console and credentials as arguments, so callers
/// decide which console and which connection are used.
/// </summary>
internal static class DataEnvironmentSetup
{
    internal const string CombinedSpinnerMessage = "Setting up Python environments...";
    internal const string DoctorChecksSpinnerMessage = "Running doctor checks...";

    internal const string WorkerSpinnerMessage = "Setting up Python environment for the data exchange worker...";
    internal const string WorkerSuccessMessage = "Data Exchange Worker python environment is ready.";
    internal const string WorkerDoctorSpinnerMessage = "Running data exchange worker checks...";
    internal const string WorkerNotStartedWarning =
        "Remember to make sure at least one Data Exchange Worker is running and connected to the same Snowflake account.";
    /// <summary>
    /// The private messages are only used by the wrap helpers and the readiness wait in this class;
    /// the internal ones are also read by callers.
    /// </summary>
    private const string WorkerStartedMessage = "Data Exchange Worker started in background.";
    internal const string WorkerForegroundStartedMessage = "Data Exchange Worker started.";
    internal const string WorkerForegroundStoppedMessage = "Data Exchange Worker stopped.";
    internal const string WorkerLocalStartHeader = "Snowflake SnowConvert CLI - Start Local Data Exchange Worker";
    internal const string WorkerAgentStartingMessage = "Starting data exchange worker...";
    internal const string WorkerReadyMessage = "Data Exchange Worker is ready: every worker thread is polling for tasks.";
    internal const string OrchestratorReadyLine = "Data Migration Orchestrator is ready: its first workflow cycle completed.";
    private const string WorkerStoppedMessage = "Data Exchange Worker stopped.";

    internal const string OrchestratorSpinnerMessage = "Setting up Python environment for the data orchestrator...";
    internal const string OrchestratorSuccessMessage = "Data Orchestrator python environment is ready.";
    private const string OrchestratorStartedMessage = "Data Migration Orchestrator started in background.";
    private const string OrchestratorStoppedMessage = "Data Migration Orchestrator stopped.";
    private const string OrchestratorReadyMessage = "Waiting for orchestrator schema migrations to complete...";

    internal static string WorkerDetachedWaitingMessage(int timeoutSeconds) =>
        $"Starting the data exchange worker in the background and waiting up to {timeoutSeconds} s for it to report ready...";

    internal static string WorkerDetachedReadyMessage(int pid) =>
        $"Data Exchange Worker is ready and running in the background (pid {pid}).";

    internal static string OrchestratorDetachedWaitingMessage(int timeoutSeconds) =>
        $"Starting the orchestrator in the background and waiting up to {timeoutSeconds} s for it to report ready...";

    internal static string OrchestratorDetachedReadyMessage(int pid) =>
        $"Data Migration Orchestrator is ready and running in the background (pid {pid}).";

    /// <summary>
    /// Checks the worker before the orchestrator and stops at the first failure, so a worker error
    /// hides any orchestrator result. A component that was not set up (null) is skipped without
    /// output. For example, a good worker and a failed orchestrator print the worker success line,
    /// then the orchestrator error, and return the orchestrator's failure.
    /// </summary>
    internal static Result RenderReport(IAnsiConsole console, DataEnvironmentReport report)
    {
        if (report.Worker is { Ok: true })
        {
            console.Success(WorkerSuccessMessage);
            console.Spacing();
        }
        else if (report.Worker is { Ok: false } workerFailure)
        {
            console.Error(workerFailure.Error.Message);
            return workerFailure;
        }

        if (report.Orchestrator is { Ok: true })
        {
            console.Success(OrchestratorSuccessMessage);
            console.Spacing();
        }
        else if (report.Orchestrator is { Ok: false } orchestratorFailure)
        {
            console.Error(orchestratorFailure.Error.Message);
            return orchestratorFailure;
        }

        return Result.Success();
    }

    internal static async Task<Result> EnsureDirectModeAsync(
        IAnsiConsole console,
        IDataEnvironmentSetupService environmentSetupService,
        SourceDialect sourceDialect,
        bool skipPipUpgrade,
        CancellationToken cancellationToken)
    {
        // The spinner covers only the setup request; the report is rendered after the spinner is
        // gone.
        var report = await console.RunWithSpinnerAsync(
            CombinedSpinnerMessage,
            () => RequestDirectModeEnvironmentsAsync(
                environmentSetupService, sourceDialect, skipPipUpgrade, cancellationToken));

        return RenderReport(console, report);
    }

    internal static async Task<DataEnvironmentReport> RequestDirectModeEnvironmentsAsync(
        IDataEnvironmentSetupService environmentSetupService,
        SourceDialect sourceDialect,
        bool skipPipUpgrade,
        CancellationToken cancellationToken)
    {
        // The pip extra groups depend on the source dialect, so each source platform gets the
        // driver packages it needs installed in the environment.
        string pipInstallExtraGroups = Jobs.Orchestrators.DataMigrationOrchestrator
            .DirectModePipInstallExtraGroups.ForSourceDialect(sourceDialect);

        // Passes no worker spec and asks for the orchestrator, so only the orchestrator side of
        // the report is requested here.
        var report = await environmentSetupService.EnsureAsync(
            workerSpec: null, includeOrchestrator: true, skipVenvUpgrade: skipPipUpgrade,
            cancellationToken, pipInstallExtraGroups);

        // Recorded only after the environment call returns, so this timing mark covers the full
        // setup time.
        DmvfPhaseTiming.Mark("VENV_READY");

        return report;
    }

    /// <summary>
    /// Builds the target-database operations from an already-resolved connection
    /// and waits for the Data Orchestrator's schema migrations to finish. Returns
    /// <see langword="null"/> when no connection could be resolved.
    /// </summary>
    internal static async Task<ITargetDatabaseOperations?> WaitForOrchestratorReadyAsync(
        IDatabaseOperationsFactory factory,
        BaseSnowflakeCredentials? credentials,
        IAnsiConsole console,
        CancellationToken cancellationToken)
    {
        if (credentials == null)
            return null;

        // The operations object is returned after the wait so the caller can reuse the same target
        // connection.
        var targetOps = await factory.CreateTargetOperationsAsync(credentials, cancellationToken);
        await WaitForOrchestratorReadyAsync(targetOps, console, cancellationToken);
        return targetOps;
    }

    internal static Task WaitForOrchestratorReadyAsync(
        ITargetDatabaseOperations targetOps,
        IAnsiConsole console,
        CancellationToken cancellationToken) =>
        console.RunWithSpinnerAsync(OrchestratorReadyMessage,
            async () => { await targetOps.Worker.WaitUntilReadyAsync(cancellationToken); return true; });

    /// <summary>
    /// Same wait as <see cref="WaitForOrchestratorReadyAsync(ITargetDatabaseOperations,IAnsiConsole,CancellationToken)"/>
    /// but driven by an injected probe.
    /// </summary>
    internal static Task WaitForOrchestratorReadyAsync(
        IAnsiConsole console,
        Func<Task> waitForReady) =>
        console.RunWithSpinnerAsync(OrchestratorReadyMessage,
            async () => { await waitForReady(); return true; });

    internal static async Task<Result> EnsureOrchestratorSetUpAsync(
        IWorkerSnowflakeService service,
        BaseSnowflakeCredentials credentials,
        string command,
        CancellationToken cancellationToken)
    {
        // A false "not set up" answer means the orchestrator objects exist and the command may go
        // on.
        if (!await service.IsOrchestratorNotSetUpAsync(credentials, cancellationToken))
            return Result.Success();
        // Error DMG0081 carries the metadata database, common schema and calling command so the
        // message can name where setup is missing and what was run.
        return Result.Failure(
            "DMG0081",
            ("Database", SnowConvertMetadata.DatabaseName),
            ("Schema", SnowConvertMetadata.CommonSchema),
            ("Command", command));
    }

    internal static async Task<Result> EnsureComputePoolResumedAsync(
        IComputePoolService service,
        IAnsiConsole console,
        BaseSnowflakeCredentials credentials,
        string computePoolName,
        bool resumeRequested,
        string setupFailedErrorCode,
        CancellationToken cancellationToken)
    {
        // A pool that is not suspended needs no action, whatever the caller requested.
        if (!await service.IsComputePoolSuspendedAsync(credentials, computePoolName, cancellationToken))
            return Result.Success();

        if (!resumeRequested)
        {
            // With auto-resume on, Snowflake restarts the pool on demand, so a suspended pool only
            // gets a status line and is not an error.
            if (await service.IsComputePoolAutoResumeAsync(credentials, computePoolName, cancellationToken))
            {
                console.Status($"Compute pool {computePoolName} is suspended and auto-resumes; Snowflake will resume it.");
                return Result.Success();
            }

            // Suspended, not allowed to resume and not auto-resuming is a hard failure that names
            // the pool.
            return Result.Failure(
                "DMG0020",
                ("computePool", computePoolName));
        }

        var resumeResult = await console.RunWithSpinnerAsync(
            $"Resuming compute pool {computePoolName}...",
            () => service.ResumeComputePoolAsync(credentials, computePoolName, cancellationToken));

        // The error code for a failed resume comes from the caller, so each command reports its
        // own setup error; a missing message becomes "Unknown error".
        return resumeResult.Ok
            ? Result.Success()
            : Result.Failure(setupFailedErrorCode, ("message", resumeResult.Error ?? "Unknown error"));
    }

    /// <summary>
    /// Returns a deferred function; nothing starts until the caller invokes it. The started
    /// callback prints its status before a blank line and the stopped callback prints a blank line
    /// before its status, so the body's own output sits between them. A failed background run
    /// becomes a JobSetupFailed result with the error message, while the body's own result passes
    /// through unchanged.
    /// </summary>
    internal static Func<Task<JobResult<T>>> WrapWithWorker<T>(
        Func<Task<JobResult<T>>> body,
        IDewService workerManager,
        IAnsiConsole console)
    {
        return async () => (await workerManager.RunBackgroundAsync(
            body,
            onStarted: () =>
            {
                console.Status(WorkerStartedMessage);
                console.Spacing();
            },
            onStopped: () =>
            {
                console.Spacing();
                console.Status(WorkerStoppedMessage);
            })).TryRead(out var result, out var error) ? result : JobResult<T>.Failure(JobErrorKind.JobSetupFailed, error.Message);
    }

    internal static Func<Task<JobResult<T>>> WrapWithOrchestrator<T>(
        Func<CancellationToken, Task<JobResult<T>>> body,
        IOrchestratorService orchestratorService,
        IAnsiConsole console,
        string snowflakeConnectionId,
        string? affinity,
        CancellationToken cancellationToken = default)
    {
        // The connection id and affinity go to the orchestrator process, and the body gets a
        // cancellation token from the background run instead of capturing one.
        return async () => (await orchestratorService.RunBackgroundAsync(
            snowflakeConnectionId,
            body,
            onStarted: () =>
            {
                console.Status(OrchestratorStartedMessage);
                console.Spacing();
            },
            onStopped: () =>
            {
                console.Spacing();
                console.Status(OrchestratorStoppedMessage);
            },
            affinity: affinity,
            cancellationToken: cancellationToken)).TryRead(out var result, out var error) ? result : JobResult<T>.Failure(JobErrorKind.JobSetupFailed, error.Message);
    }

    internal static Func<Task<JobResult<T>>> WrapWithDirectMode<T>(
        Func<Task<JobResult<T>>> body,
        IDirectModeService driverService,
        string configPath,
        string workflowName,
        string sourcePlatform,
        string snowflakeConnectionId,
        bool isDataValidation,
        string? deaConfigPath,
        string? affinity,
        CancellationToken cancellationToken = default)
    {
        // Unlike the other wrappers, this one prints no start or stop messages. It forwards the
        // config paths, workflow name, source platform, validation flag and affinity to the
        // direct-mode process and maps failure in the same way.
        return async () => (await driverService.RunBackgroundAsync(
            configPath,
            workflowName,
            sourcePlatform,
            snowflakeConnectionId,
            isDataValidation: isDataValidation,
            deaConfigPath: deaConfigPath,
            body,
            affinity: affinity,
            cancellationToken: cancellationToken)).TryRead(out var result, out var error) ? result : JobResult<T>.Failure(JobErrorKind.JobSetupFailed, error.Message);
    }
}
