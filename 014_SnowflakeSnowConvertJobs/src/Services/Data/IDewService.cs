/*
 * Declares the local data exchange worker service. It exposes state that persists between calls:
 * the active config path, the resolved config context and a list of recent activity lines. A
 * caller can resolve or generate a config, hydrate it for a run, prepare the Python environment,
 * then run the worker as a plain start, in the foreground with output callbacks, detached with a
 * pid file, or around a background body, and finally stop it. Doctor checks and cleanup of the
 * active config sit beside these.
 */
using System.IO.Abstractions;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Python;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Runs the data exchange worker locally (environment, configuration, start, stop and doctor).
/// </summary>
public interface IDewService
{
    IReadOnlyList<string> RecentActivity { get; }

    /// <summary>
    /// Both this and Config are nullable, so callers must allow for there being no active config.
    /// </summary>
    string? ActiveConfigPath { get; }

    DewConfigContext? Config { get; }

    DewConfigContext ResolveConfig(string? userPath);

    string ResolveGenerateConfigPath(string? userPath);

    bool HasPlaceholders(string content);

    /// <summary>
    /// Only path and snowflakeConnectionId are required. The cancellation token sits in the middle
    /// of the optional parameters, so callers that pass any later argument must name it.
    /// </summary>
    Task<Result<DewGenerateConfigResult>> GenerateConfigTemplateAsync(string path, string snowflakeConnectionId, DbType? sourceDbType = null, string? projectSourceConnectionName = null, string? affinity = null, string? localResultsDirectory = null, bool useOdbc = false, CancellationToken cancellationToken = default, string? extractionStrategy = null, string? objectStore = null, SourceDialect? sourceDialect = null);

    Task<Result> GenerateWorkerConfigAsync(SourceDialect sourceDialect, string snowflakeConnectionId, string affinity, string? projectSourceConnectionName = null, WorkerExportDataSettings? exportData = null);

    /// <summary>
    /// Takes a resolved config context and yields a string for the run, with an optional affinity.
    /// </summary>
    Task<Result<string>> HydrateConfigForRunAsync(DewConfigContext config, string? affinity = null);

    /// <summary>
    /// The cancellation token comes before onPipOutput and force, so those two are best passed by
    /// name.
    /// </summary>
    Task<Result> EnsureEnvironmentAsync(bool skipPipUpgrade, string? configPath = null, CancellationToken cancellationToken = default, Action<string>? onPipOutput = null, bool force = false);

    /// <summary>
    /// Pure in shape: credentials, database type and optional connection name in, a Result of the
    /// worker's source connection out.
    /// </summary>
    Result<WorkerSourceConnection> ExtractWorkerSourceConnection(DbCredentials credentials, DbType dbType, string? connectionName);

    Result Start();

    /// <summary>
    /// Reports through the stdout, stderr, started and ready callbacks while awaited. The detached
    /// variant below instead needs a pid file path and a readiness timeout and hands back a
    /// DetachedLocalProcess.
    /// </summary>
    Task<Result> RunForegroundAsync(string configPath, Action<string>? onStdout = null, Action<string>? onStderr = null, Action? onStarted = null, string? localResultsDirectory = null, string? pidFilePath = null, Action? onReady = null, CancellationToken cancellationToken = default);

    Task<Result<DetachedLocalProcess>> StartDetachedAsync(string configPath, string pidFilePath, TimeSpan readyTimeout, string? localResultsDirectory = null, CancellationToken cancellationToken = default);

    void Stop();

    Task StopAsync();

    Task<DewDoctorConfig> PrepareConfigForDoctorAsync(DewConfigContext config);

    Task<IReadOnlyList<DoctorCheck>> RunDoctorAsync(string? configPath, CancellationToken cancellationToken, bool skipPipUpgrade = false);

    void CleanupActiveConfig();

    /// <summary>
    /// Runs the caller's body and wraps its value in a Result, with optional hooks for start and
    /// stop.
    /// </summary>
    Task<Result<T>> RunBackgroundAsync<T>(Func<Task<T>> body, Action? onStarted = null, Action? onStopped = null);
}
