using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigrationOrchestrator;
using Snowflake.SnowConvert.Results;

// Declared in the namespace every caller imports (the data commands, `update` and the DI setup).
namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Outcome of one <see cref="IDataEnvironmentSetupService.EnsureAsync"/> call: one result per
/// Python environment that was asked for; a part that was not asked for stays null.
/// </summary>
public sealed record DataEnvironmentReport(Result? Worker, Result? Orchestrator);

/// <summary>
/// Sets up the local Python environments of the data commands: the data exchange worker venv and
/// the data migration orchestrator venv.
/// </summary>
public interface IDataEnvironmentSetupService
{
    /// <summary>
    /// Provisions the worker environment when <paramref name="workerSpec"/> is given (with its pip
    /// extras) and the orchestrator environment when <paramref name="includeOrchestrator"/> is set
    /// (with <paramref name="orchestratorPipExtras"/>; direct mode runs the worker inside it).
    /// <paramref name="skipVenvUpgrade"/> reuses an installed package whose version drifted;
    /// <paramref name="forceReinstall"/> rebuilds the environments.
    /// </summary>
    Task<DataEnvironmentReport> EnsureAsync(
        WorkerEnvironmentSpec? workerSpec,
        bool includeOrchestrator,
        bool skipVenvUpgrade,
        CancellationToken cancellationToken,
        string? orchestratorPipExtras = null,
        bool forceReinstall = false);
}

/// <summary>
/// Worker first, then orchestrator; a failed worker setup does not stop the orchestrator setup,
/// both outcomes are reported.
/// </summary>
public sealed class DataEnvironmentSetupService(
    DataExchangeAgentEnvironmentManager workerEnvironmentManager,
    DataMigrationOrchestratorEnvironmentManager orchestratorEnvironmentManager,
    ILogger<DataEnvironmentSetupService> logger) : IDataEnvironmentSetupService
{
    public async Task<DataEnvironmentReport> EnsureAsync(
        WorkerEnvironmentSpec? workerSpec,
        bool includeOrchestrator,
        bool skipVenvUpgrade,
        CancellationToken cancellationToken,
        string? orchestratorPipExtras = null,
        bool forceReinstall = false)
    {
        Result? worker = null;
        if (workerSpec is not null)
        {
            worker = await SetUpAsync(
                "Data Exchange Worker",
                () => workerEnvironmentManager.SetupPythonEnvironmentAsync(
                    forceReinstall, skipVenvUpgrade, workerSpec.PipExtras),
                cancellationToken);
        }

        Result? orchestrator = null;
        if (includeOrchestrator)
        {
            orchestrator = await SetUpAsync(
                "Data Orchestrator",
                () => orchestratorEnvironmentManager.SetupPythonEnvironmentAsync(
                    forceReinstall, skipVenvUpgrade, orchestratorPipExtras),
                cancellationToken);
        }

        return new DataEnvironmentReport(worker, orchestrator);
    }

    /// <summary>
    /// Same error mapping as the worker and orchestrator services: a venv held by running
    /// processes is DMG0076, one provisioned outside scai that cannot serve the request DMG0077,
    /// anything else DMG0011. Cancellation is rethrown.
    /// </summary>
    private async Task<Result> SetUpAsync(string label, Func<Task> setup, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        try
        {
            await setup();
            return Result.Success();
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (VenvInUseException busy)
        {
            logger.LogWarning(busy, "{Label} Python environment is in use; not changing it", label);
            return Result.Failure("DMG0076", busy.ErrorContext);
        }
        catch (ProvisionedVenvCannotServeException incompatible)
        {
            logger.LogWarning(
                incompatible,
                "{Label} Python environment was provisioned outside scai and cannot serve this request",
                label);
            return Result.Failure("DMG0077", incompatible.ErrorContext);
        }
        catch (Exception exception)
        {
            logger.LogError(exception, "Failed to set up {Label} Python environment", label);
            return Result.Failure("DMG0011", ("message", exception.Message));
        }
    }
}
