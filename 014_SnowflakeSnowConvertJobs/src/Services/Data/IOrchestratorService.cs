/*
 * Declares the local data-migration orchestrator service, addressed by Snowflake connection name
 * and an optional affinity. A caller can prepare the Python environment, with optional pip extras.
 * It can then run the orchestrator as a plain start, in the foreground with output callbacks,
 * detached with a pid file and readiness timeout, or around a background body, and stop it. Doctor
 * checks, schema migration and workflow config validation are offered beside these.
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

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Runs the data-migration orchestrator locally (environment, configuration, start and stop).
/// </summary>
public interface IOrchestratorService
{
    IReadOnlyList<string> RecentActivity { get; }

    /// <summary>
    /// Unlike the worker's version, this takes pip extras instead of a config path.
    /// </summary>
    Task<Result> EnsureEnvironmentAsync(bool skipPipUpgrade, string? pipExtras = null, CancellationToken cancellationToken = default, Action<string>? onPipOutput = null, bool force = false);

    Result Start(string snowflakeConnectionName, string? affinity = null);

    Task<Result> RunForegroundAsync(string snowflakeConnectionName, Action<string>? onStdout = null, Action<string>? onStderr = null, string? affinity = null, Action? onReady = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Both the pid file path and the readiness timeout are required; the result carries the
    /// DetachedLocalProcess.
    /// </summary>
    Task<Result<DetachedLocalProcess>> StartDetachedAsync(string snowflakeConnectionName, string pidFilePath, TimeSpan readyTimeout, string? affinity = null, CancellationToken cancellationToken = default);

    void Stop();

    Task StopAsync();

    /// <summary>
    /// The body receives a CancellationToken, unlike the worker's variant, and the call itself also
    /// accepts one.
    /// </summary>
    Task<Result<T>> RunBackgroundAsync<T>(string snowflakeConnectionName, Func<CancellationToken, Task<T>> body, Action? onStarted = null, Action? onStopped = null, string? affinity = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Both connection id and config path may be null.
    /// </summary>
    Task<IReadOnlyList<DoctorCheck>> RunDoctorAsync(string? snowflakeConnectionId, string? configPath, CancellationToken cancellationToken, bool skipPipUpgrade = false, string? sourcePlatform = null);

    Task<Result> RunMigrateSchemaAsync(string snowflakeConnectionName, CancellationToken cancellationToken, bool skipPipUpgrade = false);

    /// <summary>
    /// The flow argument selects which kind of workflow the config is checked as; the outcome
    /// arrives as a WorkflowConfigValidationResult inside a Result.
    /// </summary>
    Task<Result<WorkflowConfigValidationResult>> ValidateWorkflowConfigAsync(string configPath, WorkflowConfigValidationFlow flow, string? sourcePlatform = null, CancellationToken cancellationToken = default);
}
