/*
 * Declares the single-process data workflow runner. Start and RunBackgroundAsync take the same
 * inputs: config path, workflow name, source platform, Snowflake connection, a validation flag and
 * an optional config path and affinity. The service also exposes recent activity, recent errors
 * and a task for the driver's exit.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigrationOrchestrator;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Runs a whole data workflow in one local process (direct mode).
/// </summary>
public interface IDirectModeService
{
    IReadOnlyList<string> RecentActivity { get; }

    IReadOnlyList<string> RecentErrors { get; }

    /// <summary>
    /// Nullable, so callers must check it before awaiting the exit code.
    /// </summary>
    Task<int>? DriverExited { get; }

    Result Start(string configPath, string workflowName, string sourcePlatform, string snowflakeConnectionName, bool isDataValidation, string? deaConfigPath, string? affinity = null);

    void Stop();

    Task StopAsync();

    /// <summary>
    /// Cancellation is the last parameter here, unlike the worker and orchestrator helpers.
    /// </summary>
    Task<Result<T>> RunBackgroundAsync<T>(string configPath, string workflowName, string sourcePlatform, string snowflakeConnectionName, bool isDataValidation, string? deaConfigPath, Func<Task<T>> body, Action? onStarted = null, Action? onStopped = null, string? affinity = null, CancellationToken cancellationToken = default);
}
